/*
 * Runs a four-dial combination lock: each button advances one dial through 0-9 and swaps its
 * sprite, and every change is checked at once against m_Solution, with no error feedback for a
 * wrong combination.
 */
using COMMON;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class S33_Popup_3 : UI_Popup_Base
{
	private const string m_Solution = "9075";
	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();
	private List<int> m_NumCountList = new List<int>();
	private StringBuilder m_SolutionString = new StringBuilder();
	private void Start()
	{
		this.m_NumCountList.Add(0);
		this.m_NumCountList.Add(0);
		this.m_NumCountList.Add(0);
		this.m_NumCountList.Add(0);
	}
	private void Set_Num(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
		// Values wrap from 9 back to 0, so m_NumImageList is indexed 0-9 and needs ten sprites;
		// from the starting 0, nine taps give 9 and ten taps give 0.
		this.m_NumCountList[_index]++;
		if (this.m_NumCountList[_index] > 9)
		{
			this.m_NumCountList[_index] = 0;
		}
		this.m_NumList[_index].sprite2D = this.m_NumImageList[this.m_NumCountList[_index]];
		this.SolutionCheck();
	}
	public void Touch_NumPad_1()
	{
		this.Set_Num(0);
	}
	public void Touch_NumPad_2()
	{
		this.Set_Num(1);
	}
	public void Touch_NumPad_3()
	{
		this.Set_Num(2);
	}
	public void Touch_NumPad_4()
	{
		this.Set_Num(3);
	}
	public void SolutionCheck()
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Every dial value is 0-9, so all four are appended; dials at 9, 0, 7, 5 build "9075" and
		// succeed.
		this.m_SolutionString.Remove(0, this.m_SolutionString.Length);
		for (int i = 0; i < this.m_NumCountList.Count; i++)
		{
			if (this.m_NumCountList[i] >= 0)
			{
				this.m_SolutionString.Append(this.m_NumCountList[i]);
			}
		}
		if (m_Solution.Equals(this.m_SolutionString.ToString()))
		{
			this.m_IsSuccess = true;
			// Input locks at once; SuccessEnd, one second later, plays the sound and releases it.
			Common.Shared.m_isPopupAni = true;
			base.Invoke("SuccessEnd", 1f);
		}
	}
	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		this.m_SuccessFunc.Invoke(0);
	}
}
