/*
 * Four slots accept pieces of wood from the inventory: Use_Box_N checks which of eight wood items
 * is in use, stores that item's name as the slot object's name, shows the matching sprite and
 * consumes the item, while Get_Box_N hands the stored item back through UI_GetItem. The slot
 * object's name is the only record of its contents, and SolutionCheck compares the four names
 * against one fixed arrangement. A correct arrangement sets m_IsSuccess and the shared popup lock,
 * and SuccessEnd, invoked one second later, releases the lock and reports success.
 */
using System.Collections.Generic;

using UnityEngine;
using COMMON;

public class S52_Popup_3 : UI_Popup_Base
{
    /// <summary>
    /// Slot 1; its GameObject name records which wood it holds, and SolutionCheck reads it.
    /// </summary>
    [SerializeField]
    private Obj_Item m_Box_1;
    /// <summary>
    /// Enabled again in Get_Box_1 when the stored wood is handed back.
    /// </summary>
    [SerializeField]
    private Collider2D m_Box_1_Collider;
    [SerializeField]
    private Obj_Item m_Box_2;
    [SerializeField]
    private Collider2D m_Box_2_Collider;
    [SerializeField]
    private Obj_Item m_Box_3;
    [SerializeField]
    private Collider2D m_Box_3_Collider;
    [SerializeField]
    private Obj_Item m_Box_4;
    [SerializeField]
    private Collider2D m_Box_4_Collider;

    /// <summary>
    /// Eight wood sprites, indexed in the same order as the branches in each Use_Box method: Aqu,
    /// Ari, Gem, Leo, Lib, Pis, Tau, Vir; reordering the list changes which picture each wood
    /// shows.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_BoxSpriteList = new List<Sprite>();

    /// <summary>
    /// Places the wood item currently in use into slot 1; ignored once solved or while the shared
    /// lock is set.
    /// </summary>
    public void Use_Box_1()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // Stays false when the item in use is none of the eight woods, in which case nothing
        // changes and the item is not consumed.
        bool isPlaced = false;

