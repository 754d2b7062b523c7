/*
 * Two-step placement: Use_Paper consumes the paper item, replaces the empty area with the paper
 * area and reports 0, and Use_Pen consumes the pen item, replaces the paper area with the finished
 * paper and reports 1. Get_Item reports 2.
 */
using COMMON;
using UnityEngine;

public class S59_Popup_2 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Area;

	[SerializeField]
	private GameObject m_Paper_Area;

	[SerializeField]
	private GameObject m_Paper;

	public void Use_Paper()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (Inventory.Shared.IsUsingItem("c6_s6_item_paper1"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			m_Area.SetActive(false);
			m_Paper_Area.SetActive(true);
			m_SuccessFunc(0);
		}
	}

	public void Use_Pen()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Only the held item is checked here; m_Paper_Area is hidden whatever its current state.
		if (Inventory.Shared.IsUsingItem("c6_s6_item_pen2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			m_Paper_Area.SetActive(false);
			m_Paper.SetActive(true);
			m_SuccessFunc(1);
		}
	}

	public void Get_Item()
	{
		m_SuccessFunc(2);
	}
}
