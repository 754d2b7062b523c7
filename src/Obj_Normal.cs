/*
 * Handles touchable scene objects that may hide an item. IsCanFind gates each touch by stage and
 * object name, usually on the item in use. For some objects it performs the whole interaction
 * itself and returns false, so Find does nothing more. When it returns true, Find runs stage
 * effects, toggles the sprite and flips the hidden item's visibility when one exists.
 */
using System;
using UnityEngine;

public class Obj_Normal : Obj_ExistHidedItem
{
	protected override bool IsCanFind()
	{
		switch (InGameManager.CurStage)
		{
			case 1: // 펜던트
				if (name.Equals("pendant2"))
				{
					return Inventory.Shared.IsUsingItem("s1_pendant2");
				}
				else if (name.Equals("pendant1"))
				{
					return Inventory.Shared.IsUsingItem("s1_pendant1");
				}
				else if (name.Equals("pendant3"))
				{
					return Inventory.Shared.IsUsingItem("s1_pendant3");
				}
				break;
			case 3:
				if (name.Equals("car_rust"))
				{
					return Inventory.Shared.IsUsingItem("s3_oilclean");
				}
                else if (name.Equals("CarkeyOpen"))
                {
					return Inventory.Shared.IsUsingItem("s3_carkey");
                }
                else if (name.Equals("car_door_1"))
				{
					// The car door takes two touches. With the car key in use, the first activates
					// affectedObjs 0 and 1 and deactivates 2. Once object 0 is active, the next
					// touch hides the door and activates object 3. Every path returns false, so
					// Find's shared steps never run for the door.
					if (!affectedObjs[0].activeSelf)
					{
						if (Inventory.Shared.IsUsingItem("s3_carkey"))
						{
							TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
							affectedObjs[0].SetActive(true);
							affectedObjs[1].SetActive(true);
							affectedObjs[2].SetActive(false);
							return false;
						}
						else
						{
							return false;
						}
					}
					else
					{
						EnableSprite(false);
						EnableCollider(false);
						affectedObjs[3].SetActive(true);
						return false;
					}
				}
				break;
			case 5:
				if (name.Equals("curtain_1"))
				{
					return Inventory.Shared.IsUsingItem("s5_knife");
				}
				break;
			case 6:
				if (name.Equals("s1_1_stain"))
				{
					// The stain is wiped here when the second mop is in use, without removing the
					// mop. The method returns false either way.
					if (Inventory.Shared.IsUsingItem("s6_mop_2"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						EnableSprite(false);
						EnableCollider(false);
					}
					return false;
				}
				break;
			case 8:
				if (name.Equals("safe_2_2"))
				{
					// safe_2_2 can never be found through a touch handled here.
					return false;
				}
				break;
			case 12:
				if (name.Equals("wormbox_1"))
				{
					// The worm box reveals its hidden item here and returns false, so Find's own
					// Sprite_OnOff and toggle don't run a second time.
					Sprite_OnOff();
					ShowHidedItem();
					return false;
				}
				else if (name.Equals("flowervase_1"))
				{
					if(Inventory.Shared.IsUsingItem("s2_hammer"))
                    {
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Sprite_OnOff();
						ShowHidedItem();
					}
					return false;
				}
				break;
			default:
				break;
		}
		return true;
	}

	public override void Find()
	{
		if (IsCanFind())
		{
			switch (InGameManager.CurStage)
			{
				case 1:
					if (name.Equals("pendant2"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
					else if (name.Equals("pendant1"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
					else if (name.Equals("pendant3"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
					break;
				case 3:
					if (name.Equals("car_rust"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
                    else if (name.Equals("CarkeyOpen"))
                    {
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						affectedObjs[0].SetActive(true);
						affectedObjs[1].SetActive(true);
						// The key slot switches itself off and returns early, skipping
						// Sprite_OnOff and the hidden-item toggle below; the car key isn't
						// removed.
						gameObject.SetActive(false);
						return;
                    }
					break;
				case 5:
					if (name.Equals("floor_button_1"))
					{
						// Only the first object's renderer is disabled, so it stays active while
						// the second object appears.
						affectedObjs[0].GetComponent<SpriteRenderer>().enabled = false;
						affectedObjs[1].SetActive(true);
					}
					else if (name.Equals("curtain_1"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						affectedObjs[0].SetActive(true);
					}
					break;
				default:
					break;
			}
            Sprite_OnOff();

			// Because of the toggle, a second Find hides a hidden item that the first one showed.
			if (IsExistHidedItem())
			{
				// 아이템 버튼 보이기/숨기기.
				ShowHidedItem(!IsShowingHidedItem());
			}
		}
	}
}
