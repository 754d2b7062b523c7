/*
 * Runs a four-slot placement puzzle. Each slot's touch handler either puts the item currently in
 * use into an empty slot, or, if the slot is filled, gives that slot's item back through Get_Item.
 * All handlers share m_ItemNumList, which holds one code per slot: -1 for empty, or 0 to 3 for the
 * four item keys and the matching m_ItemSpriteList entries. After each placement SuccessCheck
 * spends the used item and tests for the order 3, 2, 0, 1. Start must run before any touch
 * handler, because it creates the four slot entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// class : S43_Popup_2
/// Desc : 팝업창의 메인 기능 구현 클래스
///        네 슬롯에 아이템을 놓아 정해진 순서를 맞추면 이벤트가 발동
/// </summary>
public class S43_Popup_2 : UI_Popup_Base
{
    /// <summary>
    /// Shown only when the winning order is placed; its GameObject is activated before the "_Show"
    /// trigger is set.
    /// </summary>
    [SerializeField]
    private Animator m_Success;

    /// <summary>
    /// Indexed by item code: entry k is drawn for the item stored as code k, so it needs at least
    /// four entries.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_ItemSpriteList = new List<Sprite>();

    /// <summary>
    /// One display sprite per slot, in slot order 0 to 3. The parent of each holds the Collider2D
    /// that SuccessCheck disables on success.
    /// </summary>
    [SerializeField]
    private List<UI2DSprite> m_ItemList = new List<UI2DSprite>();

    /// <summary>
    /// Per-slot item code, -1 meaning empty. The list stays empty until Start fills it, so a
    /// handler indexing it earlier would throw ArgumentOutOfRangeException.
    /// </summary>
    private List<int> m_ItemNumList = new List<int>();

    private void Start()
    {
        // One entry per slot; the count must match m_ItemList, since both lists are indexed by the
        // same slot number.
        m_ItemNumList.Add(-1);
        m_ItemNumList.Add(-1);
        m_ItemNumList.Add(-1);
        m_ItemNumList.Add(-1);
    }

    /// <summary>
    /// Slot 0. If the slot is empty, the four keys are tested in order and the first one in use is
    /// placed; e.g. with "c4_s7_tiem_altar3" in use, the slot shows sprite 2 and stores code 2. If
    /// no key matches, nothing changes. If the slot is filled, its item is returned whatever is in
    /// use.
    /// </summary>
    public void Set_Use_Item_1()
    {
        if(m_ItemNumList[0] == -1)
        {
            if(Inventory.Shared.IsUsingItem("c4_s7_tiem_altar1"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[0].gameObject.SetActive(true);
                m_ItemList[0].sprite2D = m_ItemSpriteList[0];
                m_ItemNumList[0] = 0;
                // Called only after the code is stored, because SuccessCheck reads all four slots
                // and removes the used item from the inventory.
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[0].gameObject.SetActive(true);
                m_ItemList[0].sprite2D = m_ItemSpriteList[1];
                m_ItemNumList[0] = 1;
                SuccessCheck();
            }
            else if(Inventory.Shared.IsUsingItem("c4_s7_tiem_altar3"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[0].gameObject.SetActive(true);
                m_ItemList[0].sprite2D = m_ItemSpriteList[2];
                m_ItemNumList[0] = 2;
                SuccessCheck();
            }
            else if(Inventory.Shared.IsUsingItem("c4_s7_tiem_altar4"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[0].gameObject.SetActive(true);
                m_ItemList[0].sprite2D = m_ItemSpriteList[3];
                m_ItemNumList[0] = 3;
                SuccessCheck();
            }
        }
        else
        {
            Get_Item(0);
        }
    }

    /// <summary>
    /// Slot 1; same flow as Set_Use_Item_1 with index 1.
    /// </summary>
    public void Set_Use_Item_2()
    {
        if (m_ItemNumList[1] == -1)
        {
            if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar1"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[1].gameObject.SetActive(true);
                m_ItemList[1].sprite2D = m_ItemSpriteList[0];
                m_ItemNumList[1] = 0;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[1].gameObject.SetActive(true);
                m_ItemList[1].sprite2D = m_ItemSpriteList[1];
                m_ItemNumList[1] = 1;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar3"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[1].gameObject.SetActive(true);
                m_ItemList[1].sprite2D = m_ItemSpriteList[2];
                m_ItemNumList[1] = 2;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar4"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[1].gameObject.SetActive(true);
                m_ItemList[1].sprite2D = m_ItemSpriteList[3];
                m_ItemNumList[1] = 3;
                SuccessCheck();
            }
        }
        else
        {
            Get_Item(1);
        }
    }

    /// <summary>
    /// Slot 2; same flow as Set_Use_Item_1 with index 2.
    /// </summary>
    public void Set_Use_Item_3()
    {
        if (m_ItemNumList[2] == -1)
        {
            if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar1"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[2].gameObject.SetActive(true);
                m_ItemList[2].sprite2D = m_ItemSpriteList[0];
                m_ItemNumList[2] = 0;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[2].gameObject.SetActive(true);
                m_ItemList[2].sprite2D = m_ItemSpriteList[1];
                m_ItemNumList[2] = 1;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar3"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[2].gameObject.SetActive(true);
                m_ItemList[2].sprite2D = m_ItemSpriteList[2];
                m_ItemNumList[2] = 2;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar4"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[2].gameObject.SetActive(true);
                m_ItemList[2].sprite2D = m_ItemSpriteList[3];
                m_ItemNumList[2] = 3;
                SuccessCheck();
            }
        }
        else
        {
            Get_Item(2);
        }
    }

    /// <summary>
    /// Slot 3; same flow as Set_Use_Item_1 with index 3.
    /// </summary>
    public void Set_Use_Item_4()
    {
        if (m_ItemNumList[3] == -1)
        {
            if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar1"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[3].gameObject.SetActive(true);
                m_ItemList[3].sprite2D = m_ItemSpriteList[0];
                m_ItemNumList[3] = 0;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[3].gameObject.SetActive(true);
                m_ItemList[3].sprite2D = m_ItemSpriteList[1];
                m_ItemNumList[3] = 1;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar3"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[3].gameObject.SetActive(true);
                m_ItemList[3].sprite2D = m_ItemSpriteList[2];
                m_ItemNumList[3] = 2;
                SuccessCheck();
            }
            else if (Inventory.Shared.IsUsingItem("c4_s7_tiem_altar4"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
                m_ItemList[3].gameObject.SetActive(true);
                m_ItemList[3].sprite2D = m_ItemSpriteList[3];
                m_ItemNumList[3] = 3;
                SuccessCheck();
            }
        }
        else
        {
            Get_Item(3);
        }
    }

    /// <summary>
    /// Maps the stored code back to its item key and adds that item to the inventory; e.g. code 3
    /// adds "c4_s7_tiem_altar4". A code of -1 adds nothing, but the slot is still hidden and
    /// cleared. The index must be 0 to 3.
    /// </summary>
    public void Get_Item(int _index)
    {
        if (m_ItemNumList[_index] == 0)
        {
            Inventory.Shared.Add_Item("c4_s7_tiem_altar1");
        }
        else if (m_ItemNumList[_index] == 1)
        {
            Inventory.Shared.Add_Item("c4_s7_tiem_altar2");
        }
        else if (m_ItemNumList[_index] == 2)
        {
            Inventory.Shared.Add_Item("c4_s7_tiem_altar3");
        }
        else if (m_ItemNumList[_index] == 3)
        {
            Inventory.Shared.Add_Item("c4_s7_tiem_altar4");
        }
        // Hiding the sprite and resetting the code to -1 makes the slot accept a placement again
        // on its next touch.
        m_ItemList[_index].gameObject.SetActive(false);
        m_ItemNumList[_index] = -1;
    }

    /// <summary>
    /// Desc : 네 슬롯에 아이템이 정해진 순서로 놓여지면 이벤트 발동
    /// </summary>
    private void SuccessCheck()
    {
        // Runs after every placement, whether or not the order is right. The used item is removed
        // from the inventory, so it stays spent in the slot until Get_Item returns it.
        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
        Inventory.Shared.RemoveUsingItem();
        // The winning order is code 3 in slot 0, 2 in slot 1, 0 in slot 2 and 1 in slot 3. Any
        // empty slot (-1) fails the test.
        if (m_ItemNumList[0] == 3 && m_ItemNumList[1] == 2 &&
            m_ItemNumList[2] == 0 && m_ItemNumList[3] == 1)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            // Turning off each slot parent's collider stops further touches from taking items out
            // after the puzzle is solved.
            for(int i = 0; i < m_ItemList.Count; i++)
            {
                m_ItemList[i].gameObject.transform.parent.GetComponent<Collider2D>().enabled = false;
            }
            m_Success.gameObject.SetActive(true);
            m_Success.SetTrigger("_Show");
            m_SuccessFunc.Invoke(0);
        }
    }
}
