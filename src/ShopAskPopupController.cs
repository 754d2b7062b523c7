/*
 * Fills one shared yes/no popup with title, body and button text loaded by index from XmlManager.
 * It stores the caller's callback and opens the popup with a button sound if it is not already
 * open. Each Show_ method differs only in which text entries it loads; the stamina variant also
 * records the tier and its stamina amount. Set_Yes or Set_BuyCoin runs the stored callback, and
 * whichever Show_ method ran last decides which callback that is.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class ShopAskPopupController : MonoBehaviour
{
    /// <summary>
    /// Last shop tier passed to Show_HpAskPopup or Show_StaminaAskPopup.
    /// </summary>
    eShopCoin m_eShopType;
    /// <summary>
    /// Stamina amount of the last stamina tier, set in Show_StaminaAskPopup.
    /// </summary>
    int m_Count;

    [SerializeField] private UI_Popup_Base m_UI_Popup_Base;
    [SerializeField] private UILabel m_Title;
    [SerializeField] private UILabel m_Text;
    [SerializeField] private UILabel m_Yes;
    [SerializeField] private UILabel m_No;

    /// <summary>
    /// Callback for the confirm buttons; every Show_ call replaces it, so a later popup overrides
    /// an earlier one's action.
    /// </summary>
    vv_Handler HandlerFuc;

    public void Show_CoinfailPopup(vv_Handler _handlerFunc)
    {
        // Makes sure the body text's parent object is active before the text is filled.
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eAskPopupCoinFailTitle);
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eAskPopupCoinFailText);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        // If the popup is already open, only the texts and callback change; no sound plays and
        // Show_Popup is not called again.
        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }

    /// <summary>
    /// Does nothing when no callback is stored. The popup state is popped before the callback runs,
    /// so anything the callback opens is not removed by that pop.
    /// </summary>
    public void Set_Yes()
    {
        if (HandlerFuc != null)
        {
            Popup_Close();
            HandlerFuc();
        }
    }

    public void Show_StaminafailPopup(vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eAskPopupStaminaFailTitle);
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eAskPopupStaminaFailText);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Show_MainMenuPopup(vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eAskPopupMainMenuTitle);
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eAskPopupMainMenuText);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }

    /// <summary>
    /// Plays the button sound and pops the top entry of the AndroidButton_Manager state stack, the
    /// same stack PushState feeds.
    /// </summary>
    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        AndroidButton_Manager.GetInstance().PopState();
    }

    /// <summary>
    /// Unlike Set_Yes, this runs the callback first and pops the state even when no callback is
    /// set.
    /// </summary>
    public void Set_BuyCoin()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (HandlerFuc != null)
        {
            HandlerFuc();
        }

        AndroidButton_Manager.GetInstance().PopState();
    }

    public void Show_HpAskPopup(eShopCoin _eShopType, vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        m_eShopType = _eShopType;

        HandlerFuc = _handlerFunc;

        m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eShop_HpBuyTitle);
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eShop_HpBuyText);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Show_StaminaAskPopup(eShopCoin _eShopStamina, vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        m_eShopType = _eShopStamina;

        // Tiers map to 10, 30, 50, 70 and 100 stamina, matching what Shop_Controller grants; any
        // other value leaves m_Count as it was from the last call.
        if (m_eShopType == eShopCoin.eShopStamina_1)        
            m_Count = 10;
        else if (m_eShopType == eShopCoin.eShopStamina_2)
            m_Count = 30;
        else if (m_eShopType == eShopCoin.eShopStamina_3)
            m_Count = 50;
        else if (m_eShopType == eShopCoin.eShopStamina_4)
            m_Count = 70;
        else if (m_eShopType == eShopCoin.eShopStamina_5)
            m_Count = 100;

        HandlerFuc = _handlerFunc;

        m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eShop_StaminaBuyTitle);
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eShop_StaminaBuyText);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Show_ExitPopup(vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        // The exit prompt has no title; only the body text is loaded.
        m_Title.text = string.Empty;
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eExit_Text);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }
}
