/*
 * Drives Shop_Controller through opening, tab switching, HP and stamina purchases with coins, paid
 * coin packs and the free video reward, in both the stage-select and the in-game setup. MakeShop
 * builds the objects the shop reads, keeps the labels, toggles and popups it asserts on in
 * instance fields, then runs one frame. Each test resets global state before MakeShop. Coin
 * purchases are confirmed through the shared ask popup's Set_Yes, and frames are run afterwards so
 * popup animations can finish.
 */
using Ads;
using Billing;
using COMMON;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// These are handles kept from MakeShop for assertions. xUnit creates a fresh instance per
    /// test, so they never carry over between tests.
    /// </summary>
    private Shop_Controller m_Shop;
    private Shop_Popup m_ShopPopup;
    private ShopAskPopupController m_Ask;
    private UI_Popup_Base m_AskPopup;
    private UILabel m_AskTitle, m_Coin, m_HpPrice, m_PopupCoin, m_PopupStamina, m_ShopStamina, m_ShopHp;
    private UIToggle m_TabHp, m_TabCoin, m_TabStamina;
    private GameObject m_FreeOn, m_FreeOff, m_Loading;

    private static UILabel Label(string _name, string _text = "")
    {
        return TestHelpers.Make<UILabel>(_name, c => c.text = _text);
    }

    /// <summary>
    /// Creates the popup hidden, so a true activeSelf after a call shows that the call opened it.
    /// </summary>
    private static T Popup<T>(string _name, System.Action<T> _fill) where T : UI_Popup_Base
    {
        T t_Popup = TestHelpers.Make<T>(_name, _fill);
        t_Popup.gameObject.AddComponent<Animator>();
        t_Popup.gameObject.SetActive(false);
        return t_Popup;
    }

    /// <summary>
    /// The shop as the stage-select scene holds it, or as the game scene does (with the in-game
    /// frame a popup needs there), then its first frame.
    /// </summary>
    private void MakeShop(bool _inGame = false)
    {
        // The in-game branch builds a camera with ProCamera2D and InGame_CameraController, an
        // inventory with an InvenPanel child and the right-top menu, then wires InGameManager to
        // the camera controller and inventory.
        if (_inGame)
        {
            GameObject t_Camera = new GameObject("Camera");
            t_Camera.AddComponent<Camera>();
            t_Camera.AddComponent<ProCamera2D>();
            InGame_CameraController t_CameraController = t_Camera.AddComponent<InGame_CameraController>();
            Inventory t_Inventory = TestHelpers.Make<Inventory>("Inventory");
            new GameObject("InvenPanel").transform.SetParent(t_Inventory.transform, false);
            TestHelpers.Make<RightTop_Menu>("RightTop", c => c.Set("m_Menu", new GameObject("Menu")).Set("m_Close", new GameObject("Close")));
            TestHelpers.Make<InGameManager>("InGameManager", c => c.Set("m_Inventory", t_Inventory).Set("m_InGame_CameraController", t_CameraController));
        }
        else
        {
            // m_ShopStamina is assigned only in this stage-select branch, so in-game tests read
            // m_PopupStamina instead.
            TestHelpers.Make<StageSelectManager>("StageSelectManager");
            TestHelpers.Make<Menu_Stamina>("Stamina", c => c.Set("m_Text_Count", Label("StaminaCount")).Set("m_Text_Time", Label("StaminaTime"))
                .Set("m_Gage", TestHelpers.Make<UI2DSprite>("Gage")).Set("m_MinusCount", Label("Minus"))
                .Set("m_Shop_Text_Count", m_ShopStamina = Label("ShopStaminaCount")).Set("m_Shop_Text_Time", Label("ShopStaminaTime"))
                .Set("m_Shop_Gage", TestHelpers.Make<UI2DSprite>("ShopGage")));
        }
        TestHelpers.Make<Menu_Hp>("Hp", c => c.Set("m_Text_Count", Label("HpCount")).Set("m_Shop_Text_Count", m_ShopHp = Label("ShopHpCount")));

        GameObject t_TextRow = new GameObject("TextRow");
        m_AskPopup = Popup<UI_Popup_Base>("AskPopup", null);
        m_Ask = TestHelpers.Make<ShopAskPopupController>("Ask", c => c.Set("m_UI_Popup_Base", m_AskPopup).Set("m_Title", m_AskTitle = Label("AskTitle"))
            .Set("m_Text", TestHelpers.Make<UILabel>("Text", null, t_TextRow.transform)).Set("m_Yes", Label("Yes")).Set("m_No", Label("No")));
        m_ShopPopup = Popup<Shop_Popup>("ShopPopup", c => c.Set("m_Text_Coin", m_PopupCoin = Label("PopupCoin"))
            .Set("m_Text_Stamina", m_PopupStamina = Label("PopupStamina")).Set("m_Text_Time", Label("PopupTime"))
            .Set("m_Gage", TestHelpers.Make<UI2DSprite>("PopupGage")).Set("m_Title", Label("ShopTitle")));
        // HpPrice starts as "300", but opening with 7 HP shows "390", so the shown price is
        // recomputed on open.
        m_Shop = TestHelpers.Make<Shop_Controller>("Shop", c => c.Set("m_ShopPopup", m_ShopPopup).Set("m_ShopAskPopupController", m_Ask)
            .Set("m_Coin", m_Coin = Label("Coin")).Set("m_Hp_Price", m_HpPrice = Label("HpPrice", "300"))
            .Set("m_Toggle_Hp", m_TabHp = TestHelpers.Make<UIToggle>("TabHp")).Set("m_Toggle_Coin", m_TabCoin = TestHelpers.Make<UIToggle>("TabCoin"))
            .Set("m_Toggle_Stmaina", m_TabStamina = TestHelpers.Make<UIToggle>("TabStamina"))
            .Set("m_FreeCoin_On", m_FreeOn = new GameObject("FreeOn")).Set("m_FreeCoin_Off", m_FreeOff = new GameObject("FreeOff"))
            .Set("m_BuyLoading", m_Loading = new GameObject("Loading")));
        // The purchase loading cover starts hidden, so the coin-pack test can see it appear and
        // drop.
        m_Loading.SetActive(false);
        TestHelpers.Run(0.1f);
    }

    [Fact]
    public void OpeningShowsTotalsTheAskedTabAndTheFreeCoinButton()
    {
        TestHelpers.Reset();
        UserData.coin = 120;
        UserData.hp = 7;
        UserData.stamina = 40;
        MakeShop();

        m_Shop.Show_Popup();
        Assert.True(m_ShopPopup.gameObject.activeSelf);
        Assert.Equal("120", m_Coin.text);
        // Stamina is shown against a maximum of 100.
        Assert.Equal("40/100", m_ShopStamina.text);
        Assert.Equal("7", m_ShopHp.text);
        Assert.Equal("390", m_HpPrice.text);
        Assert.True(m_FreeOn.activeSelf);
        Assert.False(m_FreeOff.activeSelf);

        m_Shop.Set_StmainaTap();
        Assert.True(m_TabStamina.value);
        m_Shop.Set_HpTap();
        Assert.True(m_TabHp.value);
        m_Shop.Set_CoinTap();
        Assert.True(m_TabCoin.value);
    }

    [Fact]
    public void BuyingHpTakesTheShownPriceAndRaisesIt()
    {
        TestHelpers.Reset();
        UserData.coin = 500;
        UserData.hp = 7;
        MakeShop();
        m_Shop.Show_Popup();

        m_Shop.Buy_Hp();
        Assert.True(m_AskPopup.gameObject.activeSelf);
        // One purchase takes the shown 390 coins (500 - 390 = 110), adds 2 HP (7 to 9) and raises
        // the price by 90 to 480.
        m_Ask.Set_Yes();
        Assert.Equal(110, UserData.coin);
        Assert.Equal(9, UserData.hp);
        Assert.Equal("480", m_HpPrice.text);
        TestHelpers.Run(0.5f);

        // 110 coins is below 480, so the ask popup shows the index 3 text. Yes then switches to
        // the coin tab and spends nothing.
        m_Shop.Buy_Hp();
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex(3), m_AskTitle.text);
        m_Ask.Set_Yes();
        Assert.Equal(110, UserData.coin);
        Assert.True(m_TabCoin.value);
    }

    [Fact]
    public void BuyingStaminaTakesEachPacksPriceOrAsksForCoins()
    {
        TestHelpers.Reset();
        UserData.stamina = 0;
        MakeShop();
        m_Shop.Show_Popup();

        // Every pack costs 4.5 coins per stamina point: 45/10, 135/30, 225/50, 315/70 and 450/100.
        // Setting coins to price + 1 leaves exactly 1, which proves the exact price was taken.
        // Stamina climbs from 0 to 260, so purchases are not capped at the shown 100.
        int[] t_Price = { 45, 135, 225, 315, 450 };
        int[] t_Add = { 10, 30, 50, 70, 100 };
        for (int i = 0; i < 5; i++)
        {
            UserData.coin = t_Price[i] + 1;
            int t_Stamina = UserData.stamina;
            // SendMessage reaches Set_BuyStamina_1 to Set_BuyStamina_5 by name, so one loop covers
            // all five packs.
            m_Shop.SendMessage("Set_BuyStamina_" + (i + 1));
            m_Ask.Set_Yes();
            TestHelpers.Run(0.5f);
            Assert.Equal(1, UserData.coin);
            Assert.Equal(t_Stamina + t_Add[i], UserData.stamina);
        }

        // 44 coins is one short of the cheapest pack. Instead of answering the ask, the test pops
        // one AndroidButton_Manager state, closes the shop and waits for it to become inactive.
        UserData.coin = 44;
        m_Shop.Set_BuyStamina_1();
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex(3), m_AskTitle.text);
        AndroidButton_Manager.GetInstance().PopState();
        m_Shop.Popup_Close();
        TestHelpers.Run(0.5f);
        Assert.False(m_ShopPopup.gameObject.activeSelf);

        // Short of stamina: Yes opens the shop on the stamina tab.
        m_Shop.Set_StaminaFailAskPopup();
        // Yes on the index 16 ask reopens the shop on the stamina tab without spending coins.
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex(16), m_AskTitle.text);
        m_Ask.Set_Yes();
        TestHelpers.Run(0.5f);
        Assert.True(m_ShopPopup.gameObject.activeSelf);
        Assert.True(m_TabStamina.value);
        Assert.Equal(44, UserData.coin);
    }

    [Fact]
    public void CoinPacksPayOnlyWhenTheStoreAnswersPaid()
    {
        TestHelpers.Reset();
        MakeShop();
        m_Shop.Show_Popup();

        // Without a paid answer, the loading cover shows while waiting, drops after a frame and
        // grants nothing.
        m_Shop.Set_BuyCoin_1();
        Assert.True(m_Loading.activeSelf);
        TestHelpers.Run(0.1f);
        Assert.False(m_Loading.activeSelf);
        Assert.Equal(0, UserData.coin);

        // Each pack from 1 to 6 grants its amount only after AnswerNextPaid.
        int[] t_Coins = { 100, 330, 600, 1200, 2000, 5000 };
        for (int i = 0; i < 6; i++)
        {
            UserData.coin = 0;
            BillingService.AnswerNextPaid();
            m_Shop.SendMessage("Set_BuyCoin_" + (i + 1));
            TestHelpers.Run(0.1f);
            Assert.Equal(t_Coins[i], UserData.coin);
            Assert.False(m_Loading.activeSelf);
        }
    }

    [Fact]
    public void FreeCoinsComeAfterTheVideo()
    {
        TestHelpers.Reset();
        MakeShop();
        m_Shop.Show_Popup();

        // The free button swaps to its off state at once and comes back on only after the reward
        // is paid.
        m_Shop.Set_BuyCoin_Free();
        Assert.False(m_FreeOn.activeSelf);
        Assert.True(m_FreeOff.activeSelf);

        // After the video length plus a margin, coins go from 0 to one of 10, 20 or 30, and the
        // label matches.
        TestHelpers.Run(AdNetwork.VideoLength + 1.1f);
        Assert.Contains(UserData.coin, new[] { 10, 20, 30 });
        Assert.Equal(UserData.coin.ToString(), m_Coin.text);
        Assert.True(m_FreeOn.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Fact]
    public void InGameShopLabelsFollowEveryChange()
    {
        TestHelpers.Reset();
        MakeShop(true);
        InGameManager.GetInstance().Show_ShopPopup();
        TestHelpers.Run(0.1f);
        Assert.True(m_TabCoin.value);

        // No frame runs between these assignments and the asserts, so setting UserData updates
        // every label immediately.
        UserData.coin = 77;
        UserData.stamina = 33;
        UserData.hp = 11;
        Assert.Equal("77", m_PopupCoin.text);
        Assert.Equal("77", m_Coin.text);
        Assert.Equal("33/100", m_PopupStamina.text);
        Assert.Equal("11", m_ShopHp.text);
    }

    [Fact]
    public void InGameShopFirstOpenCatchesUpEveryStaminaPoint()
    {
        TestHelpers.Reset();
        UserData.stamina = 50;
        // The stamina timestamp is 250 seconds in the past. On first open, three points are caught
        // up (50 to 53) and the popup label shows the same value.
        DataManager.Shard.Save_Data("Stamina_Time", System.DateTime.Now.AddSeconds(-250).Ticks.ToString());
        MakeShop(true);
        InGameManager.GetInstance().Show_ShopPopup();
        TestHelpers.Run(0.1f);
        Assert.Equal(53, UserData.stamina);
        Assert.Equal("53/100", m_PopupStamina.text);
    }
}
