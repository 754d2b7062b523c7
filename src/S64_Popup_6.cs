/*
 * Toggles a card slot. With the card hidden and "c7_s1_item_card" selected, it consumes that item,
 * shows the card and calls m_SuccessFunc(0). With the card shown, it hands the same item back,
 * hides the card and calls m_SuccessFunc(1).
 */
using UnityEngine;
using COMMON;

public class S64_Popup_6 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Card;

    public  void Set_Item()
    {
        if (m_Card.activeSelf == false)
        {
            // Any other selected item, or none, leaves the slot unchanged.
            if (Inventory.Shared.IsUsingItem("c7_s1_item_card"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_Card.SetActive(true);
                m_SuccessFunc(0);
            }
        }
        else
        {
            UI_GetItem.GetInstance().Set_Get_Item("c7_s1_item_card");
            m_Card.SetActive(false);
            m_SuccessFunc(1);
        }
    }
}
