/*
 * Gates and runs the tap response for scene objects whose effect depends on the current stage
 * number and on the GameObject's exact name. IsCanFind decides whether a tap goes through. It
 * refuses while a shared popup flag is set. For listed stage and name pairs it requires a specific
 * item to be the one in use in the Inventory, and it allows the tap otherwise. Find calls that
 * gate, toggles the sprite, plays stage-specific sounds, shows, consumes or hands out items and
 * switches entries of the inherited affectedObjs list. It ends by setting the first child's state,
 * running the base Find and calling EnableCollider(false); some gate branches act on their own and
 * return false so none of that runs.
 */
using UnityEngine;
using COMMON;

public class Obj_ActiveChild : Obj_ExistHidedItem
{
    /// <summary>
    /// Inspector value copied onto the first child's active state at the end of every Find that
    /// passes the gate. It is ignored when the object has no children.
    /// </summary>
    [Header("Active Child")]
    [SerializeField] private bool b_activeChild;

    int m_tissueCount = 0;
    bool m_isOpen = false;
    /// <summary>
    /// Lock state for the stage 50 and stage 62 Door objects, one per instance, starting locked.
    /// The first tap with the matching key item clears it inside IsCanFind. Nothing in this class
    /// sets it back to true, so later taps on that door go down the normal Find path.
    /// </summary>
    bool m_isLock = true;

