/*
 * Runs an eight-wheel number lock: each of the eight pads advances one wheel's digit from 0 to 9,
 * wrapping back to 0. Every change rebuilds the eight-digit string and compares it with
 * m_Solution. A match locks input through m_IsSuccess and the shared m_isPopupAni flag and
 * schedules SuccessEnd, which after one second plays a sound, releases the flag, pops the
 * back-button state and reports success.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;

using COMMON;

public class S51_Popup_5 : UI_Popup_Base
{
	#region PRIVATE_VARIABLES
	private const string m_Solution = "05701032";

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
		// Eight counters, one per wheel and per entry of m_NumList, all starting at digit 0.
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
	}
	
	private void Set_Num(int _index)
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

		m_NumCountList[_index]++;

		// Wrapping keeps the value in 0..9, so m_NumImageList needs ten sprites in digit order.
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

	public void Touch_NumPad_5()
	{
		Set_Num(4);
	}
	
	public void Touch_NumPad_6()
	{
		Set_Num(5);
	}
	
	public void Touch_NumPad_7()
	{
		Set_Num(6);
	}
	
	public void Touch_NumPad_8()
	{
		Set_Num(7);
	}
	
	public void SolutionCheck()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		// Clearing first keeps the string eight characters long; for example wheels 1 through 8
		// set to 1, 2, 3, 4, 5, 6, 7, 8 give "12345678", compared whole against m_Solution.
		m_SolutionString.Remove(0, m_SolutionString.Length);
		for(int i = 0; i < m_NumCountList.Count; i++)
		{
			if(m_NumCountList[i] >= 0)
				m_SolutionString.Append(m_NumCountList[i]);
		}
		
		if(m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

			m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;
			
			Invoke("SuccessEnd", 1f);
		}
	}
	
	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
		
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
	#endregion
}
