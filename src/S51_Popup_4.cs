/*
 * Completes when the item "c5_s4_item_key" is used on it: the item is consumed, input is locked
 * through m_IsSuccess and m_isPopupAni, and SuccessEnd releases the lock and reports success one
 * second later.
 */
using UnityEngine;
using DG.Tweening;

using COMMON;

public class S51_Popup_4 : UI_Popup_Base
{
	#region PUBLIC_METHOD
	public void Use_Item()
	{
		if(Inventory.Shared.IsUsingItem("c5_s4_item_key"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();
			
			m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;
			
			Invoke("SuccessEnd", 1f);
		}
	}
	
	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
	#endregion
}