    /// <summary>
    /// Decides whether the current tap may go on into Find. It matches by stage number first and
    /// then by exact, case-sensitive GameObject name, so the same name (Candle, Bear, Door) can
    /// carry different rules in different stages. A listed name returns whether the required item
    /// is the one in use. Unlisted names and stages reach the final return true. Several branches
    /// also play sounds, remove items or change state, so calling this method has side effects
    /// beyond the answer it gives.
    /// </summary>
    protected override bool IsCanFind()
    {
        // Every tap is refused while this shared flag is set, before any stage rule is looked at,
        // so none of the side effects below can run during that time.
        if (Common.Shared.m_isPopupAni)
            return false;

        // The stage number picks the rule set. Stages with no case here, such as 13 or 52, impose
        // no item requirement on any object.
        switch (InGameManager.CurStage)
        {
            case 1:
                // Names are compared with string.Equals, so an object whose name differs even in
                // case matches no rule and is then allowed without an item.
                if (name.Equals("tuto_s1_box_1"))
                {
                    return Inventory.Shared.IsUsingItem("item_s1_hammer");
                }
                break;
            case 3:
                if (name.Equals("case_1"))
                {
                    return Inventory.Shared.IsUsingItem("item_hammer");
                }
                break;
            case 4:
                if (name.Equals("tuto_s4_led_close"))
                {
                    return Inventory.Shared.IsUsingItem("item_s4_remote");
                }
                break;
            case 5:
                if (name.Equals("hole_1"))
                {
                    return Inventory.Shared.IsUsingItem("item_remote_2");
                }
                break;
            case 11:
                if (name.Equals("mirror"))
                {
                    return Inventory.Shared.IsUsingItem("item_hammer");
                }
                else if (name.Equals("c1_s11_door2_1"))
                {
                    // c1_s11_door2_1 uses affectedObjs[0] as its state. While that object is
                    // active, the tap only plays a sound and is refused. While it is inactive, a
                    // different sound plays and the branch breaks out, so the method returns true
                    // and Find proceeds with no item needed.
                    if (affectedObjs[0].activeSelf) //열렸는지 확인
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                        return false;
                    }
                    else
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                    }
                }
                break;
            case 12:
                if (name.Equals("Lever"))
                {
                    return Inventory.Shared.IsUsingItem("c1_s12_item_handle");
                }
                break;
            case 14:
                if (name.Equals("LampArea"))
                {
                    return Inventory.Shared.IsUsingItem("c1_s14_item_lamp2");
                }
                else if (name.Equals("lamp_2"))
                {
                    return Inventory.Shared.IsUsingItem("c1_s14_item_lighter");
                }
                else if (name.Equals("Switch_Area"))
                {
                    return Inventory.Shared.IsUsingItem("c1_s14_item_pickax2");
                }
                break;
            case 29:
                if (name.Equals("cardoor"))
                {
                    return Inventory.Shared.IsUsingItem("c3_s1_item_puller");
                }
                break;
            case 31:
                if (name.Equals("modelbox"))
                {
                    return Inventory.Shared.IsUsingItem("item_skmodel");
                }
                break;
            case 32:
                if (name.Equals("coin1"))
                {
                    return Inventory.Shared.IsUsingItem("item_stick3");
                }
                else if (name.Equals("vmachine"))
                {
                    return Inventory.Shared.IsUsingItem("item_coin");
                }
                break;
            case 33:
                if (name.Equals("Bear"))
                {
                    return Inventory.Shared.IsUsingItem("item_mes");
                }
                else if (name.Equals("x-ray-film2"))
                {
                    return Inventory.Shared.IsUsingItem("c3_s3_item_x-ray-film");
                }
                else if (name.Equals("password"))
                {
                    return Inventory.Shared.IsUsingItem("item_card-key");
                }
                break;
            case 34:
                if (name.Equals("Blind"))
                {
                    return Inventory.Shared.IsUsingItem("item_rope");
                }
                else if (name.Equals("window1"))
                {
                    return Inventory.Shared.IsUsingItem("C3_S4_item_key");
                }
                else if (name.Equals("RopeArea"))
                {
                    return Inventory.Shared.IsUsingItem("item_rope2");
                }
                else if (name.Equals("window2"))
                {
                    // window2 is refused with a sound while its affectedObjs[0] is inactive. Once
                    // that object is active, the branch falls through to true, with no item
                    // required.
                    if (!affectedObjs[0].activeSelf)
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                        return false;
                    }
                }
                break;
            case 41:
                if (name.Equals("c4_s5_pipe"))
                {
                    return Inventory.Shared.IsUsingItem("c4_s5_Item_spanner");
                }
                else if (name.Equals("Candle"))
                {
                    return Inventory.Shared.IsUsingItem("c4_s5_Item_match");
                }
                else if (name.Equals("Candle_On"))
                {
                    return Inventory.Shared.IsUsingItem("c4_s5_Item_pipe");
                }
                else if (name.Equals("pipe2"))
                {
                    return Inventory.Shared.IsUsingItem("c4_s5_Item_emrld");
                }
                break;
            case 42:
                if (name.Equals("Candle"))
                {
                    return Inventory.Shared.IsUsingItem("c4_s6_item_lighter");
                }
                break;
            case 44:
                if (name.Equals("Safe"))
                {
                    return Inventory.Shared.IsUsingItem("c4_s8_Item_key");
                }
                break;
            case 48:
                if (name.Equals("box_1"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s1_item_imace");
                }
                else if (name.Equals("board_1"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s1_item_sword");
                }
                else if (name.Equals("Wine"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s1_item_faucet");
                }
                else if (name.Equals("Piano"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s1_item_key_clover");
                }
                else if (name.Equals("Wood"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s1_item_ax");
                }
                else if (name.Equals("carpet_1"))
                {
                    // Both board_1 and carpet_1 require c5_s1_item_sword. Their Find branches show
                    // the sword but never remove it, so one sword serves both objects.
                    return Inventory.Shared.IsUsingItem("c5_s1_item_sword");
                }
                else if (name.Equals("jewelbox_2"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s1_item_doll");
                }
                break;
            case 49:
                if (name.Equals("pot_1"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s2_item_mace");
                }
                break;
            case 50:
                if (name.Equals("Door"))
                {
                    // Two-tap door: while m_isLock is set, every tap returns false. If
                    // c5_s4_item_key is in use, it is shown, removed and the lock cleared;
                    // otherwise nothing happens. Example: a tap with the key plays the sound,
                    // consumes the key, sets m_isLock to false, and Find stops. The next tap skips
                    // the lock, reaches break, returns true, and Find plays its stage 50 Door
                    // sound.
                    if (m_isLock)
                    {
                        if (Inventory.Shared.IsUsingItem("c5_s4_item_key"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);

                            // The used item's name is handed on before RemoveUsingItem runs. The
                            // same order recurs in every branch of this class that consumes an
                            // item.
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                            Inventory.Shared.RemoveUsingItem();
                            m_isLock = false;
                            // Returning false even on success means the unlocking tap never
                            // reaches the sprite toggle, base.Find or EnableCollider(false) in
                            // Find.
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else if (name.Equals("chandelier_1"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s3_item_danger");
                }
                break;
            case 51:
                if (name.Equals("Bear"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s4_item_stuff");
                }
                break;
            case 53:
                if (name.Equals("Oven"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s6_item_straw");
                }
                else if (name.Equals("straw"))
                {
                    return Inventory.Shared.IsUsingItem("c5_s6_item_stone_3");
                }
                break;
            case 55:
                if (name.Equals("pipeArea"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s2_item_pipe");
                }
                else if (name.Equals("box"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s2_item_boxkey");
                }
                else if (name.Equals("Hole"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s2_item_unclog");
                }
                break;
            case 58:
                if (name.Equals("Root"))
                {
                    // Root needs the tonic. Each Root_n_Area needs its own numbered root item, and
                    // Find consumes whichever one was used.
                    return Inventory.Shared.IsUsingItem("c6_s5_item_tonic_2");
                }
                else if (name.Equals("Root_1_Area"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s5_item_root_1");
                }
                else if (name.Equals("Root_2_Area"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s5_item_root_2");
                }
                else if (name.Equals("Root_3_Area"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s5_item_root_3");
                }
                break;
            case 61:
                if (name.Equals("Burlap"))
                {
                    return Inventory.Shared.IsUsingItem("c6_s8_item_sward2");
                }
                break;
            case 62:
                if (name.Equals("Door"))
                {
                    if (m_isLock)
                    {
                        // Same two-tap lock as the stage 50 door, keyed to c6_s9_item_cocoon2 and
                        // with a different sound. The unlocking tap returns false, and the next
                        // tap lets Find enable the Animator on affectedObjs[0].
                        if (Inventory.Shared.IsUsingItem("c6_s9_item_cocoon2"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                            Inventory.Shared.RemoveUsingItem();
                            m_isLock = false;
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else if (name.Equals("Bulb_Obj"))
                {
                    // Bulb_Obj fills three slots in order, affectedObjs[0], then [1], then [2],
                    // one slot per tap with c6_s9_item_bulb1 in use. A tap without the bulb is
                    // refused. Example: three taps with a bulb light [0], then [1], then [2]. The
                    // first two placements return false, so Find stops there, and the bulb is
                    // consumed each time.
                    if (!affectedObjs[0].activeSelf)
                    {
                        if (Inventory.Shared.IsUsingItem("c6_s9_item_bulb1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                            Inventory.Shared.RemoveUsingItem();
                            affectedObjs[0].SetActive(true);
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!affectedObjs[1].activeSelf)
                        {
                            if (Inventory.Shared.IsUsingItem("c6_s9_item_bulb1"))
                            {
                                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                Inventory.Shared.RemoveUsingItem();
                                affectedObjs[1].SetActive(true);
                                return false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!affectedObjs[2].activeSelf)
                            {
                                if (Inventory.Shared.IsUsingItem("c6_s9_item_bulb1"))
                                {
                                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                                    Inventory.Shared.RemoveUsingItem();
                                    affectedObjs[2].SetActive(true);
                                    // Only the third bulb also enables the Collider2D on
                                    // affectedObjs[3] and activates entries 4 to 6, so this
                                    // object's list needs at least seven entries.
                                    affectedObjs[3].GetComponent<Collider2D>().enabled = true;
                                    affectedObjs[4].SetActive(true);
                                    affectedObjs[5].SetActive(true);
                                    affectedObjs[6].SetActive(true);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                // Also reached by the third bulb placement, which has no return, and by any tap
                // once affectedObjs[2] is already active. Those taps return true and continue into
                // Find in the same tap, as does an unlocked Door.
                break;
            case 65:
                if (name.Equals("FireObj"))
                {
                    return Inventory.Shared.IsUsingItem("c7_s2_item_fire_2");
                }
                else if (name.Equals("FireCase"))
                {
                    return Inventory.Shared.IsUsingItem("c7_s2_item_hammer");
                }
                break;
        }

        // Default: any stage or name without a rule, and any rule branch that breaks instead of
        // returning, allows the tap.
        return true;
    }

    /// <summary>
    /// Tap handler. It does nothing unless the inherited IsExist check and IsCanFind both pass.
    /// Because || short-circuits, IsCanFind and its side effects only run when IsExist returns
    /// true. Past the gate, the steps run in a fixed order: sprite toggle, stage and name reaction,
    /// first-child state, base.Find, then EnableCollider(false).
    /// </summary>
    public override void Find()
    {
        if (!IsExist() || !IsCanFind())
            return;

        // The toggle passes the inverse of the current enabled state. It reads the UI sprite when
        // m_spriteRenderer is null and the SpriteRenderer otherwise. Example: an enabled
        // SpriteRenderer gets EnableSprite(false), and a hidden one gets EnableSprite(true).
        if (IsCanEnableSprite())
        {
            if (m_spriteRenderer == null)
                EnableSprite(!m_UIsprite.enabled);
            else
                EnableSprite(!m_spriteRenderer.enabled);
        }

        // A second switch on the same stage and name keys as IsCanFind. It does not recheck items
        // and relies on the gate having required the right one. Branches that call
        // Set_Touch_UseItemSprite without RemoveUsingItem leave that item in the inventory. Names
        // that appear only here, such as the drawers, run on any tap that passes the gate.
        switch (InGameManager.CurStage)
        {
            case 3:
                if (name.Equals("case_1"))
                {
                    // case_1 shows the hammer that IsCanFind required but keeps it in the
                    // inventory.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                break;
            case 4:
                if (name.Equals("tuto_s4_led_close"))
                {
                    // Enables the Collider2D on affectedObjs[0]. That object must carry one, or
                    // the property access throws.
                    affectedObjs[0].GetComponent<Collider2D>().enabled = true;
                }
                break;
            case 5:
                if (name.Equals("hole_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                break;
           
            case 11:
                if (name.Equals("mirror"))
                {
                    // The hammer was checked in IsCanFind, but this branch neither shows nor
                    // removes it.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
                }
               
                break;
            case 12:
                if (name.Equals("Lever"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                }
                break;
            case 13:
                if (name.Equals("detergent"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
                }
                break;
            case 14:
                if (name.Equals("c1_s14_helmet_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                else if (name.Equals("LampArea"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_s2_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());

                    // LampArea consumes the lamp item that IsCanFind required. lamp_2 below shows
                    // the lighter but keeps it.
                    Inventory.Shared.RemoveUsingItem();
                }
                else if(name.Equals("lamp_2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());

                    // lamp_2 swaps two affected objects, hiding entry 0 and showing entry 1, so
                    // its list needs at least two entries.
                    affectedObjs[0].SetActive(false);
                    affectedObjs[1].SetActive(true);
                }
                else if (name.Equals("Hint_Area"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                }
                else if (name.Equals("Switch_Area"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                break;
            case 29:
                if (name.Equals("cardoor"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("BackDoor"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                break;
            case 31:
                if (name.Equals("modelbox"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("Drawer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                }
                break;
            case 32:
                if (name.Equals("coin1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("vmachine"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("mwave2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                else if (name.Equals("sboard"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                }
                break;
            case 33:
                if (name.Equals("fabric"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                else if (name.Equals("Bear"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("x-ray-film2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("password"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                    // password shows the card key, keeps it in the inventory and reveals
                    // affectedObjs[0].
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    affectedObjs[0].SetActive(true);
                }
                break;
            case 34:
                if (name.Equals("Blind"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("Blind3"))
                {
                    // Blind3 has no item rule in IsCanFind. Its list needs four entries: the
                    // colliders on entries 0 and 3 are enabled, and entries 1 and 2 are hidden.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

                    affectedObjs[0].GetComponent<Collider2D>().enabled = true;
                    affectedObjs[1].SetActive(false);
                    affectedObjs[2].SetActive(false);
                    affectedObjs[3].GetComponent<Collider2D>().enabled = true;
                }
                else if (name.Equals("window1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("window2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                }
                else if (name.Equals("RopeArea"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e14);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();

                    // RopeArea activates affectedObjs[0] before calling that object's Find through
                    // SendMessage, so the other object runs its own find inside this same tap. The
                    // activation has to come first, because Unity does not deliver SendMessage to
                    // an inactive GameObject.
                    affectedObjs[0].SetActive(true);
                    affectedObjs[0].SendMessage("Find");
                }
                else if (name.Equals("drawer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);                    
                }
                break;
            case 36:
                if (name.Equals("covers_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                break;
            case 39:
                if (name.Equals("man_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                break;
            case 41:
                if (name.Equals("Candle"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("Candle_On"))
                {
                    // In stage 41, Candle needs the match and Candle_On needs c4_s5_Item_pipe, and
                    // each branch here consumes the item it was given.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("pipe2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                break;
            case 42:
                if (name.Equals("Candle"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

                    affectedObjs[0].SetActive(false);

                    // Lighting the stage 42 candle enables the Collider2D on entries 1 through 12
                    // inclusive. affectedObjs must therefore hold at least 13 entries, and each of
                    // those twelve must carry a Collider2D.
                    for (int i = 1; i <= 12; i++)
                    {
                        affectedObjs[i].GetComponent<Collider2D>().enabled = true;
                    }
                }
                break;
            case 44:
                if (name.Equals("Safe"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("safe_2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

                    // safe_2 has no item rule. It hides entries 0 and 1 and shows entries 2 to 4,
                    // so five entries are needed.
                    affectedObjs[0].SetActive(false);
                    affectedObjs[1].SetActive(false);
                    affectedObjs[2].SetActive(true);
                    affectedObjs[3].SetActive(true);
                    affectedObjs[4].SetActive(true);
                }
                else if(name.Equals("drawer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
                break;
            case 47:
                if (name.Equals("winch_right_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                }
                break;
            case 48:
                if (name.Equals("box_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("wine_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_e03);
                    // wine_1 has no item rule and is a different object from Wine, which needs the
                    // faucet, because names are compared case-sensitively.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                }
                else if (name.Equals("drawer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_s4_01);
                }
                else if (name.Equals("board_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_s51_11);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("Wine"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("Piano"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_e03);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("piano_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
                else if (name.Equals("Wood"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_s51_12);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("carpet_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("jewelbox_2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_e03);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("Door"))
                {
                    // This stage 48 Door has no lock. m_isLock only affects the Door rules in
                    // stages 50 and 62.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                break;
            case 49:
                if (name.Equals("pot_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("turkey_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                break;
            case 50:
                if (name.Equals("chandelier_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    // The chandelier consumes c5_s3_item_danger, the item IsCanFind required for
                    // it in stage 50.
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("quiltObj"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                else if (name.Equals("drawer_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                }
                else if (name.Equals("Door"))
                {
                    // Reached only on taps after the unlock, since IsCanFind returns false for
                    // this Door while m_isLock is set.
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                }
                break;
            case 51:
                if (name.Equals("Bear"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("drawer_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                }
                else if (name.Equals("draw2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                }
                break;
            case 52:
                if (name.Equals("book"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                else if (name.Equals("helmet"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                }
                else if (name.Equals("chair"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                }
                break;
            case 53:
                if (name.Equals("Oven"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("straw"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("drawer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                }
                break;
            case 54:
                if (name.Equals("curtain"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                }
                break;
            case 55:
                if (name.Equals("pipeArea"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                    affectedObjs[0].SetActive(true);
                }
                else if (name.Equals("icebox"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                }
                else if (name.Equals("draw"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
                else if (name.Equals("Sink"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
                else if (name.Equals("box"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                }
                else if (name.Equals("Hole"))
                {                    
                    // Hole plays no sound. It consumes c6_s2_item_unclog and hands out
                    // c6_s2_item_unclog_2 through UI_GetItem, so one item is exchanged for the
                    // other in a single tap.
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();

                    UI_GetItem.GetInstance().Set_Get_Item("c6_s2_item_unclog_2");
                }
                break;
            case 56:
                if (name.Equals("Water"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
                }
                break;
            case 57:
                if (name.Equals("Memo"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                }
                break;
            case 58:
                if (name.Equals("Root"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();
                    affectedObjs[0].SetActive(false);
                }
                else if (name.Equals("Root_1_Area"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();

                    // Each of the three Root_n_Area objects runs this same check against its own
                    // affectedObjs. After its root item is consumed, entry 2 is activated only
                    // when entries 0 and 1 are both already active. Example: if entry 0 is active
                    // and entry 1 is not, nothing more is shown on this tap.
                    if (affectedObjs[0].activeSelf == true && affectedObjs[1].activeSelf == true)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if (name.Equals("Root_2_Area"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();

                    if (affectedObjs[0].activeSelf == true && affectedObjs[1].activeSelf == true)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if (name.Equals("Root_3_Area"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    Inventory.Shared.RemoveUsingItem();

                    if (affectedObjs[0].activeSelf == true && affectedObjs[1].activeSelf == true)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 60:
                if (name.Equals("Drawer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
                }
                break;
            case 61:
                if (name.Equals("Cage"))
                {
                    // Cage plays no sound and only enables the Collider2D on affectedObjs[0].
                    affectedObjs[0].GetComponent<Collider2D>().enabled = true;
                }
                else if (name.Equals("Burlap"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());

                    // Burlap shows the sword but keeps it in the inventory, then hides its own
                    // affectedObjs[0].
                    affectedObjs[0].SetActive(false);
                }
                break;
            case 62:
                if (name.Equals("Door"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                    // Enables the Animator on affectedObjs[0], which throws if that object has
                    // none.
                    affectedObjs[0].GetComponent<Animator>().enabled = true;
                }
                break;
            case 65:
                if (name.Equals("FireObj"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                    affectedObjs[0].SetActive(false);
                }
                else if (name.Equals("FireCase"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                }
                else if (name.Equals("Broken"))
                {
                    // Broken has no item rule in IsCanFind, so any tap that passes the gate grants
                    // c7_s2_item_fire_1 without using an item.
                    UI_GetItem.GetInstance().Set_Get_Item("c7_s2_item_fire_1");
                }
                break;
        }

        // Runs after the stage reactions. Only the child at index 0 is set active or inactive from
        // b_activeChild, and an object with no children skips this.
        if (transform.childCount > 0)
            transform.GetChild(0).gameObject.SetActive(b_activeChild);

        // base.Find runs after everything above, so the stage effects and the child state are
        // already applied when the base class does its part.
        base.Find();

        // Reached only by taps that passed the gate. Refused taps, such as a locked door, a
        // missing item or the first two bulbs, skip this call.
        EnableCollider(false);
	}

    /// <summary>
    /// Activates affectedObjs[0]; no other method in this class calls it.
    /// </summary>
    private void ShowObjectDelay()
    {
        affectedObjs[0].SetActive(true);
    }
}
