/*
 * Using the mask item plays a sound, shows the item's touch sprite, consumes the item, shows the
 * window object and reports step 0.
 */
using COMMON;
using UnityEngine;
//S50_Popup_4 창문 열기
public class S50_Popup_4 : UI_Popup_Base
{
	public void Use_Item()
	{
		if (Inventory.Shared.IsUsingItem("c5_s3_item_mask_0"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			this.m_Window.SetActive(true);
			this.m_SuccessFunc(0);
		}
	}

	[SerializeField]
	private GameObject m_Window;
}
