/*
 * Direction-button popup that accepts one fixed sequence of presses. Each correct press moves a
 * two-digit counter and advances the step, and any wrong press closes the popup with result 1.
 * Completing all steps reports result 0 after a one-second delay. The counter's tens and units
 * digits pick sprites from m_NumSpriteList.
 */
using UnityEngine;

using UnityEngine.U2D;


using System.Collections.Generic;



using System;


using UnityEngine.UI;

using UnityEngine.Networking;

using COMMON;

public class S38_Popup_2 : UI_Popup_Base
{
	[SerializeField]
	private List<Sprite> m_NumSpriteList = new List<Sprite>();

	[SerializeField]
	private UI2DSprite m_Num_10;

	[SerializeField]
	private UI2DSprite m_Num_1;

	private int m_Num = 0;

	private int m_SolutionIndex = 0;

	private List<int> m_Solution = new List<int>();

	/// <summary>
	/// Codes in press order are 0 Bottom (+1), 1 Left (-10), 2 Up (-1) and 3 Right (+10). Its
	/// fifteen steps take the counter through 10, 11, 12, 22 and so on, ending at 65.
	/// </summary>
	private void Start()
	{
		m_Solution.Add(3);
		m_Solution.Add(0);
		m_Solution.Add(0);
		m_Solution.Add(3);
		m_Solution.Add(3);
		m_Solution.Add(2);
		m_Solution.Add(3);
		m_Solution.Add(3);
		m_Solution.Add(0);

		m_Solution.Add(0);
		m_Solution.Add(1);
		m_Solution.Add(0);
		m_Solution.Add(0);

		m_Solution.Add(3);
		m_Solution.Add(3);
	}

	private void Set_Num()
	{
		// After each correct press the counter lies between 10 and 65, so both sprite indexes stay
		// within 0 to 9; for example 43 shows sprites 4 and 3.
		m_Num_10.sprite2D = m_NumSpriteList[m_Num / 10];
		m_Num_1.sprite2D = m_NumSpriteList[m_Num % 10];
	}

	public void Use_Bottom()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		if(m_Solution[m_SolutionIndex] == 0)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			m_Num++;
			Set_Num();
			m_SolutionIndex++;

			// A step index equal to the sequence length means every step matched; m_IsSuccess, set
			// by SolutionCheck, then stops any further press from indexing past the list.
			if(m_SolutionIndex >= m_Solution.Count)
			{
				SolutionCheck();
			}
		}
		else
		{
			AndroidButton_Manager.GetInstance().PopState();
			m_SuccessFunc(1);
		}
	}

	public void Use_Left()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		if(m_Solution[m_SolutionIndex] == 1)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			m_Num -= 10;
			Set_Num();
			m_SolutionIndex++;

			if(m_SolutionIndex >= m_Solution.Count)
			{
				SolutionCheck();
			}
		}
		else
		{
			AndroidButton_Manager.GetInstance().PopState();
			m_SuccessFunc(1);
		}
	}

	public void Use_Up()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		if(m_Solution[m_SolutionIndex] == 2)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			m_Num--;
			Set_Num();
			m_SolutionIndex++;

			if(m_SolutionIndex >= m_Solution.Count)
			{
				SolutionCheck();
			}
		}
		else
		{
			AndroidButton_Manager.GetInstance().PopState();
			m_SuccessFunc(1);
		}
	}

	public void Use_Right()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		if(m_Solution[m_SolutionIndex] == 3)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			m_Num += 10;
			Set_Num();
			m_SolutionIndex++;

			if(m_SolutionIndex >= m_Solution.Count)
			{
				SolutionCheck();
			}
		}
		else
		{
			AndroidButton_Manager.GetInstance().PopState();
			m_SuccessFunc(1);
		}
	}

	private void SolutionCheck()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		bool isSuccess = true;

		if(isSuccess == true)
		{
			Common.Shared.m_isPopupAni = true;
			m_IsSuccess = true;

			// SuccessEnd is invoked by name, so renaming it stops the popup from finishing;
			// m_isPopupAni blocks input during the wait.
			Invoke("SuccessEnd", 1f);
		}
	}

	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
