/*
 * Item popup: when the inventory item in use has the checked name, it plays a sound, consumes the
 * item, shows m_Hint and reports result 0.
 */
using UnityEngine;

using UnityEngine.U2D;







using UnityEngine.UI;

using UnityEngine.Networking;

using COMMON;

public class S38_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Hint;

	public void Use_Item()
	{
		// Ignored while any popup animation runs.
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		if(Inventory.Shared.IsUsingItem("c4_s2_Item_powder") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			m_Hint.SetActive(true);

			m_SuccessFunc(0);
		}
	}
}
