/*
 * Accepts the nail item. Using it removes it from the inventory, marks the popup solved and blocks
 * input. One second later SuccessEnd clears the block, reports 0 and pops the Android button
 * state.
 */
using COMMON;
using UnityEngine;

public class S48_Popup_1 : UI_Popup_Base
{
    
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("c5_s1_item_nail"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_e03);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_IsSuccess = true;
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc.Invoke(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
