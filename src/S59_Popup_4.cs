/*
 * Implements a four-wheel number lock. Each of four buttons advances one digit, which wraps from 9
 * to 0 and shows the matching sprite, and every change is compared with m_Solution. On a match the
 * popup marks itself successful and sets the shared animation flag to block other input. After one
 * second SuccessEnd clears the flag, pops the back-button state and reports success.
 */
using System.Collections.Generic;
using UnityEngine;

public class S59_Popup_4 : UI_Popup_Base
{
	const string m_Solution = "6831";

	[SerializeField] List<UI2DSprite> m_NumList = new List<UI2DSprite>();
	[SerializeField] List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// Holds one counter per wheel. Start fills it with four zeros, so the Set_Num indices 0 to 3
	/// depend on Start having run first.
	/// </summary>
	List<int> m_NumCountList = new List<int>();

	System.Text.StringBuilder m_SolutionString = new System.Text.StringBuilder();

	void Start()
	{
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
	}

	void Set_Num(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);

		// Example: a wheel at 9 becomes 10 here and is reset to 0 below, so m_NumImageList needs
		// sprites for indices 0 to 9.
		m_NumCountList[_index]++;

		if(m_NumCountList[_index] > 9)
			m_NumCountList[_index] = 0;

		m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];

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

	public void SolutionCheck()
	{
		if(m_IsSuccess == true)
			return;

		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		// The builder is cleared and refilled on each check in wheel order, so counters 1, 0, 9, 2
		// produce the string "1092".
		m_SolutionString.Remove(0, m_SolutionString.Length);

		for(int i = 0; i < m_NumCountList.Count; i++)
		{
			if(m_NumCountList[i] >= 0)
				m_SolutionString.Append(m_NumCountList[i]);
		}

		if(m_Solution == m_SolutionString.ToString())
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s113_01);

			m_IsSuccess = true;

			COMMON.Common.Shared.m_isPopupAni = true;

			// SuccessEnd is invoked by name, so renaming that method breaks the delayed call.
			Invoke("SuccessEnd", 1.0f);
		}
	}

	void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_s2_01);

		COMMON.Common.Shared.m_isPopupAni = false;
		
		AndroidButton_Manager.GetInstance().PopState();

		m_SuccessFunc(0);
	}
}
