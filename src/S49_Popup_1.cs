/*
 * Using the helmet item here plays a sound, shows the item's touch sprite, consumes the item,
 * hides the flame and reports step 0 through m_SuccessFunc.
 */
using COMMON;
using UnityEngine;
//S49_Popup_1 촛불 버튼
public class S49_Popup_1 : UI_Popup_Base
{
	public void Use_Item()
	{
		if (Inventory.Shared.IsUsingItem("c5_s2_item_helmet2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			this.m_Fire.SetActive(false);
			this.m_SuccessFunc(0);
		}
	}

	[SerializeField]
	private GameObject m_Fire;
}
