/*
 * Runs a four-wheel number lock: each numbered pad advances one wheel's digit, and after every
 * change the wheels are joined into a string and compared with m_Solution. On a match, input is
 * locked through m_IsSuccess and the shared m_isPopupAni flag. SuccessEnd runs one second later to
 * release the flag, pop the back-button state and report success.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;

using COMMON;

public class S50_Popup_6 : UI_Popup_Base
{
	#region PRIVATE_VARIABLES
	private const string m_Solution = "7304";

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	private List<int> m_NumCountList = new List<int>();

	private StringBuilder m_SolutionString = new StringBuilder();
	#endregion
	
	
	#region PRIVATE_METHOD
	private void Start()
	{
		// One counter per wheel, all starting at digit 0; the positions must line up with
		// m_NumList.
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
	}

	private void Set_Num(int _index)
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

		m_NumCountList[_index]++;

		// Digits wrap from 9 back to 0, which keeps the value in 0..9, so m_NumImageList needs ten
		// sprites in digit order.
		if(m_NumCountList[_index] > 9)
			m_NumCountList[_index] = 0;

		m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];
		
		SolutionCheck();
	}
	#endregion
	
	#region PUBLIC_METHOD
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
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		// Clearing first keeps the string four characters long; for example wheels at 1, 0, 9, 2
		// build "1092", which is compared whole.
		m_SolutionString.Remove(0, m_SolutionString.Length);
		for(int i = 0; i < m_NumCountList.Count; i++)
		{
			if(m_NumCountList[i] >= 0)
				m_SolutionString.Append(m_NumCountList[i]);
		}

		if(m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);

			m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;

			Invoke("SuccessEnd", 1f);
		}
	}

	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
	#endregion
}