        // Branches are tried in a fixed order and only the first match is taken; each one sets the
        // slot name and the sprite at the same index in m_BoxSpriteList.
        if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Aqu"))
        {
            // The name must be written exactly as the item name, since SolutionCheck and Get_Box_1
            // both rely on it.
            m_Box_1.name = "c5_s5_item_wood_Aqu";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[0];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Ari"))
        {
            m_Box_1.name = "c5_s5_item_wood_Ari";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[1];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Gem"))
        {
            m_Box_1.name = "c5_s5_item_wood_Gem";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[2];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Leo"))
        {
            m_Box_1.name = "c5_s5_item_wood_Leo";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[3];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Lib"))
        {
            m_Box_1.name = "c5_s5_item_wood_Lib";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[4];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Pis"))
        {
            m_Box_1.name = "c5_s5_item_wood_Pis";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[5];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Tau"))
        {
            m_Box_1.name = "c5_s5_item_wood_Tau";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[6];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Vir"))
        {
            m_Box_1.name = "c5_s5_item_wood_Vir";
            m_Box_1.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[7];
            isPlaced = true;
        }

        if (isPlaced)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            
            // The item name is read for the touch sprite before RemoveUsingItem runs.
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // The slot is activated and its Obj_Item component turned off before Reset_Item is
            // called on it.
            m_Box_1.gameObject.SetActive(true);

            m_Box_1.enabled = false;
            m_Box_1.Reset_Item();

            // Every placement is checked at once, so the puzzle can finish on whichever slot is
            // filled last.
            SolutionCheck();
        }
    }

    /// <summary>
    /// Gives the player the item named by slot 1's stored name and turns its collider back on.
    /// </summary>
    public void Get_Box_1()
    {
        UI_GetItem.GetInstance().Set_Get_Item(m_Box_1.name);
        // The collider is only enabled here; nothing in this class disables it.
        m_Box_1_Collider.enabled = true;
    }

    /// <summary>
    /// Same as Use_Box_1 for slot 2, with the same branch order and sprite indices; slot 2 must end
    /// up holding Ari for the solution.
    /// </summary>
    public void Use_Box_2()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // Remains false, leaving slot 2 and the inventory untouched, when no wood item is in use.
        bool isPlaced = false;

        if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Aqu"))
        {
            m_Box_2.name = "c5_s5_item_wood_Aqu";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[0];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Ari"))
        {
            m_Box_2.name = "c5_s5_item_wood_Ari";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[1];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Gem"))
        {
            m_Box_2.name = "c5_s5_item_wood_Gem";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[2];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Leo"))
        {
            m_Box_2.name = "c5_s5_item_wood_Leo";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[3];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Lib"))
        {
            m_Box_2.name = "c5_s5_item_wood_Lib";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[4];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Pis"))
        {
            m_Box_2.name = "c5_s5_item_wood_Pis";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[5];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Tau"))
        {
            m_Box_2.name = "c5_s5_item_wood_Tau";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[6];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Vir"))
        {
            m_Box_2.name = "c5_s5_item_wood_Vir";
            m_Box_2.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[7];
            isPlaced = true;
        }

        // Sound, item removal and SolutionCheck run only after a wood was recognised.
        if (isPlaced)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Box_2.gameObject.SetActive(true);

            m_Box_2.enabled = false;
            m_Box_2.Reset_Item();

            SolutionCheck();
        }
    }

    /// <summary>
    /// Hands back whatever slot 2's name records and re-enables its collider.
    /// </summary>
    public void Get_Box_2()
    {
        UI_GetItem.GetInstance().Set_Get_Item(m_Box_2.name);
        m_Box_2_Collider.enabled = true;
    }

    /// <summary>
    /// Slot 3 version of Use_Box_1; the solution expects Lib here.
    /// </summary>
    public void Use_Box_3()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // False unless one of the eight wood names matched.
        bool isPlaced = false;

        if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Aqu"))
        {
            m_Box_3.name = "c5_s5_item_wood_Aqu";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[0];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Ari"))
        {
            m_Box_3.name = "c5_s5_item_wood_Ari";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[1];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Gem"))
        {
            m_Box_3.name = "c5_s5_item_wood_Gem";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[2];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Leo"))
        {
            m_Box_3.name = "c5_s5_item_wood_Leo";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[3];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Lib"))
        {
            m_Box_3.name = "c5_s5_item_wood_Lib";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[4];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Pis"))
        {
            m_Box_3.name = "c5_s5_item_wood_Pis";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[5];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Tau"))
        {
            m_Box_3.name = "c5_s5_item_wood_Tau";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[6];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Vir"))
        {
            m_Box_3.name = "c5_s5_item_wood_Vir";
            m_Box_3.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[7];
            isPlaced = true;
        }

        if (isPlaced)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Box_3.gameObject.SetActive(true);

            m_Box_3.enabled = false;
            // Reset_Item runs after the component is disabled, as in the other slots.
            m_Box_3.Reset_Item();

            SolutionCheck();
        }
    }

    /// <summary>
    /// Returns the wood recorded in slot 3's name through UI_GetItem and re-enables the collider.
    /// </summary>
    public void Get_Box_3()
    {
        UI_GetItem.GetInstance().Set_Get_Item(m_Box_3.name);
        m_Box_3_Collider.enabled = true;
    }

    /// <summary>
    /// Slot 4 version of Use_Box_1; the solution expects Tau here.
    /// </summary>
    public void Use_Box_4()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // Stays false for any non-wood item, leaving slot 4 untouched.
        bool isPlaced = false;

        if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Aqu"))
        {
            m_Box_4.name = "c5_s5_item_wood_Aqu";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[0];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Ari"))
        {
            m_Box_4.name = "c5_s5_item_wood_Ari";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[1];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Gem"))
        {
            m_Box_4.name = "c5_s5_item_wood_Gem";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[2];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Leo"))
        {
            m_Box_4.name = "c5_s5_item_wood_Leo";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[3];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Lib"))
        {
            m_Box_4.name = "c5_s5_item_wood_Lib";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[4];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Pis"))
        {
            m_Box_4.name = "c5_s5_item_wood_Pis";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[5];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Tau"))
        {
            m_Box_4.name = "c5_s5_item_wood_Tau";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[6];
            isPlaced = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s5_item_wood_Vir"))
        {
            m_Box_4.name = "c5_s5_item_wood_Vir";
            m_Box_4.GetComponent<UI2DSprite>().sprite2D = m_BoxSpriteList[7];
            isPlaced = true;
        }

        if (isPlaced)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Box_4.gameObject.SetActive(true);

            m_Box_4.enabled = false;
            m_Box_4.Reset_Item();

            // Each placement, including in the fourth slot, triggers a full check of all four
            // names.
            SolutionCheck();
        }
    }

    /// <summary>
    /// Returns slot 4's recorded wood and re-enables its collider.
    /// </summary>
    public void Get_Box_4()
    {
        UI_GetItem.GetInstance().Set_Get_Item(m_Box_4.name);
        m_Box_4_Collider.enabled = true;
    }


    /// <summary>
    /// Succeeds only when slots 1 to 4 hold Aqu, Ari, Lib and Tau respectively; the other four
    /// woods never appear in a solution, and any other arrangement leaves the puzzle waiting.
    /// </summary>
    public void SolutionCheck()
    {
        // Skipped after success or while the lock is set, so success is scheduled at most once.
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        bool isSolution = false;

        // Names are compared with ordinal string equality, so case and exact spelling matter.
        if (m_Box_1.name.Equals("c5_s5_item_wood_Aqu") &&
            m_Box_2.name.Equals("c5_s5_item_wood_Ari") &&
            m_Box_3.name.Equals("c5_s5_item_wood_Lib") &&
            m_Box_4.name.Equals("c5_s5_item_wood_Tau"))
        {
            isSolution = true;
        }        

        if (isSolution)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

            // m_IsSuccess is set before the delay so any later Use_Box call returns immediately.
            m_IsSuccess = true;

            // The lock blocks all Use_Box input until SuccessEnd clears it.
            COMMON.Common.Shared.m_isPopupAni = true;
            // SuccessEnd is found by name, so renaming it breaks this call.
            Invoke("SuccessEnd", 1f);
        }
    }

    /// <summary>
    /// Plays a closing sound, releases the shared lock, calls PopState and reports through
    /// m_SuccessFunc with 0.
    /// </summary>
    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

        COMMON.Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(0);
    }
}
