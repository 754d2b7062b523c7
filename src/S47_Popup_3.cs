/*
 * Accepts the battery item. When the battery is the item in use, the popup removes it from the
 * inventory, shows the battery and reports result 0 through m_SuccessFunc.
 */
using COMMON;
using UnityEngine;

public class S47_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Battery = null;

    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("c4_s11_item_battery"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Battery.SetActive(true);
            m_SuccessFunc.Invoke(0);
        }
    }
}
