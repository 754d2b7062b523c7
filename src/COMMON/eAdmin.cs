/*
 * Defines shared value types for the COMMON namespace: keys for shop items and localized text, and
 * a per-stage record of flags plus a stamina figure. The enums use implicit numbering, so their
 * integer values follow declaration order.
 */
namespace COMMON
{
    /// <summary>
    /// The values run from 0 to 12 in order, so eShopCoin_Free is 6 and eShopHp is 12. Inserting a
    /// member shifts every later value.
    /// </summary>
    public enum eShopCoin
    {
        eShopCoin_1,
        eShopCoin_2,
        eShopCoin_3,
        eShopCoin_4,
        eShopCoin_5,
        eShopCoin_6,
        eShopCoin_Free,
        eShopStamina_1,
        eShopStamina_2,
        eShopStamina_3,
        eShopStamina_4,
        eShopStamina_5,
        eShopHp
    }

    /// <summary>
    /// There are forty members, numbered 0 to 39. The trailing comma after the last member is
    /// allowed.
    /// </summary>
    public enum eTextData
    {
        eHintAskPopupTitle,
        eHintAskPopupText,
        eClearHintAskPopupText,
        eAskPopupCoinFailTitle,
        eAskPopupCoinFailText,
        eGodHandAskPopupTitle,
        eGodHandAskPopupText,
        eShop_Title,
        eSetting_Title,
        eSetting_BGM,
        eSetting_SE,
        eSetting_LanguageTitle,
        eSetting_Privacy,
        eSetting_Service,
        eSetting_CantactUs,
        eButton_StageStart, 
        eAskPopupStaminaFailTitle,
        eAskPopupStaminaFailText,
        ePause_Title,
        ePause_MainMenu,
        eAskPopupMainMenuTitle,
        eAskPopupMainMenuText,
        eShop_StaminaBuyTitle,
        eShop_StaminaBuyText,
        eShop_HpBuyTitle,
        eShop_HpBuyText,
        eExit_Text,
        eReview_Text,
        ePermission_Title,
        ePermission_Text,
        ePermission_Fail,
        eUserID,
        eContactUsCheckButton,
        eContactUsPopup_Success_Title,
        eContactUsPopup_Success_Text,
        eContactUsPopup_Fail_Title,
        eContactUsPopup_Fail_Text,
        eText_Reward_Success_Text,
        eText_Reward_Failed_Text,
        eText_Network_Failed_Text,
        
    }

    public enum eTextButtonData
    {
        eYesNoAskPopup,

    }


    /// <summary>
    /// As a struct it is copied on assignment, so changing a copy does not change the original. Its
    /// default value has every flag false and m_Stamina 0.
    /// </summary>
    public struct st_StageData
    {
        public bool m_IsOpen;
        public bool m_IsClear;
        public bool m_IsSecret;
        public bool m_IsGetSecret;
        public bool m_IsBox;
        public int m_Stamina;
    }
}
