/*
 * Runs an item slot with three chains: dove, sword and key. An item placed in the empty slot shows
 * a first-stage object. Using a wand on that object replaces it with a second stage. Tapping a
 * first stage without the wand hides it and returns the item that was placed. Tapping a second
 * stage hides it and hands out a different item through UI_GetItem. New items are accepted only
 * while all six objects are hidden.
 */
using UnityEngine;

public class S61_Popup_3 : UI_Popup_Base
{
	[SerializeField] GameObject m_Dove_1;
	[SerializeField] GameObject m_Dove_2;

	[SerializeField] GameObject m_Sword_1;
	[SerializeField] GameObject m_Sword_2;

	[SerializeField] GameObject m_Key_1;
	[SerializeField] GameObject m_Key_2;

	public void Use_Item()
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		// When the slot is empty, the first matching item in the order below is used. Nothing
		// happens if none of the three items is in use.
		if(m_Dove_1.activeSelf == false &&
			m_Dove_2.activeSelf == false &&
			m_Sword_1.activeSelf == false &&
			m_Sword_2.activeSelf == false &&
			m_Key_1.activeSelf == false &&
			m_Key_2.activeSelf == false)
		{
			if(Inventory.Shared.IsUsingItem("c6_s8_item_cage_memo") == true)
			{
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S13_snd_s113_01);
				
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				
				// The placed item is consumed here. The same item is given back if the first-stage
				// object is tapped without the wand.
				Inventory.Shared.RemoveUsingItem();

				m_Dove_1.SetActive(true);
			}
			else if(Inventory.Shared.IsUsingItem("c6_s8_item_sward1") == true)
			{
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S3_snd_s3_01);
				
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				
				Inventory.Shared.RemoveUsingItem();

				m_Sword_1.SetActive(true);
			}
			else if(Inventory.Shared.IsUsingItem("c6_s8_item_dove1_memo2") == true)
			{
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S13_snd_s113_01);
				
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				
				Inventory.Shared.RemoveUsingItem();

				m_Key_1.SetActive(true);
			}
		}
		else
		{
			// When the slot is occupied, each chain is checked on its own.
			if(m_Dove_1.activeSelf == true)
			{
				// Unlike the placed items, the wand is not passed to RemoveUsingItem here.
				if(Inventory.Shared.IsUsingItem("c6_s8_item_g_wand") == true)
				{
					SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S2_snd_s2_01);
					
					TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

					m_Dove_1.SetActive(false);
					
					m_Dove_2.SetActive(true);
				}
				else
				{
					// With any other item, or none, in use, the first-stage object is hidden and
					// the item it came from is returned.
					m_Dove_1.SetActive(false);
					
					UI_GetItem.GetInstance().Set_Get_Item("c6_s8_item_cage_memo");
				}
			}
			else if(m_Dove_2.activeSelf == true)
			{
				// The second stage yields a different item than the one placed. For example,
				// placing "c6_s8_item_sward1", upgrading it with "c6_s8_item_r_wand" and tapping
				// again gives "c6_s8_item_sward2".
				m_Dove_2.SetActive(false);
				
				UI_GetItem.GetInstance().Set_Get_Item("c6_s8_item_dove1");
			}
			
			if(m_Sword_1.activeSelf == true)
			{
				if(Inventory.Shared.IsUsingItem("c6_s8_item_r_wand") == true)
				{					
					SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S2_snd_s2_01);
					
					TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

					m_Sword_1.SetActive(false);
					
					m_Sword_2.SetActive(true);
				}
				else
				{
					m_Sword_1.SetActive(false);
					
					UI_GetItem.GetInstance().Set_Get_Item("c6_s8_item_sward1");
				}
			}
			else if(m_Sword_2.activeSelf == true)
			{
				m_Sword_2.SetActive(false);
				
				UI_GetItem.GetInstance().Set_Get_Item("c6_s8_item_sward2");
			}
			
			if(m_Key_1.activeSelf == true)
			{
				if(Inventory.Shared.IsUsingItem("c6_s8_item_g_wand") == true)
				{
					SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S2_snd_s2_01);
					
					TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

					m_Key_1.SetActive(false);
					
					m_Key_2.SetActive(true);
				}
				else
				{
					m_Key_1.SetActive(false);
					
					UI_GetItem.GetInstance().Set_Get_Item("c6_s8_item_dove1_memo2");
				}
			}
			else if(m_Key_2.activeSelf == true)
			{
				m_Key_2.SetActive(false);
				
				UI_GetItem.GetInstance().Set_Get_Item("c6_s8_item_key");
			}
		}
	}
}
