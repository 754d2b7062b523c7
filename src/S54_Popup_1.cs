/*
 * Using the trowel hides the flowerpot, shows m_Item and disables the collider so further item
 * touches stop. The trowel stays in the inventory, and this popup neither sets m_IsSuccess nor
 * reports a result.
 */
using COMMON;
using UnityEngine;

public class S54_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_flowerpot_2;
    [SerializeField]
    private GameObject m_Item;
    [SerializeField]
    private Collider2D m_Collider2d;

    public void Use_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c6_s1_item_trowel"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_flowerpot_2.SetActive(false);
            m_Item.SetActive(true);
            m_Collider2d.enabled = false;
        }
    }
}
