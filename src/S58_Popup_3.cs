/*
 * Six-digit keypad that accepts two separate codes, each only once. Digit taps fill slots left to
 * right, Del clears the last filled slot, and Enter runs SolutionCheck only when all six slots are
 * filled. SolutionCheck locks input through the shared m_isPopupAni flag, plays a sound and
 * schedules a delayed callback; each callback clears the display and unlocks, and the success ones
 * also report 0 or 1 through m_SuccessFunc.
 */
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;

public class S58_Popup_3 : UI_Popup_Base
{
	private const string m_Solution = "570990";

	private const string m_Solution2 = "430696";

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// Digit stored in each slot, or -1 when the slot is empty; Start gives it six entries.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	/// <summary>
	/// Next slot to fill, in 0..6; 6 means the entry is full.
	/// </summary>
	private int m_NumListIndex;

	private StringBuilder m_SolutionString = new StringBuilder();

	/// <summary>
	/// Set once its code is accepted, so entering that code again falls through to the error path.
	/// </summary>
	private bool m_IsSolution_1;

	private bool m_IsSolution_2;

	private void Start()
	{
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
	}

	private void Set_Num(int _index)
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Taps after the sixth digit are ignored. The digit also indexes m_NumImageList, so that
		// list must be ordered 0..9.
		if (m_NumListIndex + 1 <= 6)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
			m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
			m_NumList[m_NumListIndex].gameObject.SetActive(true);
			m_NumCountList[m_NumListIndex] = _index;
			m_NumListIndex++;
		}
	}

	public void Touch_NumPad_1()
	{
		Set_Num(1);
	}

	public void Touch_NumPad_2()
	{
		Set_Num(2);
	}

	public void Touch_NumPad_3()
	{
		Set_Num(3);
	}

	public void Touch_NumPad_4()
	{
		Set_Num(4);
	}

	public void Touch_NumPad_5()
	{
		Set_Num(5);
	}

	public void Touch_NumPad_6()
	{
		Set_Num(6);
	}

	public void Touch_NumPad_7()
	{
		Set_Num(7);
	}

	public void Touch_NumPad_8()
	{
		Set_Num(8);
	}

	public void Touch_NumPad_9()
	{
		Set_Num(9);
	}

	public void Touch_NumPad_0()
	{
		Set_Num(0);
	}

	public void Touch_NumPad_Del()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (m_NumListIndex - 1 >= 0)
		{
			m_NumListIndex--;
			m_NumList[m_NumListIndex].gameObject.SetActive(false);
			m_NumCountList[m_NumListIndex] = -1;
		}
	}

	public void Touch_NumPad_Enter()
	{
		if (m_NumListIndex == 6)
		{
			SolutionCheck();
		}
	}

	public void SolutionCheck()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// The slot index resets at once while the shown digits stay until the delayed callback
		// clears them; input is locked in between.
		m_NumListIndex = 0;
		m_SolutionString.Remove(0, m_SolutionString.Length);
		for (int i = 0; i < m_NumCountList.Count; i++)
		{
			if (m_NumCountList[i] >= 0)
			{
				m_SolutionString.Append(m_NumCountList[i]);
			}
		}
		COMMON.Common.Shared.m_isPopupAni = true;
		if (!m_IsSolution_1 && m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
			m_IsSolution_1 = true;
			COMMON.Common.Shared.m_isPopupAni = true;
			// Invoke finds the callback by name, so renaming Succes1_Sound, Succes2_Sound or
			// ErrorSound silently breaks the delayed step.
			Invoke("Succes1_Sound", 3.4f);
		}
		else if (!m_IsSolution_2 && m_Solution2.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
			m_IsSolution_2 = true;
			COMMON.Common.Shared.m_isPopupAni = true;
			Invoke("Succes2_Sound", 3.4f);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
			COMMON.Common.Shared.m_isPopupAni = true;
			Invoke("ErrorSound", 2.5f);
		}
	}

	/// <summary>
	/// Clears every shown digit and stored value, then unlocks input without reporting anything.
	/// </summary>
	private void ErrorSound()
	{
		for (int i = 0; i < m_NumList.Count; i++)
		{
			m_NumList[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < m_NumCountList.Count; j++)
		{
			m_NumCountList[j] = -1;
		}
		COMMON.Common.Shared.m_isPopupAni = false;
	}

	private void Succes1_Sound()
	{
		for (int i = 0; i < m_NumList.Count; i++)
		{
			m_NumList[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < m_NumCountList.Count; j++)
		{
			m_NumCountList[j] = -1;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
		COMMON.Common.Shared.m_isPopupAni = false;
		m_SuccessFunc(0);
	}

	private void Succes2_Sound()
	{
		for (int i = 0; i < m_NumList.Count; i++)
		{
			m_NumList[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < m_NumCountList.Count; j++)
		{
			m_NumCountList[j] = -1;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
		COMMON.Common.Shared.m_isPopupAni = false;
		m_SuccessFunc(1);
	}
}
