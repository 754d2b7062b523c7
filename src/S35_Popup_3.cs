/*
 * Carousel of microscope views: Left and Right hide the current view and both arrows, then step
 * the index with wraparound. Half a second later, Show_Microscope shows the new view and the
 * arrows and releases the shared animation lock.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;

public class S35_Popup_3 : UI_Popup_Base {

	[SerializeField]
	private GameObject m_Left;
	[SerializeField]
	private GameObject m_Right;

	private int m_Index;

	[SerializeField]
	private List<GameObject> m_MicroscopeList = new List<GameObject>();


	public void Use_Left()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni) return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);

		m_MicroscopeList[m_Index].SetActive(false);
		m_Left.SetActive(false);
		m_Right.SetActive(false);

		m_Index--;
		// Wraps to the last entry: with three views, index 0 steps to 2, and Use_Right wraps 2
		// back to 0.
		if (m_Index < 0)
			m_Index = m_MicroscopeList.Count - 1;

		COMMON.Common.Shared.m_isPopupAni = true;

		Invoke("Show_Microscope", 0.5f);
	}

	public void Use_Right()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni) return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);

		m_MicroscopeList[m_Index].SetActive(false);
		m_Left.SetActive(false);
		m_Right.SetActive(false);

		m_Index++;
		if (m_Index > m_MicroscopeList.Count - 1)
			m_Index = 0;

		COMMON.Common.Shared.m_isPopupAni = true;

		Invoke("Show_Microscope", 0.5f);
	}

	void Show_Microscope()
	{
		m_MicroscopeList[m_Index].SetActive(true);
		m_Left.SetActive(true);
		m_Right.SetActive(true);

		COMMON.Common.Shared.m_isPopupAni = false;
	}
}
