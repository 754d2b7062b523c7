/*
 * When the item in use matches the red key name and no animation is running, swaps the lock object
 * for the unlocked one, removes the item from the inventory and blocks input through the shared
 * flag. One second later SuccessEnd plays a sound, clears the flag, runs the success callback and
 * pops the popup state.
 */
using UnityEngine;
using COMMON;
using ManagerScene;

public class S13_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lock;
    [SerializeField]
    private GameObject m_UnLock;

    public void Use_Key()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c1_s13_item_key_R"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
            m_Lock.SetActive(false);
            m_UnLock.SetActive(true);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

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
