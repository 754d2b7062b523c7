/*
 * Runs a five-digit keypad lock. The number-pad buttons feed Set_Num, which shows each digit's
 * sprite in the next display slot and records the digit in m_NumCountList. The fifth digit submits
 * on its own through SolutionCheck, which joins the recorded digits and compares them with
 * m_Solution. A match opens the screen and calls SuccessEnd one second later; a mismatch starts
 * ErrorLoop, which fades the error image and then clears every slot. Common.Shared.m_isPopupAni
 * stays raised for the whole result sequence, so every input handler ignores taps until it is
 * lowered.
 */
using COMMON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class S31_Popup_4 : UI_Popup_Base
{
	private const string m_Solution = "31371";
	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
	/// <summary>
	/// Next empty display slot, from 0 to 5; it always equals the number of digits entered so far.
	/// </summary>
	private int m_NumListIndex;
	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();
	/// <summary>
	/// Digit per slot, -1 when empty; Start adds five -1 entries, and Set_Num and Touch_NumPad_Del
	/// write through m_NumListIndex.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();
	private StringBuilder m_SolutionString = new StringBuilder();
	[SerializeField]
	private UI2DSprite m_ScreenError;
	[SerializeField]
	private GameObject m_ScreenOpen;
	[SerializeField]
	private AnimationCurve m_AnimationCurve;
	/// <summary>
	/// Elapsed fade time in seconds; ErrorLoop advances it and resets it to 0, so each error starts
	/// its fade from full opacity.
	/// </summary>
	private float m_ErrorTimer;
	private float m_ErrorTime = 1.66f;
	private void Start()
	{
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
	}
	private void Set_Num(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (this.m_NumListIndex + 1 <= 5)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			// _index runs 1-9, so the sprite list is read one lower: pad 3 shows
			// m_NumImageList[2].
			this.m_NumList[this.m_NumListIndex].sprite2D = this.m_NumImageList[_index - 1];
			this.m_NumList[this.m_NumListIndex].gameObject.SetActive(true);
			this.m_NumCountList[this.m_NumListIndex] = _index;
			this.m_NumListIndex++;
			// The fifth digit submits at once: taps 3, 1, 3, 7, 1 build "31371" and succeed
			// without pressing Enter.
			if (this.m_NumListIndex == 5)
			{
				this.Touch_NumPad_Enter();
			}
		}
	}
	public void Touch_NumPad_1()
	{
		this.Set_Num(1);
	}
	public void Touch_NumPad_2()
	{
		this.Set_Num(2);
	}
	public void Touch_NumPad_3()
	{
		this.Set_Num(3);
	}
	public void Touch_NumPad_4()
	{
		this.Set_Num(4);
	}
	public void Touch_NumPad_5()
	{
		this.Set_Num(5);
	}
	public void Touch_NumPad_6()
	{
		this.Set_Num(6);
	}
	public void Touch_NumPad_7()
	{
		this.Set_Num(7);
	}
	public void Touch_NumPad_8()
	{
		this.Set_Num(8);
	}
	public void Touch_NumPad_9()
	{
		this.Set_Num(9);
	}
	public void Touch_NumPad_Del()
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (this.m_NumListIndex - 1 >= 0)
		{
			this.m_NumListIndex--;
			this.m_NumList[this.m_NumListIndex].gameObject.SetActive(false);
			this.m_NumCountList[this.m_NumListIndex] = -1;
		}
	}
	public void Touch_NumPad_Enter()
	{
		this.SolutionCheck();
	}
	public void SolutionCheck()
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Only filled slots (>= 0) are joined, so Enter after three digits compares a
		// three-character string such as "313" and fails.
		this.m_SolutionString.Remove(0, this.m_SolutionString.Length);
		for (int i = 0; i < this.m_NumCountList.Count; i++)
		{
			if (this.m_NumCountList[i] >= 0)
			{
				this.m_SolutionString.Append(this.m_NumCountList[i]);
			}
		}
		Common.Shared.m_isPopupAni = true;
		if (m_Solution.Equals(this.m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
			this.m_IsSuccess = true;
			this.m_ScreenError.gameObject.SetActive(false);
			this.m_ScreenOpen.SetActive(true);
			base.Invoke("SuccessEnd", 1f);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
			this.m_ScreenError.gameObject.SetActive(true);
			base.StartCoroutine("ErrorLoop");
		}
	}
	private IEnumerator ErrorLoop()
	{
		while (this.m_ErrorTimer <= this.m_ErrorTime)
		{
			yield return null;
			// The wait comes before the update, so the first frame keeps full alpha. Alpha is 1
			// minus the curve value: at 0.83 s of 1.66 s the curve is sampled at 0.5.
			this.m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), this.m_AnimationCurve.Evaluate(this.m_ErrorTimer / this.m_ErrorTime));
			this.m_ErrorTimer += Time.deltaTime;
		}
		this.m_ErrorTime = 1.66f;
		this.m_ErrorTimer = 0f;
		this.m_ScreenError.color = new Color(1f, 1f, 1f, 1f);
		this.m_ScreenError.gameObject.SetActive(false);
		// m_NumList and m_NumCountList are walked with one index, so both are expected to hold
		// five entries.
		for (int i = 0; i < this.m_NumList.Count; i++)
		{
			this.m_NumList[i].gameObject.SetActive(false);
			this.m_NumCountList[i] = -1;
			this.m_NumListIndex = 0;
		}
		Common.Shared.m_isPopupAni = false;
		yield break;
	}
	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		this.m_SuccessFunc.Invoke(0);
	}
}
