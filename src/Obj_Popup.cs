/*
 * Connects a tappable scene object to a popup puzzle and applies the popup's answer to the scene.
 * Find returns early while the global Common.Shared.m_isPopupAni flag is set, then asks IsCanFind
 * for a per-stage precondition, then shows m_UI_Popup_Base and registers Success and Fail as its
 * callbacks. Success picks a branch from InGameManager.CurStage, then this GameObject's exact
 * name, then the index the popup reports, and toggles, unlocks or messages entries of the
 * inherited affectedObjs list. Start and the stage 45 branch of Success share a looping sound
 * handle kept in SoundManager, and Set_Gimic runs a timed Spine animation step for stage 5.
 */
using COMMON;
using System;
using UnityEngine;

/// <summary>
/// Inherits from Obj; affectedObjs and m_UI_Popup_Base are not declared in this class and come from
/// the base type, so their contents are set up on each scene object rather than here.
/// </summary>
public class Obj_Popup : Obj
{
    bool m_isLock = true;


    /// <summary>
    /// Clears the inherited popup reference when Unity destroys this component, so this object no
    /// longer holds m_UI_Popup_Base; Find and Set_Gimic use that reference without checking it for
    /// null.
    /// </summary>
    private void OnDestroy()
    {
        m_UI_Popup_Base = null;
    }
    /// <summary>
    /// Unity calls this once, before the component's first Update. Only in stage 45, and only on
    /// the object named exactly "Popup_Password", does it start a looping stage sound effect; in
    /// every other stage the switch falls through with no effect.
    /// </summary>
    private void Start()
    {
        switch (InGameManager.CurStage)
        {
            case 45:
                // string.Equals is ordinal and case-sensitive, so the lowercase "Popup_password"
                // used in stages 29, 32 and 33 would not match here; the scene object's name has
                // to be spelled exactly.
                if (this.name.Equals("Popup_Password"))
                {
                    // The loop handle is not kept on this object but handed to SoundManager, and
                    // the stage 45 branch of Success reads it back with Get_LoopIndex to stop this
                    // same loop.
                    int _loopIndex = SoundManager.GetInstance().Play_Stage_SE_Loop(COMMON.eSE_InGame.eSE_S1_snd_e01);
                    SoundManager.GetInstance().Set_LoopIndex(_loopIndex);
                }
                break;
        }
    }
    /// <summary>
    /// Precondition hook that Find consults; a false result keeps the popup closed. Only the stage
    /// 30 object "Popup_CD_Off" can return false, and only while the player is using the item
    /// "c3_s7_item_cd_2", in which case the tap consumes the item instead of opening the popup.
    /// </summary>
    protected override bool IsCanFind() {
        switch (InGameManager.CurStage)
        {
            case 30:
                if (this.name.Equals("Popup_CD_Off"))
                {
                    // Holding any other item, or none, skips this block and reaches the final
                    // return true, so the popup opens as usual.
                    if (Inventory.Shared.IsUsingItem("c3_s7_item_cd_2"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                        // The item name is read from Inventory before RemoveUsingItem runs on the
                        // following line, so it is still the CD item at this point when the touch
                        // item sprite is updated.
                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                        Inventory.Shared.RemoveUsingItem();
                        // Disabling both the collider and the renderer leaves the GameObject
                        // active but invisible and out of 2D physics hit tests, and
                        // affectedObjs[0] is switched on in its place, so this object needs at
                        // least one entry in affectedObjs.
                        this.GetComponent<Collider2D>().enabled = false;
                        this.GetComponent<SpriteRenderer>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        // A false result makes Find skip Show_Popup and Set_Func, so using the CD
                        // item never opens the popup for this object.
                        return false;
                    }
                }
                break;
        }
        // Every other stage, object name or held item ends here, so the default is to let the
        // popup open.
        return true;
    }
    /// <summary>
    /// Starts damage display type 0 with DamageEnd as the completion callback, but only while
    /// DamageController.IsDamage is false, so a call made during an ongoing damage display does
    /// nothing.
    /// </summary>
    private void Select_Damage()
    {
        if (!DamageController.IsDamage)
        {
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }
    /// <summary>
    /// Completion callback for Show_DamageType_1; its body is empty, so nothing happens on this
    /// object when the damage display ends.
    /// </summary>
    private void DamageEnd()
    {
    }

    /// <summary>
    /// Entry point for interacting with the object. It does nothing while a popup animation is
    /// flagged, and otherwise opens the popup only when IsCanFind allows it.
    /// </summary>
    public override void Find()
    {
        // m_isPopupAni lives on Common.Shared, so while it is set every Obj_Popup ignores Find at
        // once; in this class the first step of Set_Gimic for stage 5 and the stage 38 password
        // branch of Success set it to true.
        if (Common.Shared.m_isPopupAni)
            return;

        // IsCanFind can already change the scene before it answers (the stage 30 CD case), so it
        // runs exactly once per Find and its side effects happen even when it returns false.
        if (IsCanFind())
        {
            // Callbacks are registered on each successful Find right after the popup is shown,
            // which points the result of this opening at this instance's Success and Fail.
            m_UI_Popup_Base.Show_Popup();
            m_UI_Popup_Base.Set_Func(Success, Fail);
        }
    }
    /// <summary>
    /// Receives the result index from the popup and applies it to the scene. Dispatch is by stage,
    /// then exact GameObject name, then index; any combination not listed, including unknown
    /// stages, does nothing. Positions in affectedObjs are fixed per branch, so the entries
    /// configured on each scene object must follow the order the branch indexes, and a list that is
    /// too short throws when that branch runs.
    /// </summary>
    void Success(int _index)
    {
        // CurStage is read when the popup reports back, not when Find ran, so the branch chosen
        // follows the stage value at that moment.
        switch (InGameManager.CurStage)
        {
            case 2:
                // The lowercase name "Popup_lock" is what stage 2 expects; stages 6 to 8 match
                // "Popup_Lock" instead, and the two spellings are not interchangeable.
                if (this.name.Equals("Popup_lock"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        // SendMessage calls Set_IsPuzzle_UnLock on every script attached to [2] by
                        // method name; with Unity's default options it logs an error when no
                        // script there has a method of that name.
                        affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                    }
                }
                break;
            case 6:
                if (this.name.Equals("Popup_Lock"))
                {
                    if (_index == 0)
                    {
                        // Unlike stage 2, this branch also turns off its own collider before
                        // swapping [0] for [1], and no unlock message is sent to any entry.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 7:
                if (this.name.Equals("Popup_Lock"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        // Both messages are delivered synchronously and in this order, so [2] has
                        // already handled Set_IsPuzzle_UnLock when its Find handler runs, all
                        // before this method returns.
                        affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[2].SendMessage("Find");
                    }
                }
                break;
            // Stage 8 repeats the stage 7 steps exactly, but as a separate case, so editing one
            // stage leaves the other unchanged.
            case 8:
                if (this.name.Equals("Popup_Lock"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[2].SendMessage("Find");
                    }
                }
                break;
            case 10:
                if (this.name.Equals("Popup_Puzzle"))
                {
                    if (_index == 0)
                    {
                        // Only shows [0]; nothing is hidden here, and this object's collider stays
                        // enabled, unlike the lock branches of stage 6.
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                break;
            case 11:
                if (this.name.Equals("Popup_Puzzle"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        // Only the Collider2D component of [1] is enabled; the active state of the
                        // [1] GameObject itself is left as it was.
                        affectedObjs[1].GetComponent<Collider2D>().enabled = true;
                    }
                }
                break;
            case 12:
                if (this.name.Equals("Popup_NumLock"))
                {
                    if (_index == 0)
                    {
                        // Find is sent twice to [0] after the unlock message. Each SendMessage
                        // runs the target's Find handler in full, so whatever that handler does
                        // happens two times in a row; the same doubled Find appears in many
                        // password and door branches below.
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            // Stage 13 has seven popup objects, told apart only by their names.
            case 13:
                if (this.name.Equals("Popup_bvent"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_cabinet_R"))
                {
                    // The "Popup_cabinet_R", "Popup_cabinet_Y", "Popup_safe" and "Popup_cabinet_G"
                    // branches all run identical steps on index 0: hide [0], show [1], then turn
                    // off this object's collider.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        // Turning off this Collider2D removes the object from 2D physics hit tests
                        // while it stays visible and active.
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                else if (this.name.Equals("Popup_cabinet_Y"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                else if (this.name.Equals("Popup_safe"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                else if (this.name.Equals("Popup_cabinet_G"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                else if (this.name.Equals("Popup_switch"))
                {
                    // This popup reports several independent results. Indexes 0 and 1 each hide
                    // one entry, 2 only shows [2], and 3 and 4 flip the pairs [2]/[3] and [4]/[5]
                    // in opposite directions. For example index 3 leaves [3] and [5] on with [2]
                    // and [4] off, and a later index 4 restores [2] and [4] and hides [3] and [5].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(false);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                        affectedObjs[4].SetActive(false);
                        affectedObjs[5].SetActive(true);
                    }
                    else if (_index == 4)
                    {
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(true);
                        affectedObjs[5].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Door"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        // Deactivating this GameObject does not abort the running method, so [1]
                        // is still shown on the next line; afterwards this object stays inactive
                        // until some other code reactivates it.
                        this.gameObject.SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 14:
                if (this.name.Equals("Popup_safe"))
                {
                    if (_index == 0)
                    {
                        // Unlike the stage 13 safe, this one keeps its own collider enabled after
                        // swapping [0] for [1].
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Switch2"))
                {
                    if (_index == 0)
                    {
                        // Popup_Switch2 enables the collider of [1] and shows [2] and [3] without
                        // messaging [1]; Popup_Switch1 below also enables that collider but then
                        // unlocks and triggers [1], and it hides [2] where this branch shows it.
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].GetComponent<Collider2D>().enabled = true;
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Switch1"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].GetComponent<Collider2D>().enabled = true;
                        // The collider of [1] is switched on before the messages, so it is already
                        // enabled when [1] handles Set_IsPuzzle_UnLock and Find.
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                    }
                }
                break;
            case 29:
                if (this.name.Equals("Popup_numberplate"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_cardoor"))
                {
                    if (_index == 0)
                    {
                        // Popup_cardoor and the Popup_password branch below both turn off their
                        // own collider first; the password branch additionally sends Find to [0]
                        // once [0] is active.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_password"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        // [0] was activated on the previous line, so it is active by the time it
                        // receives Find.
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                else if (this.name.Equals("Popup_lock"))
                {
                    if (_index == 0)
                    {
                        // This object deactivates itself before [0] is shown; the remaining line
                        // in this block still runs because SetActive does not end the method.
                        this.gameObject.SetActive(false);
                        affectedObjs[0].SetActive(true);
                    }
                }
                break;
            case 30:
                if (this.name.Equals("Popup_safe"))
                {
                    if (_index == 0)
                    {
                        // Same steps as the stage 14 safe: [0] is swapped for [1] and this
                        // object's collider stays enabled.
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 31:
                if (this.name.Equals("Popup_usbbox"))
                {
                    if (_index == 0)
                    {
                        // Popup_usbbox here and Popup_modelbox below share one pattern: collider
                        // off, [0] hidden, [1] shown; Popup_projecter instead shows both [0] and
                        // [1].
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_projecter"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_modelbox"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorLock"))
                {
                    // Same steps as the stage 7 lock, but [2] receives the doubled Find described
                    // at stage 12.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[2].SendMessage("Find");
                        affectedObjs[2].SendMessage("Find");
                    }
                }
                break;
            case 32:
                if (this.name.Equals("Popup_sboard"))
                {
                    if (_index == 0)
                    {
                        // Shows three entries and disables only its own collider, so this object
                        // needs at least three entries in affectedObjs.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_password"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        // This password branch sends only Set_IsPuzzle_UnLock to [2]; no Find
                        // follows, so [2] receives the unlock call but its Find handler is not run
                        // from here.
                        affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                    }
                }
                break;
            case 33:
                if (this.name.Equals("Popup_Bear"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_password"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[2].SendMessage("Find");
                        affectedObjs[2].SendMessage("Find");
                        // After the doubled Find to [2], the pair [3]/[4] is swapped too, so this
                        // branch needs five entries in affectedObjs.
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(true);
                    }
                }
                break;
            case 34:
                if (this.name.Equals("Popup_frame"))
                {
                    // Index 0 shows [0] and leaves this popup object active; index 1 deactivates
                    // this object and then shows [1].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        this.gameObject.SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_frame2"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 35:
                if (this.name.Equals("Popup_Door"))
                {
                    if (_index == 0)
                    {
                        // Only the collider is turned off; this object stays visible while [0] is
                        // unlocked and sent Find twice.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 36:
                if (this.name.Equals("Popup_Tv2"))
                {
                    // Three mutually exclusive states for [0] and [1]: index 0 shows only [0],
                    // index 1 hides both, index 2 shows only [1]. Each index sets both entries, so
                    // the outcome never depends on which index came before.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(false);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Bear2"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Toy"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Tree"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        // Here index 0 only hides [0]; the unlock and doubled Find go to [1] on
                        // index 1, so for this object the unlock path is index 1 rather than index
                        // 0.
                        affectedObjs[0].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                break;
            case 38:
                if (this.name.Equals("Popup_Hint"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        // Index 0 uses [0], [1] and [3]; position [2] is used only by index 1, so
                        // this object needs four entries in affectedObjs even though index 0 skips
                        // position 2.
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[3].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[3].SendMessage("Find");
                        affectedObjs[3].SendMessage("Find");
                    }
                    else if (_index == 1)
                    {
                        // Setting the global popup-animation flag makes Find on every Obj_Popup
                        // return early; nothing in this branch clears it, and within this class
                        // only the second step of Set_Gimic for stage 5 sets it back to false.
                        Common.Shared.m_isPopupAni = true;
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 39:
                if (this.name.Equals("Popup_Device"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorDevice"))
                {
                    if (_index == 0)
                    {
                        // Both results disable this collider. Index 0 works with [1], activating
                        // it and sending it Find, while index 1 activates [0] and opens the
                        // game-over screen through InGame_GameOver.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[1].SetActive(true);
                        affectedObjs[1].SendMessage("Find");
                    }
                    else if (_index == 1)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        InGame_GameOver.GetInstance().Show_GameOver();
                    }
                }
                break;
            case 40:
                if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // [0] gets its collider enabled and receives Find before [1] is hidden and
                        // [2] shown, so [0]'s Find handler runs while [1] is still active.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].GetComponent<Collider2D>().enabled = true;
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 41:
                if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // [1] is shown and this collider disabled before [0] is unlocked and sent
                        // Find twice.
                        affectedObjs[1].SetActive(true);
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 42:
                if (this.name.Equals("Popup_typewriter"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // Activates [0], sends it Find, and deactivates this object last, so Find
                        // reaches [0] while this object is still active.
                        affectedObjs[0].SetActive(true);
                        affectedObjs[0].SendMessage("Find");
                        this.gameObject.SetActive(false);
                    }
                }
                break;
            case 43:
                if (this.name.Equals("Popup_altar"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        // The unlock and doubled Find to [0] happen before [1] is shown.
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 44:
                if (this.name.Equals("Popup_Switch"))
                {
                    // Indexes 0 to 2 walk a chain: [0] to [1], [1] to [2], then [2] to [3] while
                    // also hiding [5]. Index 3 steps back from [3] to [2] and brings back [5] only
                    // under a condition on [4].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                        affectedObjs[5].SetActive(false);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                        // activeSelf reads [4]'s own active flag and ignores its parents. Example:
                        // after index 2 hides [5], index 3 shows [5] again if [4] is on; with [4]
                        // off, [5] stays hidden.
                        if (affectedObjs[4].activeSelf)
                            affectedObjs[5].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Key"))
                {
                    // Index 0 shows [1] and index 1 hides [0]; the two results touch different
                    // entries, so either order leaves the same final state.
                    if (_index == 0)
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 45:
                if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        // The loop handle that Start stored is read back from SoundManager and the
                        // loop is stopped before the unlock messages go out; only stage 45 starts
                        // that loop, so this is the only branch that stops it.
                        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_LoopIndex());
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 46:
                if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 47:
                if (this.name.Equals("Popup_battery"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Gear"))
                {
                    // Three independent results: 0 hides [0], 1 swaps [1] for [2], and 2 shows
                    // [3], so this object needs four entries.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[3].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Password"))
                {
                    if (_index == 0)
                    {
                        // Enabling the Animator component starts its state machine on [0] without
                        // changing whether [0] is active; an Animator on an inactive GameObject
                        // still does not play.
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 48:
                if (this.name.Equals("Popup_jewelbox"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_piano_2"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Puzzle"))
                {
                    if (_index == 0)
                    {
                        // Disables this collider, hides [0] and shows both [1] and [2] in one
                        // step.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 49:
                if (this.name.Equals("Popup_fireplace1"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Box"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        // Index 0 swaps [0] for [1]; index 1 activates [2], sends it Find and
                        // deactivates this object last, the same order as the stage 42 door
                        // puzzle.
                        affectedObjs[2].SetActive(true);
                        affectedObjs[2].SendMessage("Find");
                        this.gameObject.SetActive(false);
                    }
                }
                break;
            case 50:
                if (this.name.Equals("Popup_eagle1"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_mannequin"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_pillar"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Window"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Box"))
                {
                    if (_index == 0)
                    {
                        // This Box branch also turns off its own collider, unlike the stage 49
                        // Box, which keeps it.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // Index 0 only shows [0]; index 1 disables this collider, hides [0] again
                        // and shows [1] and [2], so index 1 also undoes what index 0 did. Stage 51
                        // uses the same two steps.
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 51:
                if (this.name.Equals("Popup_Harp"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_draw2"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_box1"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    // Same two-step handling as the stage 50 door puzzle, with the same three
                    // entries.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 52:
                if (this.name.Equals("Popup_drawer"))
                {
                    // Every branch in stage 52 disables this object's collider on index 0 before
                    // changing any entries.
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Box"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Bookcase"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 53:
                if (this.name.Equals("Popup_Box"))
                {
                    if (_index == 0)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Oven"))
                {
                    // Indexes 0 and 1 flip [0] and [1] in opposite directions, so repeated results
                    // alternate between the two.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Cow"))
                {
                    // Index 0 swaps [0] for [1]; index 1 hides [2], which index 0 never touches.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_ironmold"))
                {
                    // Three steps move one visible entry forward: 0 shows [0], 1 swaps [0] for
                    // [1], 2 hides [1]. Reported in the order 0, 1, 2, this ends with both entries
                    // hidden.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_doorPuzzle"))
                {
                    // This branch matches only the exact name "Popup_doorPuzzle" with a lowercase
                    // d. Index 0 hides [0]; index 1 disables the collider, hides [0] and shows [1]
                    // and [2].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                }
                break;
            case 54:
                if (this.name.Equals("Popup_lever"))
                {
                    // Index 0 only shows [0]; indexes 1 and 2 set all three entries to opposite
                    // patterns, with only [1] on for index 1, and [0] and [2] on for index 2.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(false);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_TableOn_Box"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 55:
                if (this.name.Equals("Popup_Sink"))
                {
                    // Four results: 0 and 1 show and hide [0], 2 shows [1], and 3 swaps [2] for
                    // [3].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                    }
                }
                break;
            case 56:
                if (this.name.Equals("Popup_doll"))
                {
                    if (_index == 0)
                    {
                        // Only the Animator components on [0] and [2] are enabled and [1] is
                        // hidden; [0] and [2] are not activated here, so they have to be active
                        // already for their Animators to play.
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].GetComponent<Animator>().enabled = true;
                    }
                }
                else if (this.name.Equals("Popup_Bowl"))
                {
                    if (_index == 0)
                    {
                        // Indexes 0 to 2 fire successive triggers on the Animator of [0].
                        // SetTrigger takes plain strings, so "_Smoke_1" to "_Smoke_3", "_Ready"
                        // and "_Move" must exist as trigger parameters on the controllers of [0]
                        // and [1].
                        affectedObjs[0].GetComponent<Animator>().SetTrigger("_Smoke_1");
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].GetComponent<Animator>().SetTrigger("_Smoke_2");
                        affectedObjs[1].GetComponent<Animator>().SetTrigger("_Ready");
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[0].GetComponent<Animator>().SetTrigger("_Smoke_3");
                        affectedObjs[1].GetComponent<Animator>().SetTrigger("_Move");
                        affectedObjs[2].SetActive(false);
                    }
                }
                break;
            case 57:
                if (this.name.Equals("Popup_Robota1"))
                {
                    // Indexes 0 and 1 choose which of [0] and [1] is shown, indexes 2 and 3 do the
                    // same for [2] and [3], and index 4 hides [4].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                    }
                    else if (_index == 4)
                    {
                        affectedObjs[4].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Robota2"))
                {
                    // Indexes 0 to 3 each show the entry at the same position and never hide it
                    // again; index 4 hides [4].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[3].SetActive(true);
                    }
                    else if (_index == 4)
                    {
                        affectedObjs[4].SetActive(false);
                    }
                }
                break;
            case 58:
                if (this.name.Equals("Popup_Antenna"))
                {
                    // Index 0 hides [0], [1] and [2] together; an index n from 1 to 3 shows
                    // affectedObjs[n - 1], so for example index 2 shows [1].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Phone"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Bug"))
                {
                    if (_index == 0)
                    {
                        // Turns off its own collider, hides [0] and shows [1] to [4], so this
                        // object needs five entries.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(true);
                        affectedObjs[4].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // As in stage 40, [0] gets its collider enabled and is sent Find, with no
                        // unlock message beforehand.
                        this.GetComponent<Collider2D>().enabled = false;
                        affectedObjs[0].GetComponent<Collider2D>().enabled = true;
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 59:
                if (this.name.Equals("Popup_Hole"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Paper"))
                {
                    // Three steps: 0 shows [0], 1 swaps [0] for [1], and 2 hides [1].
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Altar"))
                {
                    // Index 0 shows [0]; indexes 1 and 2 choose which one of [1] and [2] is
                    // visible.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(false);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_statue"))
                {
                    if (_index == 0)
                    {
                        // This object's own collider is switched off and its own Animator enabled,
                        // then the collider on [0] is enabled; this object stays active, so its
                        // Animator can play.
                        this.GetComponent<Collider2D>().enabled = false;
                        this.GetComponent<Animator>().enabled = true;
                        affectedObjs[0].GetComponent<Collider2D>().enabled = true;
                    }
                }
                break;
            case 60:
                if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // Starts the Animator on [0] and turns off the colliders on [1] to [6] and
                        // on this object, so the list needs seven entries; every GameObject
                        // involved stays active and visible.
                        affectedObjs[0].GetComponent<Animator>().enabled = true;
                        affectedObjs[1].GetComponent<Collider2D>().enabled = false;
                        affectedObjs[2].GetComponent<Collider2D>().enabled = false;
                        affectedObjs[3].GetComponent<Collider2D>().enabled = false;
                        affectedObjs[4].GetComponent<Collider2D>().enabled = false;
                        affectedObjs[5].GetComponent<Collider2D>().enabled = false;
                        affectedObjs[6].GetComponent<Collider2D>().enabled = false;
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                break;
            case 61:
                if (this.name.Equals("Popup_JackBox"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Box"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            case 62:
                if (this.name.Equals("Popup_Bread"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Web"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Musicsheet"))
                {
                    // Twenty results in four groups of five. Index i writes all five entries of
                    // group i / 5 (integer division), that is affectedObjs[5 * (i / 5)] up to [5 *
                    // (i / 5) + 4], and leaves other groups alone. For example index 11 falls in
                    // group 2 and sets [10] on, [11] off, [12] on, [13] off, [14] on. Because each
                    // index sets its whole group, the last index reported for a group alone fixes
                    // that group's state.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                        affectedObjs[4].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(false);
                    }
                    else if (_index == 2)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(true);
                        affectedObjs[4].SetActive(true);
                    }
                    else if (_index == 3)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(false);
                    }
                    else if (_index == 4)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(true);
                    }
                    else if (_index == 5)
                    {
                        // Group 1 begins here: indexes 5 to 9 write affectedObjs[5] to [9].
                        affectedObjs[5].SetActive(true);
                        affectedObjs[6].SetActive(false);
                        affectedObjs[7].SetActive(true);
                        affectedObjs[8].SetActive(false);
                        affectedObjs[9].SetActive(false);
                    }
                    else if (_index == 6)
                    {
                        affectedObjs[5].SetActive(false);
                        affectedObjs[6].SetActive(false);
                        affectedObjs[7].SetActive(true);
                        affectedObjs[8].SetActive(false);
                        affectedObjs[9].SetActive(false);
                    }
                    else if (_index == 7)
                    {
                        affectedObjs[5].SetActive(true);
                        affectedObjs[6].SetActive(true);
                        affectedObjs[7].SetActive(true);
                        affectedObjs[8].SetActive(true);
                        affectedObjs[9].SetActive(true);
                    }
                    else if (_index == 8)
                    {
                        affectedObjs[5].SetActive(true);
                        affectedObjs[6].SetActive(false);
                        affectedObjs[7].SetActive(false);
                        affectedObjs[8].SetActive(false);
                        affectedObjs[9].SetActive(false);
                    }
                    else if (_index == 9)
                    {
                        affectedObjs[5].SetActive(true);
                        affectedObjs[6].SetActive(false);
                        affectedObjs[7].SetActive(true);
                        affectedObjs[8].SetActive(false);
                        affectedObjs[9].SetActive(true);
                    }
                    else if (_index == 10)
                    {
                        // Group 2: indexes 10 to 14 write affectedObjs[10] to [14].
                        affectedObjs[10].SetActive(true);
                        affectedObjs[11].SetActive(false);
                        affectedObjs[12].SetActive(false);
                        affectedObjs[13].SetActive(false);
                        affectedObjs[14].SetActive(false);
                    }
                    else if (_index == 11)
                    {
                        affectedObjs[10].SetActive(true);
                        affectedObjs[11].SetActive(false);
                        affectedObjs[12].SetActive(true);
                        affectedObjs[13].SetActive(false);
                        affectedObjs[14].SetActive(true);
                    }
                    else if (_index == 12)
                    {
                        affectedObjs[10].SetActive(true);
                        affectedObjs[11].SetActive(true);
                        affectedObjs[12].SetActive(true);
                        affectedObjs[13].SetActive(true);
                        affectedObjs[14].SetActive(true);
                    }
                    else if (_index == 13)
                    {
                        affectedObjs[10].SetActive(true);
                        affectedObjs[11].SetActive(false);
                        affectedObjs[12].SetActive(true);
                        affectedObjs[13].SetActive(false);
                        affectedObjs[14].SetActive(false);
                    }
                    else if (_index == 14)
                    {
                        affectedObjs[10].SetActive(false);
                        affectedObjs[11].SetActive(false);
                        affectedObjs[12].SetActive(true);
                        affectedObjs[13].SetActive(false);
                        affectedObjs[14].SetActive(false);
                    }
                    else if (_index == 15)
                    {
                        // Group 3: indexes 15 to 19 write affectedObjs[15] to [19], so this object
                        // needs twenty entries, the longest list any branch here uses.
                        affectedObjs[15].SetActive(true);
                        affectedObjs[16].SetActive(true);
                        affectedObjs[17].SetActive(true);
                        affectedObjs[18].SetActive(false);
                        affectedObjs[19].SetActive(true);
                    }
                    else if (_index == 16)
                    {
                        affectedObjs[15].SetActive(false);
                        affectedObjs[16].SetActive(false);
                        affectedObjs[17].SetActive(true);
                        affectedObjs[18].SetActive(false);
                        affectedObjs[19].SetActive(false);
                    }
                    else if (_index == 17)
                    {
                        affectedObjs[15].SetActive(true);
                        affectedObjs[16].SetActive(true);
                        affectedObjs[17].SetActive(true);
                        affectedObjs[18].SetActive(true);
                        affectedObjs[19].SetActive(true);
                    }
                    else if (_index == 18)
                    {
                        affectedObjs[15].SetActive(true);
                        affectedObjs[16].SetActive(false);
                        affectedObjs[17].SetActive(true);
                        affectedObjs[18].SetActive(true);
                        affectedObjs[19].SetActive(true);
                    }
                    else if (_index == 19)
                    {
                        affectedObjs[15].SetActive(false);
                        affectedObjs[16].SetActive(false);
                        affectedObjs[17].SetActive(true);
                        affectedObjs[18].SetActive(true);
                        affectedObjs[19].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Puzzle"))
                {
                    if (_index == 0)
                    {
                        // Same unlock followed by the doubled Find as the stage 12 number lock.
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 63:
                if (this.name.Equals("Popup_monitor"))
                {
                    // Indexes 0 and 1 show and hide [0], so the popup can toggle it any number of
                    // times.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Box"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_machinebody"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if (this.name.Equals("Popup_Door"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 64:
                if (this.name.Equals("Popup_monitor"))
                {
                    if (_index == 0)
                    {
                        // Hides [0], shows [1] and [2], then disables this object's collider after
                        // the entries have changed.
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                else if (this.name.Equals("Popup_monitor_4"))
                {
                    // Index 0 swaps [0] for [1]; index 1 hides [2], which index 0 leaves alone.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_Stand"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if (_index == 1)
                    {
                        // Index 1 unlocks [1] and sends a single Find, not the doubled Find used
                        // by the password branches.
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                break;
            case 65:
                if (this.name.Equals("Popup_monitor"))
                {
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        this.GetComponent<Collider2D>().enabled = false;
                    }
                }
                else if (this.name.Equals("Popup_touch2"))
                {
                    // Index 0 hides [0] and shows [1] and [2]; index 1 hides [2] again and leaves
                    // [1] visible.
                    if (_index == 0)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                    else if (_index == 1)
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                else if (this.name.Equals("Popup_DoorPuzzle"))
                {
                    if (_index == 0)
                    {
                        // Single Find after the unlock, as in the stage 64 door puzzle.
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
            case 66:
                if (this.name.Equals("Popup_monitor_2"))
                {
                    if (_index == 0)
                    {
                        // Unlock followed by the doubled Find, as in the password branches of
                        // earlier stages.
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Failure callback registered by Find; it only writes the index to the Unity console log, so a
    /// wrong answer leaves every affected object unchanged.
    /// </summary>
    void Fail(int _index)
    {
        Debug.Log("Fail : " + _index);
    }
    /// <summary>
    /// Public entry that forwards a gimmick to the popup for the stage 3 rail objects, or runs the
    /// two-step wall animation for stage 5; it is also called again by its own Invoke. Other stages
    /// and names do nothing.
    /// </summary>
    public void Set_Gimic()
    {
        switch (InGameManager.CurStage)
        {
            case 3:
                // Either rail object name forwards gimmick 0; no other state is checked.
                if (this.name.Equals("Spine_Rail") || this.name.Equals("Spine_Rail_2"))
                {
                    // This is the popup base's own Set_Gimic, a different method from this one,
                    // called with gimmick number 0.
                    m_UI_Popup_Base.Set_Gimic(0);
                }
                break;
            case 5:
                if (this.name.Equals("Wall"))
                {
                    // The current Spine animation name selects the step. Trace: on "ani_2_2" the
                    // first call forwards gimmick 0, switches to "ani_2_3", raises the
                    // popup-animation flag and schedules itself; one second later the second call
                    // finds "ani_2_3", forwards gimmick 0 again, switches to "ani_2_4" and clears
                    // the flag. Any other name does nothing, so calls after the sequence has
                    // finished have no effect.
                    if (affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName.Equals("ani_2_2"))
                    {
                        m_UI_Popup_Base.Set_Gimic(0);
                        // Assigning AnimationName on a Spine SkeletonAnimation switches the
                        // skeleton to that animation, and this new name is what the scheduled call
                        // checks one second later.
                        affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "ani_2_3";
                        // While this flag is set, Find on every Obj_Popup returns early, which
                        // blocks popups for the one-second wait.
                        Common.Shared.m_isPopupAni = true;
                        // Invoke looks the method up by its name string on this component, so
                        // renaming Set_Gimic without changing this string breaks the second step
                        // without any compile error.
                        Invoke("Set_Gimic", 1.0f);
                    }
                    else if (affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName.Equals("ani_2_3"))
                    {
                        m_UI_Popup_Base.Set_Gimic(0);
                        affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "ani_2_4";
                        // Clearing the flag here lets Find run again on all Obj_Popup objects;
                        // this is the only place in this class that sets it back to false.
                        Common.Shared.m_isPopupAni = false;
                    }
                }
                break;
        }
    }
}
