/*
 * Runs a panel of four rows with five positions each. Tapping a position moves that row's LED onto
 * the chosen marker and reports a code through m_SuccessFunc right away; this class checks no
 * combination itself. The code is row times 5 plus position, so Touch_Arrow_3_3 gives 10 + 2 = 12,
 * and codes run from 0 to 19. Input is ignored while m_IsSuccess or the shared animation flag is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class S62_Popup_3 : UI_Popup_Base
{
	[SerializeField] List<Transform> m_Line_1_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_2_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_3_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_4_Pos_List = new List<Transform>();

	/// <summary>
	/// Holds one LED per row, indexed 0 to 3. Each row list needs five markers, since the handlers
	/// pass indices 0 to 4.
	/// </summary>
	[SerializeField] List<Transform> m_LedList = new List<Transform>();

	void Set_Button(int _LineIndex, int _index)
	{
		if(m_IsSuccess == true)
			return;

		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S6_snd_e14);

		// A row index outside 0 to 3 matches no branch, so only the sound plays and no code is
		// reported.
		if(_LineIndex == 0)
		{
			// Only localPosition is copied, so the LED sits on the marker only when both share a
			// parent.
			m_LedList[_LineIndex].localPosition = m_Line_1_Pos_List[_index].localPosition;

			m_SuccessFunc(_index);
		}
		else if(_LineIndex == 1)
		{
			m_LedList[_LineIndex].localPosition = m_Line_2_Pos_List[_index].localPosition;

			m_SuccessFunc(5 + _index);
		}
		else if(_LineIndex == 2)
		{
			m_LedList[_LineIndex].localPosition = m_Line_3_Pos_List[_index].localPosition;

			m_SuccessFunc(10 + _index);
		}
		else if(_LineIndex == 3)
		{
			m_LedList[_LineIndex].localPosition = m_Line_4_Pos_List[_index].localPosition;

			m_SuccessFunc(15 + _index);
		}
   	}

	public void Touch_Arrow_1_1()
	{
		Set_Button(0, 0);
	}

	public void Touch_Arrow_1_2()
	{
		Set_Button(0, 1);
	}

	public void Touch_Arrow_1_3()
	{
		Set_Button(0, 2);
	}

	public void Touch_Arrow_1_4()
	{
		Set_Button(0, 3);
	}

	public void Touch_Arrow_1_5()
	{
		Set_Button(0, 4);
	}

	public void Touch_Arrow_2_1()
	{
		Set_Button(1, 0);
	}

	public void Touch_Arrow_2_2()
	{
		Set_Button(1, 1);
	}

	public void Touch_Arrow_2_3()
	{
		Set_Button(1, 2);
	}

	public void Touch_Arrow_2_4()
	{
		Set_Button(1, 3);
	}

	public void Touch_Arrow_2_5()
	{
		Set_Button(1, 4);
	}

	public void Touch_Arrow_3_1()
	{
		Set_Button(2, 0);
	}

	public void Touch_Arrow_3_2()
	{
		Set_Button(2, 1);
	}

	public void Touch_Arrow_3_3()
	{
		Set_Button(2, 2);
	}

	public void Touch_Arrow_3_4()
	{
		Set_Button(2, 3);
	}

	public void Touch_Arrow_3_5()
	{
		Set_Button(2, 4);
	}

	public void Touch_Arrow_4_1()
	{
		Set_Button(3, 0);
	}

	public void Touch_Arrow_4_2()
	{
		Set_Button(3, 1);
	}

	public void Touch_Arrow_4_3()
	{
		Set_Button(3, 2);
	}

	public void Touch_Arrow_4_4()
	{
		Set_Button(3, 3);
	}

	public void Touch_Arrow_4_5()
	{
		Set_Button(3, 4);
	}
}
