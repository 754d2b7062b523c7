/*
 * When the item in use matches the driver name and no animation is running, hides the lock and
 * blocks input through the shared flag. One second later SuccessEnd plays a sound, clears the
 * flag, runs the success callback and pops the popup state.
 */
using UnityEngine;
using COMMON;
using ManagerScene;

public class S13_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lock;

    public void Use_Key()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c1_s13_item_driver"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            m_Lock.SetActive(false);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Common.Shared.m_isPopupAni = true;

            Invoke("SuccessEnd", 1f);
        }
    }

    void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
