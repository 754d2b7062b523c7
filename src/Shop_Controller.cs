/*
 * Runs the shop popup. It keeps the coin label in sync with UserData and sells hp upgrades and
 * stamina packs for coins through ShopAskPopupController. It starts real-money coin purchases
 * through IAPManager and a free-coin reward video through AdsManager. The shared
 * COMMON.Common.Shared.m_isPopupAni flag acts as a lock: the coin purchase buttons return at once
 * while it is set. Coin-for-item purchases take two steps: a Buy or Set_ method checks the balance
 * and opens the confirm popup with the matching Complete_ method as its callback, and only that
 * callback spends the coins.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Spine.Unity;
using COMMON;

public class Shop_Controller : MonoBehaviour
{
    [SerializeField] private UI_Popup_Base m_ShopPopup;
    [SerializeField] private ShopAskPopupController m_ShopAskPopupController;
    [SerializeField] private UILabel m_Coin;
    [SerializeField] private UILabel m_Hp_Price;
    [SerializeField] private UIToggle m_Toggle_Hp;
    [SerializeField] private UIToggle m_Toggle_Coin;
    [SerializeField] private UIToggle m_Toggle_Stmaina;
    [SerializeField] private GameObject m_FreeCoin_On;
    [SerializeField] private GameObject m_FreeCoin_Off;

    [SerializeField] private GameObject m_FreeCoin_Sub_On;
    [SerializeField] private GameObject m_FreeCoin_Sub_Off;

    [SerializeField] private GameObject m_Spine_FreeCoin;

    [SerializeField] private GameObject m_BuyLoading;

    private List<Hint> m_HintList = new List<Hint>();
    
    private static Shop_Controller instance = null;
    /// <summary>
    /// Caches the scene instance found on first call; logs an error and returns null if the scene
    /// has none.
    /// </summary>
    public static Shop_Controller GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(Shop_Controller)) as Shop_Controller;

            if (null == instance)
                Debug.LogError("Singleton Error");
        }

        return instance;
    }

    // Use this for initialization
    void Start()
    {
        // Set_Coin is registered with UserData's coin-count handlers, then run once so the label
        // is right before the first change.
        UserData.RegisterCoinCountHandler(new vv_Handler(Set_Coin), false);
        Set_Coin();

        // The hp price grows by 90 for every two hp above 5, using integer division: hp 5 gives
        // 300, hp 7 gives 390, hp 8 still 390, hp 9 gives 480.
        m_Hp_Price.text = (300 + (90 * ((UserData.hp - 5) / 2))).ToString();
    }

    public void Set_Coin()
    {
        m_Coin.text = UserData.coin.ToString();
    }

    public void Show_Popup()
    {
        m_ShopPopup.Show_Popup();

        // The free-coin buttons reflect whether a reward video is ready when the shop opens. Only
        // m_FreeCoin_Sub_On is null-checked, so if it is assigned, m_FreeCoin_Sub_Off must be
        // assigned too; m_Spine_FreeCoin is optional.
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);
            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
                m_Spine_FreeCoin.SetActive(true);
        }
        else
        {
            m_FreeCoin_On.SetActive(false);
            m_FreeCoin_Off.SetActive(true); 
            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(false);
                m_FreeCoin_Sub_Off.SetActive(true);
            }

            if (m_Spine_FreeCoin != null)
                m_Spine_FreeCoin.SetActive(false);
        }
    }

    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        AndroidButton_Manager.GetInstance().PopState();
    }

    public void Tap_Coin()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    public void Buy_Hp()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // The price is parsed back from the label, so the label text holds the current hp price;
        // with too few coins the coin-fail popup opens, and confirming it selects the coin tab.
        if (UserData.coin >= int.Parse(m_Hp_Price.text))
            m_ShopAskPopupController.Show_HpAskPopup(eShopCoin.eShopHp, new vv_Handler(Complete_BuyHp));
        else
            m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Set_CoinTap));
    }

    public void Complete_BuyHp()
    {
        // Spends the shown price, adds 2 hp, then reprices: with hp 5 this spends 300, leaves hp
        // at 7 and sets the label to 390.
        UserData.coin -= int.Parse(m_Hp_Price.text);
        UserData.hp += 2;

        m_Hp_Price.text = (300 + (90 * ((UserData.hp - 5) / 2))).ToString();
    }

    /// <summary>
    /// Hides the free-coin button and asks for the video; the coins are granted later in
    /// Complete_BuyCoin_Free.
    /// </summary>
    public void Set_BuyCoin_Free()
    {
        // Nothing happens while the shared lock is set or when no video is loaded.
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(false);
            m_FreeCoin_Off.SetActive(true);
            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(false);
                m_FreeCoin_Sub_Off.SetActive(true);
            }

            if (m_Spine_FreeCoin != null)
                m_Spine_FreeCoin.SetActive(false);

            AdsManager.GetInstance().ShowRewardAd(eRewardVideoType.eVideo_Inapp_Shop);
        }
    }

    public void Complete_BuyCoin_Free()
    {
        // Locks the purchase buttons for the one-second delay before Get_FreeCoin grants the
        // reward.
        COMMON.Common.Shared.m_isPopupAni = true;

        Invoke("Get_FreeCoin", 1.0f);
    }

    void Get_FreeCoin()
    {
        // Random.Range with ints excludes the upper bound, so this grants 10, 20 or 30 coins.
        UserData.coin += 10 * UnityEngine.Random.Range(1, 4);

        // The buttons turn back on only if another video is already loaded; otherwise they stay
        // off until Set_Ready_VideoCoin.
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);
            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
                m_Spine_FreeCoin.SetActive(true);
        }

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Only ever switches the free-coin buttons on, and only when a video is loaded; it never turns
    /// them off.
    /// </summary>
    public void Set_Ready_VideoCoin()
    {
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);
            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
                m_Spine_FreeCoin.SetActive(true);
        }
    }

    public void Set_BuyCoin_1()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // Show_BuyLoading sets the lock, so further purchase taps are ignored until
        // Complete_BuyCoin_1 calls Hide_BuyLoading.
        Show_BuyLoading();

        IAPManager.GetInstance().Buy_Coin_1();
    }

    public void Complete_BuyCoin_1()
    {
        // Package 1 grants 100 coins; packages 2 to 6 grant 330, 600, 1200, 2000 and 5000.
        UserData.coin += 100;

        Hide_BuyLoading();
    }

    public void Set_BuyCoin_2()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        Show_BuyLoading();

        IAPManager.GetInstance().Buy_Coin_2();
    }

    public void Complete_BuyCoin_2()
    {
        UserData.coin += 330;

        Hide_BuyLoading();
    }

    public void Set_BuyCoin_3()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        Show_BuyLoading();

        IAPManager.GetInstance().Buy_Coin_3();
    }

    public void Complete_BuyCoin_3()
    {
        UserData.coin += 600;

        Hide_BuyLoading();
    }

    public void Set_BuyCoin_4()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        Show_BuyLoading();

        IAPManager.GetInstance().Buy_Coin_4();
    }

    public void Complete_BuyCoin_4()
    {
        UserData.coin += 1200;

        Hide_BuyLoading();
    }

    public void Set_BuyCoin_5()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        Show_BuyLoading();

        IAPManager.GetInstance().Buy_Coin_5();
    }

    public void Complete_BuyCoin_5()
    {
        UserData.coin += 2000;

        Hide_BuyLoading();
    }

    public void Set_BuyCoin_6()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        Show_BuyLoading();

        IAPManager.GetInstance().Buy_Coin_6();
    } 

    public void Complete_BuyCoin_6()
    {
        UserData.coin += 5000;

        Hide_BuyLoading();
    }

    public void Set_BuyStamina_1()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // Every stamina pack costs 4.5 coins per stamina point: 45 for 10, 135 for 30, 225 for 50,
        // 315 for 70, 450 for 100. The balance is checked when the popup opens; the Complete_
        // callback subtracts the price without checking again.
        if (UserData.coin >= 45)
            m_ShopAskPopupController.Show_StaminaAskPopup(eShopCoin.eShopStamina_1, new vv_Handler(Complete_BuyStamina_1));
        else
            m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Set_CoinTap));
    }

    public void Complete_BuyStamina_1()
    {
        UserData.coin -= 45;
        UserData.stamina += 10;
    }

    public void Set_BuyStamina_2()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 135)
            m_ShopAskPopupController.Show_StaminaAskPopup(eShopCoin.eShopStamina_2, new vv_Handler(Complete_BuyStamina_2));
        else
            m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Set_CoinTap));
    }

    public void Complete_BuyStamina_2()
    {
        UserData.coin -= 135;
        UserData.stamina += 30;
    }

    public void Set_BuyStamina_3()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 225)
            m_ShopAskPopupController.Show_StaminaAskPopup(eShopCoin.eShopStamina_3, new vv_Handler(Complete_BuyStamina_3));
        else
            m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Set_CoinTap));
    }

    public void Complete_BuyStamina_3()
    {
        UserData.coin -= 225;
        UserData.stamina += 50;
    }

    public void Set_BuyStamina_4()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 315)
            m_ShopAskPopupController.Show_StaminaAskPopup(eShopCoin.eShopStamina_4, new vv_Handler(Complete_BuyStamina_4));
        else
            m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Set_CoinTap));
    }

    public void Complete_BuyStamina_4()
    {
        UserData.coin -= 315;
        UserData.stamina += 70;
    }

    public void Set_BuyStamina_5()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 450)
            m_ShopAskPopupController.Show_StaminaAskPopup(eShopCoin.eShopStamina_5, new vv_Handler(Complete_BuyStamina_5));
        else
            m_ShopAskPopupController.Show_CoinfailPopup(new vv_Handler(Set_CoinTap));
    }

    public void Complete_BuyStamina_5()
    {
        UserData.coin -= 450;
        UserData.stamina += 100;
    }

    public void Set_HpTap()
    {
        m_Toggle_Hp.value = true;
    }

    /// <summary>
    /// Set_CoinTap is the confirm callback of every coin-fail popup opened here.
    /// </summary>
    public void Set_CoinTap()
    {
        m_Toggle_Coin.value = true;
    }

    public void Set_StmainaTap()
    {
        m_Toggle_Stmaina.value = true;
    }

    public void Set_ShowPopup_StmainaTap()
    {
        // The lock is cleared around Show_Popup and then set again, so the coin purchase buttons
        // stay blocked after this returns until something clears the flag.
        COMMON.Common.Shared.m_isPopupAni = false;

        Show_Popup();

        COMMON.Common.Shared.m_isPopupAni = true;

        m_Toggle_Stmaina.value = true;
    }

    public void Set_StaminaFailAskPopup()
    {
        // Confirming the stamina-fail popup opens the shop on the stamina tab.
        m_ShopAskPopupController.Show_StaminafailPopup(new vv_Handler(Set_ShowPopup_StmainaTap));
    }

    public void Button_Sound()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    public void Show_BuyLoading()
    {
        // Sets the shared lock together with the loading overlay; Hide_BuyLoading reverses both.
        COMMON.Common.Shared.m_isPopupAni = true;
        m_BuyLoading.SetActive(true);
    }

    public void Hide_BuyLoading()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        m_BuyLoading.SetActive(false);
    }
}
