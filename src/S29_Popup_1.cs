/*
 * Consumes the held item when it matches the required id. It then shows the number plate, fires
 * its "_Show" trigger and reports success through the inherited callback with argument 0.
 */
using UnityEngine;
using COMMON;

public class S29_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private Animator m_numberplate;
    
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("c3_s1_item_mb41"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_numberplate.gameObject.SetActive(true);
            m_numberplate.SetTrigger("_Show");

            m_SuccessFunc(0);
        }
    }
}
