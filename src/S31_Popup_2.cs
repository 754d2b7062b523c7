/*
 * Accepts only the "item_usb" item. The item is consumed, m_Usb is shown and the shared lock is
 * held for one second. SuccessEnd then plays a sound, releases the lock, reports success with
 * argument 0 and pops the AndroidButton_Manager state.
 */
using UnityEngine;
using COMMON;

public class S31_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Usb;

    public void Use_Item()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("item_usb"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Usb.SetActive(true);

            Common.Shared.m_isPopupAni = true;

            Invoke("SuccessEnd", 1.0f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
