/*
 * Handles a tap on a door by first asking IsCanFind whether the current stage lets this door be
 * used, then acting by the door's Direction: moving to another room, opening the door, or clearing
 * the stage. IsCanFind is more than a query, because for some stages it unlocks the door, hides
 * scene objects or returns false to take a tap for itself. Door state is kept in two places:
 * m_isOpen marks the door as unlocked, and the active state of the first child marks it as visibly
 * open. On a locked Next or Clear door, the first accepted tap sets m_isOpen, the next runs
 * DoorOpen to show the child, and the one after moves rooms or clears the stage. Set_Open,
 * Set_Close and the lever methods let other objects drive the same two pieces of state directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using COMMON;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Several stage branches index affectedObjs[0] and sometimes affectedObjs[1]; both come from Obj
/// and must be filled in the scene for every stage that reads them, or the index throws when the
/// door is tapped.
/// </summary>
public class Obj_Door : Obj
{
	/// <summary>
	/// Find switches on this value: Prev moves rooms at once, Next opens the door before moving,
	/// and Clear and SecretClear share the stage-clear path.
	/// </summary>
	private enum Direction
	{
		Prev = 0,
		Next = 1,
		Clear = 2,
		SecretClear = 3
	}
	[SerializeField]
	private Direction direction;

	private bool m_isDead;

	/// <summary>
	/// Unlocked flag, separate from whether child 0 is shown; it can be true while the door is
	/// still visibly closed.
	/// </summary>
	private bool m_isOpen;

	/// <summary>
	/// While true, IsCanFind returns false before any stage check, so a tap only plays the stage's
	/// locked sound.
	/// </summary>
	[SerializeField]
	private bool m_isPuzzleLock;

	/// <summary>
	/// Room index passed to ChangeRoom.Set_MoveNextRoom by both the Prev and Next paths.
	/// </summary>
	public int m_MoveRoomNum = 1;

	/// <summary>
	/// Reused for each save key and emptied before every build, so no text from an earlier build is
	/// carried over.
	/// </summary>
	private StringBuilder m_Sb = new StringBuilder();

    public void Set_IsPuzzle_UnLock() { this.m_isPuzzleLock = false;}
    /// <summary>
    /// Returns m_isPuzzleLock unchanged, so true means the puzzle lock is still on.
    /// </summary>
    public bool Get_IsPuzzle_UnLock() { return this.m_isPuzzleLock; }

    /// <summary>
    /// Clears the puzzle lock and shows child 0, so IsDoorOpen becomes true but m_isOpen is left
    /// alone; on a Next door the next tap only sets m_isOpen, and the tap after that moves rooms.
    /// </summary>
    public void Set_Lever_Open()
    {
        m_isPuzzleLock = false;
        if (IsCanEnableSprite() == true) { EnableSprite(false); }
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void Set_Lever_Close()
    {
        m_isPuzzleLock = true;
        // Set_Lever_Close undoes Set_Lever_Open step for step: it restores the lock, the sprite
        // and the hidden child.
        if (IsCanEnableSprite() == true) { EnableSprite(true); }
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Gate for Find: false sends the tap to the locked-sound branch. For most key stages a door
    /// named "Door_Clear" passes only if it is already unlocked or the player is using the named
    /// item. The item is not removed here; Find removes it when it sets m_isOpen. Some stages set
    /// m_isOpen here instead, so the first tap goes straight to DoorOpen. Any stage or door name
    /// without a matching branch returns true.
    /// </summary>
    protected override bool IsCanFind()
	{
		// The puzzle lock is checked before the stage switch, so it also blocks doors that a stage
		// would otherwise unlock on its own.
		if (m_isPuzzleLock == true) return false;
		switch (InGameManager.CurStage)
		{
			// Because the clear door is unlocked here, Find's first accepted tap skips the
			// set-flag step and goes straight to DoorOpen.
			case 1: 
			{
				if (name.Equals("Door_Clear"))
				{
					this.m_isOpen = true;
				}
            }
			break; 
			case 2: 
				// Same pre-unlock as stage 1, but it also hides affectedObjs[0], and does so again
				// on every later tap of this door.
				if (name.Equals("Door_Clear"))
				{
					this.m_isOpen = true;
					affectedObjs[0].SetActive(false);
				}
				break; 
			case 3: 
				// Example: in stage 3, with item_key7 in use and the door still locked, this
				// returns true; Find then sets m_isOpen, swaps the affected objects and removes
				// the item, and later taps pass through IsOpen alone.
				if (name.Equals("Door_Clear"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("item_key7");
				}
				break; 
			case 4: 
				if (name.Equals("Door_Clear"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("item_key3");
				}
				break; 
			case 5: 
				if (name.Equals("Door_Clear"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("item_key2");
				}
				break; 
			case 6: 
				if (name.Equals("Door_Clear"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("item_key9");
				}
				break; 
			case 7: 
				// Unlike the other key stages, this one guards "Door_Room2", not "Door_Clear",
				// with its storage key.
				if (name.Equals("Door_Room2"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("s7_storge_key");
				}
				break; 
			case 8: 
				break; 
			case 9: 
				if (name.Equals("Door_Clear"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("item_key4");
				}
				break; 
			case 10: 
				break; 
			case 11: 
				if (name.Equals("Door_Clear"))
				{
					return this.IsOpen() || Inventory.Shared.IsUsingItem("c1_s11_item_key");
				}
				break; 
			case 12: 
				break; 
			case 13: 
				if (name.Equals("Door_Clear"))
				{
					this.m_isOpen = true;
				}
				break; 
			case 14: 
				break; 
			case 15: 
				if (name.Equals("Door_Clear"))
				{
					this.m_isOpen = true;
				}
				break; 
			case 16: 
				// This stage handles its key inside the gate. While the clear door is locked,
				// every tap returns false; with the key in use, the tap also plays the sounds,
				// removes the item, starts the animator and sets m_isOpen. Later taps skip this
				// block and return true, so Find goes on to DoorOpen.
				if (name.Equals("Door_Clear") && !this.m_isOpen)
				{
					if (Inventory.Shared.IsUsingItem("c2_s7_item_key"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
						Inventory.Shared.RemoveUsingItem();


						this.m_isOpen = true;
						affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
					// Returning false even on the unlocking tap keeps that tap away from the open
					// path. Find's locked branch has no case for stage 16, so the tap is silent
					// there.
					return false;
				}
				break;

            case 30:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c3_s7_item_key");
                }
                break;

            // Stages 48 and 60 pre-unlock the clear door the same way stage 1 does.
            case 48:
                if (name.Equals("Door_Clear"))
                {
                    m_isOpen = true;
                }
                break;

            // Runs on every tap of the clear door, not only the first: the sound plays and both
            // affected objects are hidden again each time.
            case 50:
                if (name.Equals("Door_Clear"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                    m_isOpen = true;
                    affectedObjs[0].SetActive(false);
                    affectedObjs[1].SetActive(false);
                }
                break;
            case 51:
                if (name.Equals("Door_Clear"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                    m_isOpen = true;
                    affectedObjs[0].SetActive(false);
                }
                break;
            // Two-tap sequence. The first tap hides affectedObjs[0] and returns false, which is
            // silent because Find's locked branch has no case 52. The second tap hides
            // affectedObjs[1] and shows child 0, so IsDoorOpen is true. After that neither object
            // is active and this block does nothing.
            case 52:
                if (name.Equals("Door_Clear"))
                {
                    if (affectedObjs[0].activeSelf == true)
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                        affectedObjs[0].SetActive(false);
                        return false;
                    }
                    else if (affectedObjs[1].activeSelf == true)
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                        affectedObjs[1].SetActive(false);
                        // Showing child 0 here, without setting m_isOpen, makes IsDoorOpen true
                        // ahead of time; the Next and Clear paths still check m_isOpen first.
                        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    }
                        
                }

                break;
            // Plays the sound, hides affectedObjs[0] and shows child 0 on every tap of the clear
            // door.
            case 53:
                if (name.Equals("Door_Clear"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e14);
                    affectedObjs[0].SetActive(false);
                    this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    
                }
                break;
            case 54:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c6_s1_item_key");
                }
                break;

            case 55:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c6_s2_item_doorkey");
                }
                break;
            case 56:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c6_s2_item_boxkey");
                }
                break;
            // Stages 56 and 57 accept the same item name.
            case 57:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c6_s2_item_boxkey");
                }
                break;
            case 58:
                break;
            case 59:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c6_s6_item_emerald");
                }
                break;
            case 60:
                if (name.Equals("Door_Clear"))
                {
                    m_isOpen = true;
                }
                break;
            case 61:
                if (name.Equals("Door_Clear"))
                {
                    return this.IsOpen() || Inventory.Shared.IsUsingItem("c6_s8_item_key");
                }
                break;

		}
		// Reached by every stage and door name that no branch above returned for, including doors
		// that a branch only pre-unlocked.
		return true;
	}




    /// <summary>
    /// Entry point for a tap. IsCanFind must run first because it can change m_isOpen and the
    /// scene, and the branches below then read m_isOpen.
    /// </summary>
    public override void Find()
	{
		if (this.IsCanFind() == true)
		{
			switch (this.direction)
			{
				case Direction.Prev:
				{
					// The tap is ignored while the popup animation flag is set; for stage 10,
					// LockAniEnd clears this flag on "Door_Room1".
					if (COMMON.Common.Shared.m_isPopupAni == true) break;
					ChangeRoom.Shared.Set_MoveNextRoom(m_MoveRoomNum, false);
				}
				break;
				case Direction.Next:
				{
					// Three states in order: locked, where the tap only unlocks; unlocked but
					// closed, where DoorOpen shows the child; and visibly open, where the tap
					// moves rooms.
					if (this.IsOpen() == true)
					{
						if (this.IsDoorOpen() == false)
						{
							this.DoorOpen();
						}
						else
						{
							ChangeRoom.Shared.Set_MoveNextRoom(m_MoveRoomNum, false);
						}
					}
					else
					{
						// No sound or animation here; the door opens on the next tap.
						this.m_isOpen = true;
					}
				}
				break;
				case Direction.Clear:
				case Direction.SecretClear: 
				{
					if (this.IsOpen() == true)
					{
						// DoorOpen activates child 0, so the next accepted tap takes the else
						// branch and clears the stage.
						if (this.IsDoorOpen() == false)
						{
							this.DoorOpen();
						}
						else
						{
                            switch (InGameManager.CurStage)
                            {
                                // Stage 34 has a sound only at this moment, on the tap that clears
                                // through an open door.
                                case 34:
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_s2_01);
                                        break;
                                    }
                            }

                            // These seven selected stages take the achievement call in place of
                            // the next-stage unlock below. The check reads m_SelectStage rather
                            // than InGameManager.CurStage.
                            if(COMMON.Common.Shared.m_SelectStage == 14
                                || COMMON.Common.Shared.m_SelectStage == 28
                                || COMMON.Common.Shared.m_SelectStage == 36
                                || COMMON.Common.Shared.m_SelectStage == 47
                                || COMMON.Common.Shared.m_SelectStage == 53
                                ||COMMON.Common.Shared.m_SelectStage == 63
                                ||COMMON.Common.Shared.m_SelectStage == 66)
                            {
                                GameCenterManager.GetInstance().Clear_Achivement_Stage();
                            }
                            else
                            {
                                // Builds the unlock key for the following stage; for example,
                                // m_SelectStage 5 gives "Stage_6_Open". It is saved as
                                // bool.TrueString only when Load_Data returns null, so an existing
                                // entry is never overwritten.
                                int nextStage = COMMON.Common.Shared.m_SelectStage;
                                ++nextStage;
                                m_Sb.Remove(0, m_Sb.Length);
                                m_Sb.Append("Stage_");
                                m_Sb.Append(nextStage.ToString());
                                m_Sb.Append("_Open");
                                if (DataManager.Shard.Load_Data(m_Sb.ToString()) == null)
                                {
                                    DataManager.Shard.Save_Data(m_Sb.ToString(), bool.TrueString);
                                }
                            }
                            // Runs after either branch above, so every clear through an open door
                            // ends with this call.
                            InGameManager.GetInstance().Set_Spine_StageClear(false);
                        }
					}
					else
					{
						// First accepted tap on a locked clear door. The flag is set first, then
						// the stage reacts; for key stages that reaction includes removing the
						// item that IsCanFind accepted.
						this.m_isOpen = true;

						switch (InGameManager.CurStage)
						{
                            // Hides affectedObjs[0] and shows affectedObjs[1].
                            // Set_Touch_UseItemSprite is given the item name before
                            // RemoveUsingItem runs.
                            case 3:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);

                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
								}
								break;

							case 4:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);

                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
								}
								break;

							case 5:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);

                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();

                                    }
								}
								break;

							case 6:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);

                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
								}
								break;

							// Stages 7, 8 and 10 swap the two affected objects but remove no item.
							case 7:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);
									}
								}
								break;

							case 8:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);
									}
								}
								break;

							case 9:
								{
									// Same steps as stage 3, except the item is handed off and
									// removed before the objects are swapped.
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
										affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);
									}
								}
								break;

							case 10:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        affectedObjs[0].SetActive(false);
										affectedObjs[1].SetActive(true);
									}
								}
								break;

							// Removes the item but swaps no objects.
							case 11:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
								}
								break;

							case 30:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
								}
								break;

							// Here affectedObjs[0] is shown, not hidden, and no item is removed.
							case 32:
								{
									if (name.Equals("Door_Clear"))
									{
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
                                        affectedObjs[0].SetActive(true);
                                    }
								}
								break;
                            case 33:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

                                    }

                                }break;
                            case 35:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                                    }
                                }break;
                            case 36:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                                    }
                                }
                                break;
                            case 37:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                                    }
                                }
                                break;
                            case 38:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                                    }
                                }
                                break;
                            case 42:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                                    }
                                }
                                break;
                            case 54:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
                                }
                                break;

                            case 55:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
                                }
                                break;
                            case 56:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
                                }
                                break;
                            case 57:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
                                }
                                break;
                            // affectedObjs[1] is shown on this tap, and DoorOpen for stage 59
                            // hides it again on the following tap.
                            case 59:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                        affectedObjs[1].SetActive(true);
                                    }
                                }
                                break;
                            case 61:
                                {
                                    if (name.Equals("Door_Clear"))
                                    {
                                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                        Inventory.Shared.RemoveUsingItem();
                                    }
                                }
                                break;
                            default:
                                break;
						}
					}
				}
				break;

			}
		}

		else
		{
			// The door was refused: only a stage-specific sound plays and no state changes. Stages
			// with no case here are silent, which stages 16 and 52 rely on when their gate returns
			// false.
			switch (InGameManager.CurStage)
			{
				case 2:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 3:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 4:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 5:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 6:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 7:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 8:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 9:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 10:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 11:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 12:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
					break;

				case 30:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
					break;

				case 31:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e14);
					break;

				case 32:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);
					break;

				case 33:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
					break;

				case 35:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
					break;

				case 36:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
					break;

				case 37:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
					break;

				case 38:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
					break;

				case 41:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
					break;

				case 43:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
					break;

				case 44:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
					break;

				case 46:
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
					break;

                case 54:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                        break;
                    }
                case 55:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        break;
                    }
                case 56:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                        break;
                    }
                case 57:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                        break;
                    }
                case 59:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        break;
                    }
                case 61:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                        break;
                    }
                case 64:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        break;
                    }
                case 65:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        break;
                    }
                case 66:
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                        break;
                    }

            }
		}
	}

	/// <summary>
	/// Reports the unlock flag only, not whether the door is visibly open; IsDoorOpen reports that.
	/// </summary>
	private bool IsOpen()
	{
		return this.m_isOpen;
	}

    /// <summary>
    /// Sets both pieces of door state at once, so the next accepted tap on a Next or Clear door
    /// moves rooms or clears the stage straight away.
    /// </summary>
    public void Set_Open() { this.m_isOpen = true; this.gameObject.transform.GetChild(0).gameObject.SetActive(true); }
    /// <summary>
    /// Resets both pieces of state, so the next accepted tap goes back to the unlock-only step.
    /// </summary>
    public void Set_Close() { this.m_isOpen = false; this.gameObject.transform.GetChild(0).gameObject.SetActive(false); }

    /// <summary>
    /// The visible open state is the first child's activeSelf, so the door object needs at least
    /// one child; GetChild(0) throws without it.
    /// </summary>
    private bool IsDoorOpen()
	{
		return this.gameObject.transform.GetChild(0).gameObject.activeSelf;
	}

	/// <summary>
	/// Runs two stage switches in turn, then toggles the sprite and shows child 0. The first switch
	/// covers stages 54 to 66 and acts only on "Door_Clear"; the second covers stages 1 to 46 for
	/// any door name. No stage number appears in both, so at most one of them acts for a given
	/// stage.
	/// </summary>
	private void DoorOpen()
	{
		switch (InGameManager.CurStage)
		{
			
			case 54:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        // Enabling the Animator on affectedObjs[0] starts its animation from this
                        // tap onward; the same step repeats for the stages that follow.
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			case 55:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			case 56:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			case 57:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			case 58:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			case 59:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
						// Hides affectedObjs[1] again; Find showed it when this stage's door was
						// unlocked.
						affectedObjs[1].SetActive(false);
					}
				}
				break;

			case 61:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			// Stages 62 and 63 start the animation with no sound.
			case 62:
			case 63:
				{
					if (name.Equals("Door_Clear"))
					{
						affectedObjs[0].GetComponent<Animator>().enabled = true;
					}
				}
				break;

			case 64:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                    }
				}
				break;

			case 65:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);       
                    }
				}
				break;

			case 66:
				{
					if (name.Equals("Door_Clear"))
					{
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                    }
				}
				break;
		}

		// Unlike the first switch, this one does not check the door name, so any door that opens
		// in these stages plays its sound.
		switch (InGameManager.CurStage)
		{
            case 1:
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                break;

            case 2:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 3:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 4:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 5:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 6:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 7:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 8:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 9:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 10:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 11:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 12:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;

			case 13:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
				break;

			case 14:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
				break;

			case 30:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
				break;

			case 31:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
				break;

			case 39:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
				break;

			case 40:
				// Stage 40 also hides both affected objects when the door opens.
				this.affectedObjs[0].SetActive(false);
				this.affectedObjs[1].SetActive(false);
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
				break;

			case 41:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
				break;

			case 43:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
				break;

			case 44:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
				break;

			case 46:
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				break;
		}

		// Flips the renderer's current state rather than setting a fixed value, so the result
		// depends on whether the sprite was showing before this call.
		if (this.IsCanEnableSprite() == true)
		{
			this.EnableSprite(!this.m_spriteRenderer.enabled);
		}
		// After this, IsDoorOpen is true and the next accepted tap moves rooms or clears the
		// stage.
		this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
	}

	/// <summary>
	/// Acts only in stage 10 on "Door_Room1": it switches the skeleton on affectedObjs[0] to the
	/// named animation and clears m_isPopupAni, which lets Prev doors respond to taps again.
	/// </summary>
	private void LockAniEnd()
	{
		switch (InGameManager.CurStage)
		{
			case 10:
				{
					if (name.Equals("Door_Room1"))
					{
						this.affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName = "ani_1_3";
						COMMON.Common.Shared.m_isPopupAni = false;
					}

				}
				break;
		}

		
	}
}
