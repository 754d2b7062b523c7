/*
 * Runs a three-stage pose puzzle in which two arms each toggle between two GameObjects and three
 * center rows each cycle one active LED through three positions. Every input handler plays a
 * sound, updates its visuals and state, then calls SuccessCheck, which tests the whole pose
 * against the target for the stage held in m_SuccessCount. Each matched stage swaps the visible
 * head to the next entry in m_HeadList. Arm toggles report a state code through m_SuccessFunc (0
 * or 1 for the left arm, 2 or 3 for the right), and Get_Item reports 4 with no input guard.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;
using UnityEngine.Serialization;

public class S57_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private List<GameObject> m_HeadList = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Left_ArmList = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Right_ArmList = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Center_1_LedList = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Center_2_LedList = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Center_3_LedList = new List<GameObject>();

	/// <summary>
	/// Active LED index for each center row, in row order; each value stays in 0..2 and must match
	/// the LED GameObject shown active.
	/// </summary>
	private List<int> m_Center_Ledindex_List = new List<int>();

	/// <summary>
	/// Index of the visible entry in m_HeadList, advanced once per matched stage, so m_HeadList
	/// needs at least four entries (0 to 3).
	/// </summary>
	private int m_HeadIndex;

	/// <summary>
	/// Stages matched so far; it selects the target SuccessCheck tests, and at 3 no branch matches
	/// any more.
	/// </summary>
	private int m_SuccessCount;

	private void Start()
	{
		// Row 1 starts at its first LED, row 2 at its second and row 3 at its third; the scene shows
		// those LEDs active.
		m_Center_Ledindex_List.Add(0);
		m_Center_Ledindex_List.Add(1);
		m_Center_Ledindex_List.Add(2);
	}

	public void Use_LeftArm()
	{
		// Input is ignored once the popup has succeeded or while a shared popup animation runs;
		// the other handlers use the same guard.
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		if (m_Left_ArmList[0].activeSelf)
		{
			m_Left_ArmList[0].SetActive(false);
			m_Left_ArmList[1].SetActive(true);
			m_SuccessFunc(1);
		}
		else if (m_Left_ArmList[1].activeSelf)
		{
			m_Left_ArmList[0].SetActive(true);
			m_Left_ArmList[1].SetActive(false);
			m_SuccessFunc(0);
		}
		SuccessCheck();
	}

	public void Use_RightArm()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		if (m_Right_ArmList[0].activeSelf)
		{
			m_Right_ArmList[0].SetActive(false);
			m_Right_ArmList[1].SetActive(true);
			m_SuccessFunc(3);
		}
		else if (m_Right_ArmList[1].activeSelf)
		{
			m_Right_ArmList[0].SetActive(true);
			m_Right_ArmList[1].SetActive(false);
			m_SuccessFunc(2);
		}
		SuccessCheck();
	}

	public void Use_CenterArm_1()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		// Hide the current LED, advance with wraparound, then show the new one; e.g. index 2
		// becomes 3, is reset to 0, and LED 0 is shown.
		m_Center_1_LedList[m_Center_Ledindex_List[0]].SetActive(false);
		m_Center_Ledindex_List[0]++;
		if (m_Center_Ledindex_List[0] > 2)
		{
			m_Center_Ledindex_List[0] = 0;
		}
		m_Center_1_LedList[m_Center_Ledindex_List[0]].SetActive(true);
		SuccessCheck();
	}

	public void Use_CenterArm_2()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		m_Center_2_LedList[m_Center_Ledindex_List[1]].SetActive(false);
		m_Center_Ledindex_List[1]++;
		if (m_Center_Ledindex_List[1] > 2)
		{
			m_Center_Ledindex_List[1] = 0;
		}
		m_Center_2_LedList[m_Center_Ledindex_List[1]].SetActive(true);
		SuccessCheck();
	}

	public void Use_CenterArm_3()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		m_Center_3_LedList[m_Center_Ledindex_List[2]].SetActive(false);
		m_Center_Ledindex_List[2]++;
		if (m_Center_Ledindex_List[2] > 2)
		{
			m_Center_Ledindex_List[2] = 0;
		}
		m_Center_3_LedList[m_Center_Ledindex_List[2]].SetActive(true);
		SuccessCheck();
	}

	private void SuccessCheck()
	{
		// Targets as (left arm, right arm, LEDs of rows 1/2/3): stage 0 needs both arms in their
		// second object and LEDs 1,2,2; stage 1 needs left first, right second and 0,1,2; stage 2
		// needs left second, right first and 1,2,0.
		if (m_SuccessCount == 0)
		{
			if (m_Left_ArmList[1].activeSelf && m_Right_ArmList[1].activeSelf && m_Center_Ledindex_List[0] == 1 && m_Center_Ledindex_List[1] == 2 && m_Center_Ledindex_List[2] == 2)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
				m_HeadList[m_HeadIndex].SetActive(false);
				m_HeadIndex++;
				m_HeadList[m_HeadIndex].SetActive(true);
				m_SuccessCount++;
			}
		}
		else if (m_SuccessCount == 1)
		{
			if (m_Left_ArmList[0].activeSelf && m_Right_ArmList[1].activeSelf && m_Center_Ledindex_List[0] == 0 && m_Center_Ledindex_List[1] == 1 && m_Center_Ledindex_List[2] == 2)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
				m_HeadList[m_HeadIndex].SetActive(false);
				m_HeadIndex++;
				m_HeadList[m_HeadIndex].SetActive(true);
				m_SuccessCount++;
			}
		}
		else if (m_SuccessCount == 2 && m_Left_ArmList[1].activeSelf && m_Right_ArmList[0].activeSelf && m_Center_Ledindex_List[0] == 1 && m_Center_Ledindex_List[1] == 2 && m_Center_Ledindex_List[2] == 0)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
			m_HeadList[m_HeadIndex].SetActive(false);
			m_HeadIndex++;
			m_HeadList[m_HeadIndex].SetActive(true);
			m_SuccessCount++;
		}
	}

	public void Get_Item()
	{
		m_SuccessFunc(4);
	}
}
