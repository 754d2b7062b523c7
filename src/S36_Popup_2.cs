/*
 * Toggles a screen's power button and reports the resulting state through m_SuccessFunc: 1 for
 * off, 0 for on with no video, 2 for on with the video inserted. Using the video item while the
 * power is on switches from no signal to the picture and reports 2. If the video is inserted while
 * the power is off, it is only shown and takes effect at the next power-on.
 */
using UnityEngine;
using COMMON;

public class S36_Popup_2 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Button_On;

    [SerializeField] private GameObject m_Video;

    [SerializeField] private GameObject m_No_Signal;

    [SerializeField] private GameObject m_TV;

    public void Use_Button_On()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

        // Pressing while on turns everything off, whichever picture was showing.
        if (m_Button_On.activeSelf)
        {
            m_Button_On.SetActive(false);

            m_No_Signal.SetActive(false);

            m_TV.SetActive(false);

            m_SuccessFunc.Invoke(1);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

            m_Button_On.SetActive(true);

            // At power-on, the picture depends on whether the video has already been inserted.
            if (m_Video.activeSelf)
            {
                m_TV.SetActive(true);
                m_SuccessFunc.Invoke(2);
            }
            else
            {
                m_No_Signal.SetActive(true);
                m_SuccessFunc.Invoke(0);
            }
        }
    }

    public void Use_Video()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_video"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Video.SetActive(true);

            // With the power off, inserting the video reports nothing until the button is pressed.
            if (m_Button_On.activeSelf)
            {
                m_No_Signal.SetActive(false);
                m_TV.SetActive(true);
                m_SuccessFunc.Invoke(2);
            }
        }
    }
}
