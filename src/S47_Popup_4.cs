/*
 * Handles three steps of a panel, and each step reports its own code through m_SuccessFunc: using
 * the driver reports 0, opening the cover reports 1 and inserting the gear reports 2. Every step
 * is ignored once m_IsSuccess is set or while m_isPopupAni is set.
 */
using COMMON;
using UnityEngine;

public class S47_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_DriverArea = null;

    [SerializeField]
    private Collider2D m_Cover_Collider = null;

    [SerializeField]
    private GameObject m_CoverOpen = null;

    [SerializeField]
    private GameObject m_Gear = null;

    public void Use_Driver()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        if (Inventory.Shared.IsUsingItem("c4_s11_item_driver"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            // The driver stays in the inventory, unlike the gear, which Use_Gear removes.
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_DriverArea.SetActive(false);
            // The cover's collider is enabled here, only after the driver has been used.
            m_Cover_Collider.enabled = true;
            m_SuccessFunc.Invoke(0);
        }
    }

    public void Open_Cover()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
        // Deactivates the whole cover object, not just its collider, so the opened cover replaces
        // the closed one.
        m_Cover_Collider.gameObject.SetActive(false);
        m_CoverOpen.SetActive(true);
        m_SuccessFunc.Invoke(1);
    }

    public void Use_Gear()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        if (Inventory.Shared.IsUsingItem("c4_s11_item_gear_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Gear.SetActive(true);
            m_SuccessFunc.Invoke(2);
        }
    }
}
