/*
 * Handles picking up an item object in a stage. IsCanFind blocks pickup while a popup animation
 * runs and, for listed stage and name pairs, until a specific inventory item is the one in use.
 * Find calls IsCanFind only after IsExist passes. It then announces the item by its GameObject
 * name, runs stage-specific effects, calls the base Find and hides the object. Show and IsShowing
 * keep a serialized visibility flag alongside the GameObject's active state.
 */
using UnityEngine;
using UnityEngine.UI;
using COMMON;

public class Obj_Item : Obj
{
	/// <summary>
	/// Set only by Show; SetActive calls made elsewhere leave it unchanged, so IsShowing reports
	/// the last Show call.
	/// </summary>
	[SerializeField] private bool b_isShowing;

	protected override bool IsCanFind()
	{
		// Checked before the switch, so no stage rule or side effect runs while the popup
		// animation flag is set.
		if (COMMON.Common.Shared.m_isPopupAni)
			return false;

		switch (InGameManager.CurStage)
		{
			case 11: // 엔디 열쇠 당기기
				if (name.Equals("c1_s11_item_key"))
				{
					// Stage gates return the IsUsingItem result directly, so the object is found
					// only while that exact item is in use; here the key needs the second magnet
					// selected.
					return Inventory.Shared.IsUsingItem("c1_s11_item_magnet_2");
				}
				break;
			case 13: // 게시판 찢어진 부분 붙이기
				if (name.Equals("c1_s13_item_sponge2"))
				{
					return Inventory.Shared.IsUsingItem("c1_s13_item_sponge1");
				}
				break;
			case 14: // 엔디버튼
				if (name.Equals("c1_s14_item_rope2"))
				{
					return Inventory.Shared.IsUsingItem("c1_s14_item_rope1");
				}
				break;
			case 41: // 쥐구멍 연결
				if (name.Equals("c4_s5_Item_pipe"))
				{
					return Inventory.Shared.IsUsingItem("c4_s5_Item_spanner");
				}
				break;
			case 42:
				if (name.Equals("c4_s6_item_lighter"))
				{
					// Unlike the gates, this case has side effects and falls through to true. Each
					// check on the lighter enables the first affected object's collider and
					// activates the second, so affectedObjs needs at least two entries.
					affectedObjs[0].GetComponent<Collider2D>().enabled = true;
					affectedObjs[1].SetActive(true);
				}
				break;
			case 49: // 투명망토 착용
				if (name.Equals("c5_s2_item_helmet2"))
				{
					return Inventory.Shared.IsUsingItem("c5_s2_item_helmet");
				}
				break;
			case 51: // 엔디 열쇠 잠금장치 옮기기
				if (name.Equals("c5_s4_item_key"))
				{
					affectedObjs[0].SetActive(true);
				}
				break;
			case 53: // 비커로 액체 퍼서 옮기기
				if (name.Equals("c5_s6_item_beaker2_black"))
				{
					return Inventory.Shared.IsUsingItem("c5_s6_item_beaker2_default");
				}
				break;
			case 56: // 집게로 스콘 집기
				// The tongs form a chain: tongs_2 needs tongs_1 in use and tongs_3 needs tongs_2,
				// and Find removes the used item at each step.
				if (name.Equals("c6_s3_item_tongs_2"))
				{
					return Inventory.Shared.IsUsingItem("c6_s3_item_tongs_1");
				}
				else if (name.Equals("c6_s3_item_tongs_3"))
				{
					return Inventory.Shared.IsUsingItem("c6_s3_item_tongs_2");
				}
				break;
			case 58:
				// All three roots require the saw, and Find never removes it, so one saw cuts each
				// root in turn.
				if (name.Equals("c6_s5_item_root_1"))
				{
					return Inventory.Shared.IsUsingItem("c6_s5_item_saw");
				}
				else if (name.Equals("c6_s5_item_root_2"))
				{
					return Inventory.Shared.IsUsingItem("c6_s5_item_saw");
				}
				else if (name.Equals("c6_s5_item_root_3"))
				{
					return Inventory.Shared.IsUsingItem("c6_s5_item_saw");
				}
				break;
			default:
				break;
		}
		return true;
	}

	public override void Find()
	{
		if (IsExist() && IsCanFind())
		{
			UI_GetItem.GetInstance().Set_Get_Item(this.gameObject.name);
			
			switch (InGameManager.CurStage)
			{
				case 5: // 금고 앞 열쇠
					if (name.Equals("item_key2"))
					{
						affectedObjs[0].SetActive(true);
					}
					break;
				case 11: // 엔디 열쇠당기기
					if (name.Equals("c1_s11_item_key"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
					}
					break;
				case 13: // 게시판 찢어진 부분 붙이기
					if (name.Equals("c1_s13_item_sponge2"))
					{
						// The touch sprite is built from the item still in use, so it has to be
						// set before RemoveUsingItem consumes that item.
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                        Inventory.Shared.RemoveUsingItem();
					}
					break;
                case 14: // 엔디버튼
                    if (name.Equals("c1_s14_item_rope2"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                        Inventory.Shared.RemoveUsingItem();
                    }
                    break;
                case 41: // 쥐구멍 연결
					if (name.Equals("c4_s5_Item_pipe"))
					{
						// The looping sound's index is handed back to SoundManager so it keeps the
						// handle for this loop.
						int nLoopIndex = SoundManager.GetInstance().Play_Stage_SE_Loop(eSE_InGame.eSE_S2_snd_e15);
						SoundManager.GetInstance().Set_LoopIndex(nLoopIndex);

						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						affectedObjs[0].SetActive(true);
					}
					break;
				case 49: // 투명망토 착용
					if (name.Equals("c5_s2_item_helmet2"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                        Inventory.Shared.RemoveUsingItem();
                    }
					break;
                case 53: // 비커로 액체 퍼서 옮기기
                    if (name.Equals("c5_s6_item_beaker2_black"))
                    {
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
					break;
                case 56: // 집게로 스콘 집기
                    if (name.Equals("c6_s3_item_tongs_2"))
                    {
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
                    else if (name.Equals("c6_s3_item_tongs_3"))
                    {
						SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();
					}
                    break;
				case 58:
					if (name.Equals("c6_s5_item_root_1"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						affectedObjs[0].SetActive(true);
                    }
					else if (name.Equals("c6_s5_item_root_2"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						affectedObjs[0].SetActive(true);
                    }
					else if (name.Equals("c6_s5_item_root_3"))
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						affectedObjs[0].SetActive(true);
					}
					break;
				default:
					break;
			}
			// Stage effects run before the base Find. The sprite and collider are then disabled so
			// the picked item stays hidden and can't be touched again.
			base.Find();
			EnableSprite(false);
			EnableCollider(false);
		}
	}

	public bool IsShowing()
	{
		return b_isShowing;
	}

	public void Show(bool b_show)
	{
		b_isShowing = b_show;
		gameObject.SetActive(b_show);
	}

	void Select_Damage()
	{
		// Shows the damage display only when none is active, so a running one isn't restarted; its
		// end callback does nothing.
		if (DamageController.IsDamage == false)
			DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
	}

	void DamageEnd()
	{
	}
}
