/*
 * Four-wheel combination lock in which each tap advances one wheel's digit through 0..9 with
 * wraparound, updates its sprite and compares the four digits with m_Solution. On a match it sets
 * m_IsSuccess, locks input and starts Loop, which spins m_Handle two full turns before SuccessEnd
 * plays a sound, unlocks, pops the Android back-button state and reports 0.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;

public class S58_Popup_5 : UI_Popup_Base
{
	private const string m_Solution = "2864";

	[SerializeField]
	private Transform m_Handle;

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	private List<int> m_NumCountList = new List<int>();

	private StringBuilder m_SolutionString = new StringBuilder();

	private void Start()
	{
		// All four wheels start at digit 0.
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
	}

	private void Set_Num(int _index)
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
		// Example: a wheel at 9 becomes 10, is reset to 0 and shows m_NumImageList[0].
		m_NumCountList[_index]++;
		if (m_NumCountList[_index] > 9)
		{
			m_NumCountList[_index] = 0;
		}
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
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		m_SolutionString.Remove(0, m_SolutionString.Length);
		for (int i = 0; i < m_NumCountList.Count; i++)
		{
			if (m_NumCountList[i] >= 0)
			{
				m_SolutionString.Append(m_NumCountList[i]);
			}
		}
		if (m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
			m_IsSuccess = true;
			COMMON.Common.Shared.m_isPopupAni = true;
			StartCoroutine("Loop");
		}
	}

	private IEnumerator Loop()
	{
		Vector3 _start = m_Handle.localEulerAngles;
		Vector3 _End = m_Handle.localEulerAngles + new Vector3(0f, 0f, 720f);
		float _time = 0f;
		// _time grows by 0.5 per second, so the 720-degree spin takes about two seconds; the angle
		// is set after each yield, so it uses the previous frame's progress.
		while (_time < 1f)
		{
			yield return null;
			m_Handle.localEulerAngles = Vector3.Lerp(_start, _End, _time);
			_time += 0.5f * Time.deltaTime;
		}
		SuccessEnd();
	}

	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);
		COMMON.Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
