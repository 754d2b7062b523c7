/*
 * Handles using the book item on this popup: if it is the item in use, it plays two sounds,
 * consumes it, reveals m_Book, marks success and locks popup input. One second later SuccessEnd
 * unlocks, pops the back-button state and reports 0.
 */
using UnityEngine;
using COMMON;
using Common = COMMON.Common;

public class S52_Popup_5 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Book;

    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("c5_s5_item_book"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Book.SetActive(true);
            m_IsSuccess = true;
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }

    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(0);
    }
}
