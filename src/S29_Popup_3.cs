/*
 * Swaps the car key from its off object to its on object and holds the shared lock for one second.
 * It then releases the lock, reports success with argument 0 and pops the AndroidButton_Manager
 * state.
 */
using UnityEngine;
using COMMON;

public class S29_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_CarKey_Off;
    [SerializeField]
    private GameObject m_CarKey_On;

    public void Use_Item()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
        
        Common.Shared.m_isPopupAni = true;

        m_CarKey_Off.SetActive(false);
        m_CarKey_On.SetActive(true);

        Invoke("SuccessEnd", 1.0f);
    }

    private void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
