/*
 * A two-step placement. Using the gold beaker removes it, shows the gold and reports result 0.
 * While the gold shows, using the iron plate removes it, swaps the gold for the cover, disables
 * the collider so touches stop reaching this popup, and reports 1. Get_Item reports 2 with no
 * guard.
 */
using COMMON;
using UnityEngine;

public class S53_Popup_6 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Gold;
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private Collider2D m_Collider2D;

    public void Use_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker2_gold"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Gold.SetActive(true);
            m_SuccessFunc(0);
        }

        // Both steps can be checked in the same call; the plate step is reached only after the
        // gold object is active.
        if (m_Gold.activeSelf)
        {
            if (Inventory.Shared.IsUsingItem("c5_s6_item_ironplate"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_Collider2D.enabled = false;
                m_Gold.SetActive(false);
                m_Cover.SetActive(true);
                m_SuccessFunc(1);
            }

        }




    }

    public void Get_Item()
    {
        m_SuccessFunc(2);
    }
}
