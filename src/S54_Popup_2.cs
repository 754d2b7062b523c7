/*
 * A lever socket whose state is read from two objects: empty (both hidden), off, or on. The lever
 * item fits only into the empty socket; it is then removed, the lever shows in the off position,
 * and result 0 is reported. After that, each touch toggles off to on (reporting 1) or on to off
 * (reporting 2), whatever item is in use.
 */
using COMMON;
using UnityEngine;

public class S54_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_LeverOff;
    [SerializeField]
    private GameObject m_LeverOn;

    public void Use_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        // If both objects are active, none of the branches matches and the touch does nothing.
        if (m_LeverOff.activeSelf == false && m_LeverOn.activeSelf == false)
        {
            if (Inventory.Shared.IsUsingItem("c6_s1_item_lever"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_LeverOff.SetActive(true);
                m_SuccessFunc(0);
            }
        }
        else if(m_LeverOff.activeSelf && m_LeverOn.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
            m_LeverOff.SetActive(false);
            m_LeverOn.SetActive(true);
            m_SuccessFunc(1);
        }
        else if (m_LeverOff.activeSelf == false && m_LeverOn.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_LeverOff.SetActive(true);
            m_LeverOn.SetActive(false);
            m_SuccessFunc(2);
        }

    }

}
