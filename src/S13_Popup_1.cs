/*
 * When the item in use matches the nipper name, disables this popup's collider, passes the item's
 * name to TouchController, runs the success callback and shows the red key object.
 */
using UnityEngine;
using COMMON;
using ManagerScene;

public class S13_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private Collider2D m_Collider2D;
    [SerializeField]
    private GameObject m_RedKeyObj;
    public void Use_Nipper()
    {
        if (Inventory.Shared.IsUsingItem("c1_s13_item_nipper"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
            m_Collider2D.enabled = false;
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_SuccessFunc(0);
            m_RedKeyObj.SetActive(true);
        }
    }
}
