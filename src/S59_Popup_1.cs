/*
 * Using the held scratchback item consumes it, swaps the pen from its first to its second object,
 * shows the scratchback and reports 0; Get_Item reports 1 without the input guard.
 */
using COMMON;
using UnityEngine;

public class S59_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Pen_1;

	[SerializeField]
	private GameObject m_Pen_2;

	[SerializeField]
	private GameObject m_Scratchback;

	public void Use_Item()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (Inventory.Shared.IsUsingItem("c6_s6_item_scratchback"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			m_Pen_1.SetActive(false);
			m_Pen_2.SetActive(true);
			m_Scratchback.SetActive(true);
			m_SuccessFunc(0);
		}
	}

	public void Get_Item()
	{
		m_SuccessFunc(1);
	}
}
