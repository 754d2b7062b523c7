/*
 * Popup with two item targets. The cotton item hides the cleaner area and reports m_SuccessFunc(0)
 * at once. The cutter raises the shared animation lock and reports m_SuccessFunc(1) half a second
 * later through SuccessEnd.
 */
using UnityEngine;
using COMMON;

public class S34_Popup_1 : UI_Popup_Base {
	[SerializeField]
	private GameObject m_cleanerAreaCollider;
	[SerializeField]
	private GameObject m_Frame2;

	public void Use_Cleaner()
	{
		if(Inventory.Shared.IsUsingItem("item_cotton_2") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s2_01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			m_cleanerAreaCollider.SetActive(false);
			m_Frame2.SetActive(true);
			m_SuccessFunc(0);
		}
	}

	public void Use_Cutter()
	{
		if (COMMON.Common.Shared.m_isPopupAni)
			return;

		if(Inventory.Shared.IsUsingItem("item_cutter") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			COMMON.Common.Shared.m_isPopupAni = true;
			Invoke("SuccessEnd", 0.5f);
		}
	}

	/// <summary>
	/// Clears the lock raised in Use_Cutter before popping the Android button state and reporting
	/// result 1.
	/// </summary>
	void SuccessEnd()
	{
		COMMON.Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(1);
	}
}
