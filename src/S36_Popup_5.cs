/*
 * A two-step cover. Using the matching driver item hides the driver area and enables the cover's
 * collider; after that, the cover can be tapped open to reveal the battery. The item is not
 * removed from the inventory.
 */
using UnityEngine;
using COMMON;

public class S36_Popup_5 : UI_Popup_Base
{
    [SerializeField] private GameObject m_DriverArea;

    [SerializeField] private Collider2D m_Cover_Collider;

    [SerializeField] private GameObject m_Battery;

    public void Use_Driver()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_botton_minus"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_DriverArea.SetActive(false);

            // Open_Cover does not check that this step ran; enabling the collider is the only link
            // between the two methods.
            m_Cover_Collider.enabled = true;
        }
    }

    public void Open_Cover()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        m_Cover_Collider.gameObject.SetActive(false);
        m_Battery.SetActive(true);
    }
}
