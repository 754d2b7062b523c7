using UnityEngine;

/// <summary>
/// The hint screen's controller. When a hint costs more coins than the player has, it offers coins
/// the way the shop does: the coin-fail ask popup, whose Yes opens the shop on the coin tab.
/// </summary>
public class Hint_Controller : MonoBehaviour
{
    [SerializeField] private ShopAskPopupController m_ShopAskPopupController;

    private static Hint_Controller instance = null;

    public static Hint_Controller GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(Hint_Controller)) as Hint_Controller;

            if (null == instance)
                Debug.LogError("Singleton Error");
        }

        return instance;
    }

    public void Select_Button_Buy()
    {
        m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Show_Shop_Coin));
    }

    void Show_Shop_Coin()
    {
        // The ask popup's close has raised the busy flag for its Hide animation; it is lowered to open
        // the shop and raised again until the hide ends, as Shop_Controller.Set_ShowPopup_StmainaTap does.
        COMMON.Common.Shared.m_isPopupAni = false;
        Shop_Controller.GetInstance().Show_Popup();
        COMMON.Common.Shared.m_isPopupAni = true;
        Shop_Controller.GetInstance().Set_CoinTap();
    }
}
