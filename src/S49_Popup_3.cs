/*
 * Four tappable digits each step through 0 to 9 and swap in the matching number sprite. After each
 * tap, the digits are joined in order into a string and compared with m_Solution. A match locks
 * input and calls SuccessEnd one second later.
 */
using System;
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;
using UnityEngine.UI;
//S49_Popup_3 숫자 패드
public class S49_Popup_3 : UI_Popup_Base
{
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
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		// Wraps past 9 back to 0 (9 → 10 → 0), so m_NumImageList needs sprites at indices 0–9.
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
		// Empties the builder so that each check rebuilds the code from the four current digits.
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
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
			this.m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;
			base.Invoke("SuccessEnd", 1f);
		}
	}

	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		this.m_SuccessFunc(0);
	}

	private const string m_Solution = "3795";

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// Current value of each of the four digits. Start fills it, and nothing resets it when the
	/// popup reopens.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	private StringBuilder m_SolutionString = new StringBuilder();
}
