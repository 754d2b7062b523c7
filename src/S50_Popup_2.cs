/*
 * Using the scissors item swaps the second mannequin object for the third and reports step 0,
 * leaving the item in the inventory. Get_Item separately hides the heart and adds the heart item,
 * with no check on order.
 */
using COMMON;
using UnityEngine;
//S50_Popup_2 마네킹
public class S50_Popup_2 : UI_Popup_Base
{
	public void Use_Item()
	{
		if (Inventory.Shared.IsUsingItem("c5_s3_item_scissors_0"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			this.m_mannequin2.SetActive(false);
			this.m_mannequin3.SetActive(true);
			this.m_SuccessFunc(0);
		}
	}

	public void Get_Item()
	{
		this.m_Heart.SetActive(false);
		Inventory.Shared.Add_Item("c5_s3_item_heart_1");
	}

	[SerializeField]
	private GameObject m_mannequin2;

	[SerializeField]
	private GameObject m_mannequin3;

	[SerializeField]
	private GameObject m_Heart;
}
