/*
 * Two dials each step through positions 0..6, swinging back and forth by 30 degrees per tap
 * together with a matching antenna transform. After every tap SuccessCheck hides all three reward
 * objects, shows at most one chosen by the pair of positions, and reports its code through
 * m_SuccessFunc, or 0 when no pair matches.
 */
using COMMON;
using UnityEngine;

public class S58_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private Transform m_Left;

	[SerializeField]
	private Transform m_Right;

	/// <summary>
	/// While true, taps lower the index and rotate +30 degrees; the flag flips at the ends 0 and 6.
	/// </summary>
	private bool m_Left_IsLeft = true;

	private int m_LeftIndex;

	private bool m_Right_IsLeft = true;

	private int m_RightIndex;

	[SerializeField]
	private Transform m_Left_Antenna;

	[SerializeField]
	private Transform m_Right_Antenna;

	[SerializeField]
	private GameObject m_Insecticide;

	[SerializeField]
	private GameObject m_key;

	[SerializeField]
	private GameObject m_Tonic;

	private void Start()
	{
		// Both dials start in the middle; e.g. three taps take the left dial 3, 2, 1, 0 and flip
		// it, so the next six taps climb back to 6.
		m_LeftIndex = 3;
		m_RightIndex = 3;
	}

	public void Use_Left()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
		if (m_Left_IsLeft)
		{
			m_LeftIndex--;
			m_Left.localEulerAngles += new Vector3(0f, 0f, 30f);
			m_Left_Antenna.localEulerAngles += new Vector3(0f, 0f, 30f);
			if (m_LeftIndex == 0)
			{
				m_Left_IsLeft = false;
			}
		}
		else
		{
			m_LeftIndex++;
			m_Left.localEulerAngles -= new Vector3(0f, 0f, 30f);
			m_Left_Antenna.localEulerAngles -= new Vector3(0f, 0f, 30f);
			if (m_LeftIndex == 6)
			{
				m_Left_IsLeft = true;
			}
		}
		SuccessCheck();
	}

	public void Use_Right()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
		if (m_Right_IsLeft)
		{
			m_RightIndex--;
			m_Right.localEulerAngles += new Vector3(0f, 0f, 30f);
			m_Right_Antenna.localEulerAngles += new Vector3(0f, 0f, 30f);
			if (m_RightIndex == 0)
			{
				m_Right_IsLeft = false;
			}
		}
		else
		{
			m_RightIndex++;
			m_Right.localEulerAngles -= new Vector3(0f, 0f, 30f);
			m_Right_Antenna.localEulerAngles -= new Vector3(0f, 0f, 30f);
			if (m_RightIndex == 6)
			{
				m_Right_IsLeft = true;
			}
		}
		SuccessCheck();
	}

	public void SuccessCheck()
	{
		m_Insecticide.SetActive(false);
		m_key.SetActive(false);
		m_Tonic.SetActive(false);
		// Pairs as (left, right): (0,3) shows the tonic and reports 3, (2,6) the insecticide and
		// 1, (6,0) the key and 2.
		if (m_LeftIndex == 0 && m_RightIndex == 3)
		{
			m_Tonic.SetActive(true);
			m_SuccessFunc(3);
		}
		else if (m_LeftIndex == 2 && m_RightIndex == 6)
		{
			m_Insecticide.SetActive(true);
			m_SuccessFunc(1);
		}
		else if (m_LeftIndex == 6 && m_RightIndex == 0)
		{
			m_key.SetActive(true);
			m_SuccessFunc(2);
		}
		else
		{
			m_SuccessFunc(0);
		}
	}
}
