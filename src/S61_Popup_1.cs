/*
 * When the item is used, plays a sound, marks the popup successful and runs a short coroutine that
 * steps through four cover objects before reporting success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S61_Popup_1 : UI_Popup_Base
{
	[SerializeField] List<GameObject> m_CoverList = new List<GameObject>();

	public void Use_Item()
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S5_snd_s5_02);

		m_IsSuccess = true;

		StartCoroutine("Loop");
	}

	/// <summary>
	/// Each step hides the current cover and shows the next, with 0.01 s pauses between steps.
	/// m_CoverList needs at least four entries.
	/// </summary>
	IEnumerator Loop()
	{
		m_CoverList[0].SetActive(false);
		m_CoverList[1].SetActive(true);
		
		yield return new WaitForSeconds(0.01f);
		
		m_CoverList[1].SetActive(false);
		m_CoverList[2].SetActive(true);
		
		yield return new WaitForSeconds(0.01f);
		
		m_CoverList[2].SetActive(false);
		m_CoverList[3].SetActive(true);

		m_SuccessFunc(0);
	}
}
