/*
 * Using the light-set item on the marked area turns the light on and reveals the driver. It also
 * disables the area's collider, so the area takes no more touches. The item is not removed from
 * the inventory here.
 */
using UnityEngine;
using COMMON;

public class S36_Popup_4 : UI_Popup_Base
{
    [SerializeField] private Collider2D m_Light_Area_Collider;

    [SerializeField] private GameObject m_Light_On;

    [SerializeField] private GameObject m_Driver;

    public void Use_Light_On()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_light_set"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_s2_01);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Light_Area_Collider.enabled = false;

            m_Light_On.SetActive(true);

            m_Driver.SetActive(true);
        }
    }
}
