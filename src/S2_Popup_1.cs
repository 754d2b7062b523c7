/*
 * A one-step lock popup. Use_Lock is ignored while the shared lock is set. Otherwise it plays a
 * sound, reports success, swaps the locked sprite for the open one and holds the lock for one
 * second, until SuccessEnd releases it and pops the back-button state.
 */
using COMMON;
using UnityEngine;
using UnityEngine.SceneManagement;

public class S2_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lock_0 = null;
    [SerializeField]
    private GameObject m_Lock_1 = null;
    
    public void Use_Lock()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

        m_SuccessFunc(0);

        m_Lock_0.SetActive(false);
        m_Lock_1.SetActive(true);

        COMMON.Common.Shared.m_isPopupAni = true;
        Invoke("SuccessEnd", 1.0f);

    }

    private void SuccessEnd()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }

}
