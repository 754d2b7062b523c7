/*
 * Shows animated bugs with a looping sound while open and finishes when the insecticide item is
 * used. Use_Item consumes the item, stops the animation, hides the bug groups, shows m_Die and
 * locks input; one second later SuccessEnd unlocks, reports 0 and pops the Android back-button
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S58_Popup_4 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Die;

	[SerializeField]
	private List<GameObject> m_Bug1 = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Bug2 = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Bug3 = new List<GameObject>();

	/// <summary>
	/// Starts the bug animation and a looping sound while open; the sound's index is stored so
	/// OnDisable can stop the same loop.
	/// </summary>
	private void OnEnable()
	{
		StartCoroutine("Loop");
		int loopIndex = SoundManager.GetInstance().Play_Stage_SE_Loop(eSE_InGame.eSE_S13_snd_s113_01);
		SoundManager.GetInstance().Set_LoopIndex(loopIndex);
	}

	private void OnDisable()
	{
		SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_LoopIndex());
	}

	public void Use_Item()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (Inventory.Shared.IsUsingItem("c6_s5_item_insecticide_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			StopAllCoroutines();
			// Hides the parent of each list's first frame, taking its children with it.
			m_Bug1[0].transform.parent.gameObject.SetActive(false);
			m_Bug2[0].transform.parent.gameObject.SetActive(false);
			m_Bug3[0].transform.parent.gameObject.SetActive(false);
			m_Die.SetActive(true);
			COMMON.Common.Shared.m_isPopupAni = true;
			// Invoke looks SuccessEnd up by name.
			Invoke("SuccessEnd", 1f);
		}
	}

	private void SuccessEnd()
	{
		COMMON.Common.Shared.m_isPopupAni = false;
		m_SuccessFunc(0);
		AndroidButton_Manager.GetInstance().PopState();
	}

	/// <summary>
	/// Every second, flips all three bugs between frame 0 and frame 1, keyed on whether bug 1's
	/// frame 0 is active; it runs until StopAllCoroutines or until the object is disabled.
	/// </summary>
	private IEnumerator Loop()
	{
		WaitForSeconds _WaitForSeconds = new WaitForSeconds(1f);
		while (true)
		{
			yield return _WaitForSeconds;
			if (m_Bug1[0].activeSelf)
			{
				m_Bug1[0].SetActive(false);
				m_Bug1[1].SetActive(true);
				m_Bug2[0].SetActive(false);
				m_Bug2[1].SetActive(true);
				m_Bug3[0].SetActive(false);
				m_Bug3[1].SetActive(true);
			}
			else
			{
				m_Bug1[0].SetActive(true);
				m_Bug1[1].SetActive(false);
				m_Bug2[0].SetActive(true);
				m_Bug2[1].SetActive(false);
				m_Bug3[0].SetActive(true);
				m_Bug3[1].SetActive(false);
			}
		}
	}
}
