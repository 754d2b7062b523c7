/*
 * Runs a six-column toggle puzzle in which each column has one top toggle worth five and four
 * bottom toggles worth one, and the popup is solved when the column totals read 3, 8, 9, 4, 6, 5.
 * A tap goes from a public Touch handler to Set_Bottom_Button or Set_Top_Button. That method plays
 * a sound, raises the shared Common.Shared.m_isPopupAni lock, fires the _On or _Off animator
 * trigger, flips the stored state, adjusts the column total and calls SolutionCheck. Input stays
 * blocked until an animation-end callback clears the lock, and on success the lock is held for one
 * second before SuccessEnd closes out.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S41_Popup_1 : UI_Popup_Base
{
	/// <summary>
	/// Six animators, one per column's top toggle; indexes 0 to 5 must line up with
	/// m_Top_Check_List and m_NumCountList.
	/// </summary>
	[SerializeField]
	private List<Animator> m_Top_List = new List<Animator>();

	/// <summary>
	/// Each bottom list holds the four one-point toggles of one column, index 0 to 3, matching the
	/// check list that Start fills for it.
	/// </summary>
	[SerializeField]
	private List<Animator> m_Bottom_Button_1_List = new List<Animator>();

	[SerializeField]
	private List<Animator> m_Bottom_Button_2_List = new List<Animator>();

	[SerializeField]
	private List<Animator> m_Bottom_Button_3_List = new List<Animator>();

	[SerializeField]
	private List<Animator> m_Bottom_Button_4_List = new List<Animator>();

	[SerializeField]
	private List<Animator> m_Bottom_Button_5_List = new List<Animator>();

	[SerializeField]
	private List<Animator> m_Bottom_Button_6_List = new List<Animator>();

	/// <summary>
	/// On/off state of each toggle, parallel to the animator lists; Start gives the top list six
	/// entries and each bottom list four, so the Inspector lists need at least as many animators.
	/// </summary>
	private List<bool> m_Top_Check_List = new List<bool>();

	private List<bool> m_Bottom_Button_1_Check_List = new List<bool>();

	private List<bool> m_Bottom_Button_2_Check_List = new List<bool>();

	private List<bool> m_Bottom_Button_3_Check_List = new List<bool>();

	private List<bool> m_Bottom_Button_4_Check_List = new List<bool>();

	private List<bool> m_Bottom_Button_5_Check_List = new List<bool>();

	private List<bool> m_Bottom_Button_6_Check_List = new List<bool>();

	private List<int> m_SolutionNumCountList = new List<int>();

	/// <summary>
	/// Running total per column: 5 for a lit top toggle plus 1 per lit bottom toggle, so each total
	/// stays within 0 to 9.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	/// <summary>
	/// The lists are filled here rather than at declaration, so a touch handler called before Start
	/// would index empty lists.
	/// </summary>
	private void Start()
	{
		m_SolutionNumCountList.Add(3);
		m_SolutionNumCountList.Add(8);
		m_SolutionNumCountList.Add(9);
		m_SolutionNumCountList.Add(4);
		m_SolutionNumCountList.Add(6);
		m_SolutionNumCountList.Add(5);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_Top_Check_List.Add(false);
		m_Top_Check_List.Add(false);
		m_Top_Check_List.Add(false);
		m_Top_Check_List.Add(false);
		m_Top_Check_List.Add(false);
		m_Top_Check_List.Add(false);
		m_Bottom_Button_1_Check_List.Add(false);
		m_Bottom_Button_1_Check_List.Add(false);
		m_Bottom_Button_1_Check_List.Add(false);
		m_Bottom_Button_1_Check_List.Add(false);
		m_Bottom_Button_2_Check_List.Add(false);
		m_Bottom_Button_2_Check_List.Add(false);
		m_Bottom_Button_2_Check_List.Add(false);
		m_Bottom_Button_2_Check_List.Add(false);
		m_Bottom_Button_3_Check_List.Add(false);
		m_Bottom_Button_3_Check_List.Add(false);
		m_Bottom_Button_3_Check_List.Add(false);
		m_Bottom_Button_3_Check_List.Add(false);
		m_Bottom_Button_4_Check_List.Add(false);
		m_Bottom_Button_4_Check_List.Add(false);
		m_Bottom_Button_4_Check_List.Add(false);
		m_Bottom_Button_4_Check_List.Add(false);
		m_Bottom_Button_5_Check_List.Add(false);
		m_Bottom_Button_5_Check_List.Add(false);
		m_Bottom_Button_5_Check_List.Add(false);
		m_Bottom_Button_5_Check_List.Add(false);
		m_Bottom_Button_6_Check_List.Add(false);
		m_Bottom_Button_6_Check_List.Add(false);
		m_Bottom_Button_6_Check_List.Add(false);
		m_Bottom_Button_6_Check_List.Add(false);
	}

	private void Set_Bottom_Button(int _LineIndex, int _buttonIndex)
	{
		// Ignores taps after the puzzle is solved or while any toggle animation is still playing,
		// so one press finishes before the next counts.
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		// Columns 0 to 5 map to the six bottom lists; any other index skips the toggle but still
		// plays the sound and runs the check.
		if (_LineIndex == 0)
		{
			// The lock is raised before the trigger and is cleared by the button's animation-end
			// callback, not here.
			Common.Shared.m_isPopupAni = true;
			// Each press flips the toggle: a lit one goes off and lowers the column total by 1, an
			// unlit one goes on and raises it by 1.
			if (m_Bottom_Button_1_Check_List[_buttonIndex])
			{
				m_Bottom_Button_1_List[_buttonIndex].SetTrigger("_Off");
				m_Bottom_Button_1_Check_List[_buttonIndex] = false;
				m_NumCountList[_LineIndex]--;
			}
			else
			{
				m_Bottom_Button_1_List[_buttonIndex].SetTrigger("_On");
				m_Bottom_Button_1_Check_List[_buttonIndex] = true;
				m_NumCountList[_LineIndex]++;
			}
		}
		else if (_LineIndex == 1)
		{
			Common.Shared.m_isPopupAni = true;
			if (m_Bottom_Button_2_Check_List[_buttonIndex])
			{
				m_Bottom_Button_2_List[_buttonIndex].SetTrigger("_Off");
				m_Bottom_Button_2_Check_List[_buttonIndex] = false;
				m_NumCountList[_LineIndex]--;
			}
			else
			{
				m_Bottom_Button_2_List[_buttonIndex].SetTrigger("_On");
				m_Bottom_Button_2_Check_List[_buttonIndex] = true;
				m_NumCountList[_LineIndex]++;
			}
		}
		else if (_LineIndex == 2)
		{
			Common.Shared.m_isPopupAni = true;
			if (m_Bottom_Button_3_Check_List[_buttonIndex])
			{
				m_Bottom_Button_3_List[_buttonIndex].SetTrigger("_Off");
				m_Bottom_Button_3_Check_List[_buttonIndex] = false;
				m_NumCountList[_LineIndex]--;
			}
			else
			{
				m_Bottom_Button_3_List[_buttonIndex].SetTrigger("_On");
				m_Bottom_Button_3_Check_List[_buttonIndex] = true;
				m_NumCountList[_LineIndex]++;
			}
		}
		else if (_LineIndex == 3)
		{
			Common.Shared.m_isPopupAni = true;
			if (m_Bottom_Button_4_Check_List[_buttonIndex])
			{
				m_Bottom_Button_4_List[_buttonIndex].SetTrigger("_Off");
				m_Bottom_Button_4_Check_List[_buttonIndex] = false;
				m_NumCountList[_LineIndex]--;
			}
			else
			{
				m_Bottom_Button_4_List[_buttonIndex].SetTrigger("_On");
				m_Bottom_Button_4_Check_List[_buttonIndex] = true;
				m_NumCountList[_LineIndex]++;
			}
		}
		else if (_LineIndex == 4)
		{
			Common.Shared.m_isPopupAni = true;
			if (m_Bottom_Button_5_Check_List[_buttonIndex])
			{
				m_Bottom_Button_5_List[_buttonIndex].SetTrigger("_Off");
				m_Bottom_Button_5_Check_List[_buttonIndex] = false;
				m_NumCountList[_LineIndex]--;
			}
			else
			{
				m_Bottom_Button_5_List[_buttonIndex].SetTrigger("_On");
				m_Bottom_Button_5_Check_List[_buttonIndex] = true;
				m_NumCountList[_LineIndex]++;
			}
		}
		else if (_LineIndex == 5)
		{
			Common.Shared.m_isPopupAni = true;
			if (m_Bottom_Button_6_Check_List[_buttonIndex])
			{
				m_Bottom_Button_6_List[_buttonIndex].SetTrigger("_Off");
				m_Bottom_Button_6_Check_List[_buttonIndex] = false;
				m_NumCountList[_LineIndex]--;
			}
			else
			{
				m_Bottom_Button_6_List[_buttonIndex].SetTrigger("_On");
				m_Bottom_Button_6_Check_List[_buttonIndex] = true;
				m_NumCountList[_LineIndex]++;
			}
		}
		SolutionCheck();
	}

	private void Set_Top_Button(int _LineIndex)
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		Common.Shared.m_isPopupAni = true;
		if (m_Top_Check_List[_LineIndex])
		{
			m_Top_List[_LineIndex].SetTrigger("_Off");
			m_Top_Check_List[_LineIndex] = false;
			// The top toggle is worth 5: with it lit and all four bottoms lit the column reads 9,
			// which is column 2's target.
			m_NumCountList[_LineIndex] -= 5;
		}
		else
		{
			m_Top_List[_LineIndex].SetTrigger("_On");
			m_Top_Check_List[_LineIndex] = true;
			m_NumCountList[_LineIndex] += 5;
		}
		SolutionCheck();
	}

	/// <summary>
	/// Public entry points for the UI buttons; Line n Buttom m maps to column n-1 and button m-1.
	/// </summary>
	public void Touch_Line_1_Buttom_1()
	{
		Set_Bottom_Button(0, 0);
	}

	public void Touch_Line_1_Buttom_2()
	{
		Set_Bottom_Button(0, 1);
	}

	public void Touch_Line_1_Buttom_3()
	{
		Set_Bottom_Button(0, 2);
	}

	public void Touch_Line_1_Buttom_4()
	{
		Set_Bottom_Button(0, 3);
	}

	public void Touch_Line_2_Buttom_1()
	{
		Set_Bottom_Button(1, 0);
	}

	public void Touch_Line_2_Buttom_2()
	{
		Set_Bottom_Button(1, 1);
	}

	public void Touch_Line_2_Buttom_3()
	{
		Set_Bottom_Button(1, 2);
	}

	public void Touch_Line_2_Buttom_4()
	{
		Set_Bottom_Button(1, 3);
	}

	public void Touch_Line_3_Buttom_1()
	{
		Set_Bottom_Button(2, 0);
	}

	public void Touch_Line_3_Buttom_2()
	{
		Set_Bottom_Button(2, 1);
	}

	public void Touch_Line_3_Buttom_3()
	{
		Set_Bottom_Button(2, 2);
	}

	public void Touch_Line_3_Buttom_4()
	{
		Set_Bottom_Button(2, 3);
	}

	public void Touch_Line_4_Buttom_1()
	{
		Set_Bottom_Button(3, 0);
	}

	public void Touch_Line_4_Buttom_2()
	{
		Set_Bottom_Button(3, 1);
	}

	public void Touch_Line_4_Buttom_3()
	{
		Set_Bottom_Button(3, 2);
	}

	public void Touch_Line_4_Buttom_4()
	{
		Set_Bottom_Button(3, 3);
	}

	public void Touch_Line_5_Buttom_1()
	{
		Set_Bottom_Button(4, 0);
	}

	public void Touch_Line_5_Buttom_2()
	{
		Set_Bottom_Button(4, 1);
	}

	public void Touch_Line_5_Buttom_3()
	{
		Set_Bottom_Button(4, 2);
	}

	public void Touch_Line_5_Buttom_4()
	{
		Set_Bottom_Button(4, 3);
	}

	public void Touch_Line_6_Buttom_1()
	{
		Set_Bottom_Button(5, 0);
	}

	public void Touch_Line_6_Buttom_2()
	{
		Set_Bottom_Button(5, 1);
	}

	public void Touch_Line_6_Buttom_3()
	{
		Set_Bottom_Button(5, 2);
	}

	public void Touch_Line_6_Buttom_4()
	{
		Set_Bottom_Button(5, 3);
	}

	public void Touch_Top_Line_1_Buttom()
	{
		Set_Top_Button(0);
	}

	public void Touch_Top_Line_2_Buttom()
	{
		Set_Top_Button(1);
	}

	public void Touch_Top_Line_3_Buttom()
	{
		Set_Top_Button(2);
	}

	public void Touch_Top_Line_4_Buttom()
	{
		Set_Top_Button(3);
	}

	public void Touch_Top_Line_5_Buttom()
	{
		Set_Top_Button(4);
	}

	public void Touch_Top_Line_6_Buttom()
	{
		Set_Top_Button(5);
	}

	/// <summary>
	/// Only the hard-coded totals 3, 8, 9, 4, 6, 5 count as solved; e.g. column 1 needs the top
	/// toggle plus three bottoms (5+3=8), and column 0 needs three bottoms and no top.
	/// </summary>
	public void SolutionCheck()
	{
		if (m_IsSuccess)
		{
			return;
		}
		bool isSuccess = false;
		if (m_NumCountList[0] == 3 && m_NumCountList[1] == 8 && m_NumCountList[2] == 9 && m_NumCountList[3] == 4 && m_NumCountList[4] == 6 && m_NumCountList[5] == 5)
		{
			isSuccess = true;
		}
		if (isSuccess)
		{
			// m_IsSuccess is set first so later taps and repeat checks return early; the lock
			// stays raised through the one-second delay.
			m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;
			Invoke("SuccessEnd", 1f);
		}
	}

	/// <summary>
	/// Runs once, one second after the solve: clears the lock, pops the button-manager state, then
	/// reports result 0 through m_SuccessFunc.
	/// </summary>
	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
