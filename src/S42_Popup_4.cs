/*
 * Combination popup of six dials, each holding four digits that start at 9, 0, 1, 2. Tapping a
 * dial advances all four digits by one, wrapping 9 to 0, and redraws its four sprites using the
 * digit as the index into m_NumSpriteList. SolutionCheck compares the second digit (index 1) of
 * every dial with 8, 5, 1, 2, 1, 6; on a match it locks input, plays a sound, shows m_ScreenOpen
 * and calls SuccessEnd one second later.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S42_Popup_4 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_ScreenOpen;

	private List<int> m_Solution = new List<int>();

	[SerializeField]
	private List<UI2DSprite> m_NumList_1 = new List<UI2DSprite>();

	[SerializeField]
	private List<UI2DSprite> m_NumList_2 = new List<UI2DSprite>();

	[SerializeField]
	private List<UI2DSprite> m_NumList_3 = new List<UI2DSprite>();

	[SerializeField]
	private List<UI2DSprite> m_NumList_4 = new List<UI2DSprite>();

	[SerializeField]
	private List<UI2DSprite> m_NumList_5 = new List<UI2DSprite>();

	[SerializeField]
	private List<UI2DSprite> m_NumList_6 = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumSpriteList = new List<Sprite>();

	/// <summary>
	/// Digits of each dial; Start does not draw sprites, so the scene's initial images must show 9,
	/// 0, 1, 2.
	/// </summary>
	private List<List<int>> m_NumListIndex = new List<List<int>>();

	private void Start()
	{
		m_Solution.Add(8);
		m_Solution.Add(5);
		m_Solution.Add(1);
		m_Solution.Add(2);
		m_Solution.Add(1);
		m_Solution.Add(6);
		for (int i = 0; i < 6; i++)
		{
			List<int> digits = new List<int>();
			digits.Add(9);
			digits.Add(0);
			digits.Add(1);
			digits.Add(2);
			m_NumListIndex.Add(digits);
		}
	}

	private void Set_Num(int _index)
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
		for (int i = 0; i < 4; i++)
		{
			// Example: 9, 0, 1, 2 becomes 0, 1, 2, 3 after one tap; reaching 8 in the checked slot
			// takes eight taps, and ten taps return the dial to its start.
			m_NumListIndex[_index][i]++;
			if (m_NumListIndex[_index][i] > 9)
			{
				m_NumListIndex[_index][i] = 0;
			}
			if (_index == 0)
			{
				// m_NumSpriteList is indexed by digit, so it needs ten sprites for 0 to 9 in that
				// order.
				m_NumList_1[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
			}
			else if (_index == 1)
			{
				m_NumList_2[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
			}
			else if (_index == 2)
			{
				m_NumList_3[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
			}
			else if (_index == 3)
			{
				m_NumList_4[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
			}
			else if (_index == 4)
			{
				m_NumList_5[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
			}
			else if (_index == 5)
			{
				m_NumList_6[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
			}
		}
		SolutionCheck();
	}

	public void Touch_NumPad_1()
	{
		Set_Num(0);
	}

	public void Touch_NumPad_2()
	{
		Set_Num(1);
	}

	public void Touch_NumPad_3()
	{
		Set_Num(2);
	}

	public void Touch_NumPad_4()
	{
		Set_Num(3);
	}

	public void Touch_NumPad_5()
	{
		Set_Num(4);
	}

	public void Touch_NumPad_6()
	{
		Set_Num(5);
	}

	private void SolutionCheck()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		bool isSuccess = true;
		for (int i = 0; i < m_NumListIndex.Count; i++)
		{
			if (m_Solution[i] != m_NumListIndex[i][1])
			{
				isSuccess = false;
				break;
			}
		}
		if (isSuccess)
		{
			Common.Shared.m_isPopupAni = true;
			m_IsSuccess = true;
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
			m_ScreenOpen.SetActive(true);
			Invoke("SuccessEnd", 1f);
		}
	}

	/// <summary>
	/// Releases the lock set on success, pops the button-manager state and reports result 0.
	/// </summary>
	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
