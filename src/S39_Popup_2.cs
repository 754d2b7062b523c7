/*
 * Gear-slot popup with three slots: each Use_Item_n call takes whichever known gear item is in
 * use, consumes it, shows its sprite in slot n and records its index. Once all three slots hold a
 * gear, the device animation runs for three seconds with input blocked. SolutionCheck then
 * compares the recorded gears against one fixed arrangement and reports 0 on a match or 1
 * otherwise. The three Use_Item methods differ only in the slot index.
 */
using UnityEngine;

using UnityEngine.U2D;


using System.Collections.Generic;





using UnityEngine.UI;

using UnityEngine.Networking;

using COMMON;

public class S39_Popup_2 : UI_Popup_Base
{
	/// <summary>
	/// Indexed by gear number 0 to 6, in the order the Use_Item methods test item names.
	/// </summary>
	[SerializeField]
	private List<Sprite> m_DeviceSpriteList = new List<Sprite>();

	[SerializeField]
	private List<UI2DSprite> m_DeviceList = new List<UI2DSprite>();

	[SerializeField]
	private Animator m_DeviceAni;

	/// <summary>
	/// Gear index per slot, with -1 meaning empty; Start fills three -1 entries, so no Use_Item
	/// method may run before Start.
	/// </summary>
	private List<int> m_PlacedGearList = new List<int>();

	private void Start()
	{
		m_PlacedGearList.Add(-1);
		m_PlacedGearList.Add(-1);
		m_PlacedGearList.Add(-1);
	}

	public void Use_Item_1()
	{
		// A slot whose device sprite is already active holds a gear and accepts no other.
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true ||
			m_DeviceList[0].gameObject.activeSelf == true)
		{
			return;
		}

		int index = -1;

		// The first matching name wins; if the item in use matches none, index stays -1 and
		// nothing happens.
		if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_purple") == true)
		{
			index = 0;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_blue") == true)
		{
			index = 1;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_red") == true)
		{
			index = 2;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_green_1") == true)
		{
			index = 3;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_yellow") == true)
		{
			index = 4;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_black") == true)
		{
			index = 5;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_yb") == true)
		{
			index = 6;
		}

		if(index > -1)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			m_DeviceList[0].gameObject.SetActive(true);
			m_DeviceList[0].sprite2D = m_DeviceSpriteList[index];
			m_PlacedGearList[0] = index;

			// This full check sits in every Use_Item method, so whichever slot is filled last
			// starts the animation, once per completed set.
			if(m_PlacedGearList[0] > -1 && m_PlacedGearList[1] > -1 && m_PlacedGearList[2] > -1)
			{
				Start_Ani();
			}
		}
	}

	public void Use_Item_2()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true ||
			m_DeviceList[1].gameObject.activeSelf == true)
		{
			return;
		}

		int index = -1;

		if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_purple") == true)
		{
			index = 0;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_blue") == true)
		{
			index = 1;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_red") == true)
		{
			index = 2;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_green_1") == true)
		{
			index = 3;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_yellow") == true)
		{
			index = 4;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_black") == true)
		{
			index = 5;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_yb") == true)
		{
			index = 6;
		}

		if(index > -1)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			m_DeviceList[1].gameObject.SetActive(true);
			m_DeviceList[1].sprite2D = m_DeviceSpriteList[index];
			m_PlacedGearList[1] = index;

			if(m_PlacedGearList[0] > -1 && m_PlacedGearList[1] > -1 && m_PlacedGearList[2] > -1)
			{
				Start_Ani();
			}
		}
	}

	public void Use_Item_3()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true ||
			m_DeviceList[2].gameObject.activeSelf == true)
		{
			return;
		}

		int index = -1;

		if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_purple") == true)
		{
			index = 0;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_blue") == true)
		{
			index = 1;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_red") == true)
		{
			index = 2;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_green_1") == true)
		{
			index = 3;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_yellow") == true)
		{
			index = 4;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_black") == true)
		{
			index = 5;
		}
		else if(Inventory.Shared.IsUsingItem("c4_s3_item_sawtooth_yb") == true)
		{
			index = 6;
		}

		if(index > -1)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			m_DeviceList[2].gameObject.SetActive(true);
			m_DeviceList[2].sprite2D = m_DeviceSpriteList[index];
			m_PlacedGearList[2] = index;

			if(m_PlacedGearList[0] > -1 && m_PlacedGearList[1] > -1 && m_PlacedGearList[2] > -1)
			{
				Start_Ani();
			}
		}
	}

	private void Start_Ani()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

		// Blocks all three Use_Item methods and other popup input until SolutionCheck clears the
		// flag.
		Common.Shared.m_isPopupAni = true;
		m_DeviceAni.enabled = true;
		// Called by name after three seconds, letting the device animation play before the result.
		Invoke("SolutionCheck", 3f);
	}

	private void SolutionCheck()
	{
		bool isSuccess = false;

		// Only gear 2 in slot one, gear 5 in slot two and gear 6 in slot three passes; by the name
		// tests above these are the red, black and yb sawtooth items.
		if(m_PlacedGearList[0] == 2 && m_PlacedGearList[1] == 5 && m_PlacedGearList[2] == 6)
		{
			isSuccess = true;
		}

		if(isSuccess == true)
		{
			m_IsSuccess = true;

			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

			SuccessEnd();
		}
		else
		{
			// SuccessEnd is not reached on failure, so the flag is cleared here; the popup state
			// is popped and result 1 reported.
			Common.Shared.m_isPopupAni = false;
			AndroidButton_Manager.GetInstance().PopState();
			m_SuccessFunc(1);
		}
	}

	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
