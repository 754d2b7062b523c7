/*
 * When the held item is the one with the id checked below, Set_Item consumes it, shows m_Red and
 * reports index 0; any other held item or no held item does nothing.
 */
using COMMON;
using UnityEngine;

public class S63_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Red;

    public void Set_Item()
    {
        if (Inventory.Shared.IsUsingItem("c6_s10_item_ruby"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Red.SetActive(true);
            m_SuccessFunc(0);
        }
    }
}
