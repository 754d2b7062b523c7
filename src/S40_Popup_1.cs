/*
 * Four-digit keypad popup. Each key has press and release handlers that swap pushed and raised
 * images, and a tap handler that stores the key's digit. After the fourth digit, SolutionCheck
 * joins the stored digits and compares them with m_Solution. A match shows the open screen and
 * reports result 0 after one second. A mismatch shows the error image and fades it out in
 * ErrorLoop with input blocked, then lets the player start over.
 */
using UnityEngine;

using UnityEngine.U2D;

using System.Collections;

using System.Collections.Generic;



using System;

using System.Text;

using UnityEngine.UI;

using UnityEngine.Networking;

using COMMON;

public class S40_Popup_1 : UI_Popup_Base
{
	private const string m_Solution = "8543";

	[SerializeField]
	private List<GameObject> m_Push_List = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Pop_List = new List<GameObject>();

	/// <summary>
	/// Digit per entry position, -1 until first written; Start fills four entries to match the
	/// four-digit check.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	[SerializeField]
	private UI2DSprite m_ScreenError;

	[SerializeField]
	private GameObject m_ScreenOpen;

	/// <summary>
	/// Number of digits entered so far, 0 to 4; only ErrorLoop resets it, after a wrong code.
	/// </summary>
	private int m_OnCount = 0;

	[SerializeField]
	private AnimationCurve m_AnimationCurve;

	private StringBuilder m_SolutionString = new StringBuilder();

	private float m_ErrorTimer = 0f;

	private float m_ErrorTime = 1.66f;

	private void Start()
	{
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
	}

	private void Set_Push(int _index)
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		m_Pop_List[_index].SetActive(false);
		m_Push_List[_index].SetActive(true);
	}

	private void Set_Pop(int _index)
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		m_Pop_List[_index].SetActive(true);
		m_Push_List[_index].SetActive(false);
	}

	private void Set_Num(int _index)
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		// Digits beyond the fourth are ignored, and the fourth one triggers the check right away.
		if(m_OnCount + 1 <= 4)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

			// Keys are zero-based, so the stored digit is one higher: Touch_NumPad_8 passes 7 and
			// stores 8.
			m_NumCountList[m_OnCount] = _index + 1;
			m_OnCount++;

			if(m_OnCount == 4)
			{
				SolutionCheck();
			}
		}
	}

	public void Touch_NumPad_1_Push()
	{
		Set_Push(0);
	}

	public void Touch_NumPad_2_Push()
	{
		Set_Push(1);
	}

	public void Touch_NumPad_3_Push()
	{
		Set_Push(2);
	}

	public void Touch_NumPad_4_Push()
	{
		Set_Push(3);
	}

	public void Touch_NumPad_5_Push()
	{
		Set_Push(4);
	}

	public void Touch_NumPad_6_Push()
	{
		Set_Push(5);
	}

	public void Touch_NumPad_7_Push()
	{
		Set_Push(6);
	}

	public void Touch_NumPad_8_Push()
	{
		Set_Push(7);
	}

	public void Touch_NumPad_9_Push()
	{
		Set_Push(8);
	}

	public void Touch_NumPad_1_Pop()
	{
		Set_Pop(0);
	}

	public void Touch_NumPad_2_Pop()
	{
		Set_Pop(1);
	}

	public void Touch_NumPad_3_Pop()
	{
		Set_Pop(2);
	}

	public void Touch_NumPad_4_Pop()
	{
		Set_Pop(3);
	}

	public void Touch_NumPad_5_Pop()
	{
		Set_Pop(4);
	}

	public void Touch_NumPad_6_Pop()
	{
		Set_Pop(5);
	}

	public void Touch_NumPad_7_Pop()
	{
		Set_Pop(6);
	}

	public void Touch_NumPad_8_Pop()
	{
		Set_Pop(7);
	}

	public void Touch_NumPad_9_Pop()
	{
		Set_Pop(8);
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

	public void Touch_NumPad_7()
	{
		Set_Num(6);
	}

	public void Touch_NumPad_8()
	{
		Set_Num(7);
	}

	public void Touch_NumPad_9()
	{
		Set_Num(8);
	}

	public void SolutionCheck()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		m_SolutionString.Remove(0, m_SolutionString.Length);

		for(int i = 0; i < m_NumCountList.Count; i++)
		{
			// Entries still at -1 are skipped, though once four digits are entered all four are
			// set.
			if(m_NumCountList[i] >= 0)
			{
				// Tapping 8, 5, 4, 3 builds "8543", which equals m_Solution.
				m_SolutionString.Append(m_NumCountList[i]);
			}
		}

		// Set before either branch so keys stay blocked while the result shows; the success branch
		// clears it because m_IsSuccess already blocks input.
		Common.Shared.m_isPopupAni = true;

		if(m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

			m_IsSuccess = true;
			m_ScreenError.gameObject.SetActive(false);
			m_ScreenOpen.SetActive(true);
			Common.Shared.m_isPopupAni = false;
			Invoke("SuccessEnd", 1f);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			m_ScreenError.gameObject.SetActive(true);
			// Started by name, so the string must match the ErrorLoop method name.
			StartCoroutine("ErrorLoop");
		}
	}

	private IEnumerator ErrorLoop()
	{
		while(m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;

			// The curve maps the elapsed fraction into the blend, where 0 gives opaque white and 1
			// full transparency; at 0.83 s of 1.66 s the curve is sampled at 0.5.
			m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
			m_ErrorTimer += Time.deltaTime;
		}

		// The error image is hidden and made opaque again for the next error. The timers and
		// entry count reset and input is unblocked.
		m_ScreenError.color = new Color(1f, 1f, 1f, 1f);
		m_ScreenError.gameObject.SetActive(false);
		m_ErrorTime = 1.66f;
		m_ErrorTimer = 0f;

		m_OnCount = 0;

		Common.Shared.m_isPopupAni = false;
	}

	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
