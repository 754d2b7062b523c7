/*
 * Picking up the scissors hides them, adds the scissors item to the inventory and reports step 0.
 */
using COMMON;
using UnityEngine;
//S50_Popup_1 가위 줍기
public class S50_Popup_1 : UI_Popup_Base
{
	public void Use_Item()
	{
		this.m_Scissors.SetActive(false);
		Inventory.Shared.Add_Item("c5_s3_item_scissors_1");
		this.m_SuccessFunc(0);
	}

	[SerializeField]
	private GameObject m_Scissors;
}
