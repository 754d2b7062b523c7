/*
 * Tests for the in-game hint buttons, the right-top menu with its god-hand popup, and the two
 * tutorials. Each is built from plain objects whose private fields are filled through TestHelpers,
 * then run by advancing game time. MakeHint builds one hint button for a stage and index and lets
 * its Start run. MakeMenu builds the menu with its ask popup, Puzzle makes a hidden popup tagged
 * as a puzzle, and InGame builds enough of the in-game scene for the menu and the stage 1
 * tutorial. The fields hold what MakeMenu and InGame build; xUnit makes a new instance for each
 * test, so they never carry over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using Ads;
using COMMON;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class HintTests
{
    RightTop_Menu m_Menu;
    HintAskPopupController m_Ask;
    UI_Popup_Base m_AskPopup;
    InGameManager m_Manager;
    InGameStartAni m_StartAni;
    TutorialController m_Tutorial;

    /// <summary>
    /// Gives an inactive object, for parts that start hidden and that the code under test shows.
    /// </summary>
    static GameObject Hidden(string _name)
    {
        GameObject t_Object = new GameObject(_name);
        t_Object.SetActive(false);
        return t_Object;
    }

    static T Hidden<T>(string _name, System.Action<T> _fill = null) where T : Component
    {
        // The component is deactivated only after Make has returned it with its fields filled.
        T t_Component = TestHelpers.Make<T>(_name, _fill);
        t_Component.gameObject.SetActive(false);
        return t_Component;
    }

    /// <summary>
    /// Reads a private GameObject field of the component and reports whether that object itself is
    /// active.
    /// </summary>
    static bool Shown(Component _owner, string _field) { return TestHelpers.Get<GameObject>(_owner, _field).activeSelf; }

    static string Text(eTextData _key) { return XmlManager.GetInstance().LoadAskPopupDataByIndex((int)_key); }

    /// <summary>A hint button of the hint popup, for hint _index of the stage being played, after its Start.</summary>
    static Hint MakeHint(int _stage, int _index)
    {
        // The stage is set first, because the hint reads the played stage when it starts.
        InGameManager.CurStage = _stage;
        Transform t_Buy = new GameObject("Button_Buy").transform;
        // The buy button starts at x -120, so a test can see whether Start moves it to 0.
        t_Buy.localPosition = new Vector3(-120, -60, 0);
        Hint t_Hint = TestHelpers.Make<Hint>("Hint_" + _index, h => h.Set("m_Index", _index)
            .Set("m_Lock", new GameObject("Lock")).Set("m_Open", Hidden("Open")).Set("m_Button_Buy", t_Buy).Set("m_Button_FreeVideo", new GameObject("FreeVideo"))
            .Set("m_ScrollViewPanel", TestHelpers.Make<UIPanel>()).Set("m_Text", TestHelpers.Make<UILabel>())
            .Set("m_TextCollider", TestHelpers.Make<BoxCollider2D>(null, c => c.enabled = false))
            .Set("m_Button_Buy_Obj", new GameObject("Buy")).Set("m_Button_YesNo_Obj", Hidden("YesNo"))
            .Set("m_PriceList", new List<UI2DSprite> { TestHelpers.Make<UI2DSprite>(), TestHelpers.Make<UI2DSprite>() })
            .Set("m_PriceSprite_List", Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("num_" + i)).ToList()));
        // One short frame lets the hint's Start run before the hint is returned.
        TestHelpers.Run(0.02f);
        return t_Hint;
    }

    static IEnumerable<string> Digits(Hint _hint)
    {
        // Gives one entry per price digit slot: the sprite name when the slot is shown, null when
        // it is hidden.
        return TestHelpers.Get<List<UI2DSprite>>(_hint, "m_PriceList").Select(s => s.gameObject.activeSelf ? s.sprite2D.name : null);
    }

    /// <summary>The right-top menu with its god-hand ask popup.</summary>
    void MakeMenu()
    {
        m_AskPopup = Hidden<UI_Popup_Base>("HintAskPopup", p => p.gameObject.AddComponent<Animator>());
        m_Ask = TestHelpers.Make<HintAskPopupController>("HintAskPopupController", c => c.Set("m_UI_Popup_Base", m_AskPopup)
            .Set("m_Title", TestHelpers.Make<UILabel>()).Set("m_Text", TestHelpers.Make<UILabel>()).Set("m_Yes", TestHelpers.Make<UILabel>()).Set("m_No", TestHelpers.Make<UILabel>()));
        m_Menu = TestHelpers.Make<RightTop_Menu>("RightTop_Menu", m =>
        {
            // Menu, Hint and GodHandOff start shown, while Close, GodHandOn and GodHandOnFree
            // start hidden, which is the state with no puzzle open.
            m.m_Menu = new GameObject("Menu"); m.m_Close = Hidden("Close"); m.m_Hint = new GameObject("Hint");
            m.m_GodHandOff = new GameObject("GodHandOff"); m.m_GodHandOn = Hidden("GodHandOn"); m.m_GodHandOnFree = Hidden("GodHandOnFree");
            m.m_HintAskPopupController = m_Ask;
        });
    }

    static T Puzzle<T>(System.Action<T> _fill = null) where T : UI_Popup_Base
    {
        T t_Puzzle = Hidden<T>("Puzzle", p => { p.gameObject.AddComponent<Animator>(); p.m_IsPuzzlePopup = true; _fill?.Invoke(p); });
        t_Puzzle.tag = "PuzzlePopup";
        return t_Puzzle;
    }

    /// <summary>
    /// "Scene_InGame" for a stage, as far as the menu and the tutorial need it: camera, touch,
    /// inventory, manager, start animation, right-top menu and the stage 1 tutorial; the host then
    /// ends the start animation.
    /// </summary>
    void InGame(int _stage)
    {
        Common.Shared.m_SelectStage = _stage;
        GameObject t_Camera = Hidden("Main Camera");
        t_Camera.tag = "MainCamera";
        t_Camera.AddComponent<Camera>();
        t_Camera.AddComponent<ProCamera2D>();
        InGame_CameraController t_CameraController = t_Camera.AddComponent<InGame_CameraController>();
        // The camera is activated only once all three components are on it.
        t_Camera.SetActive(true);
        TestHelpers.Make<TouchController>("TouchController", t =>
        {
            t.m_Touch = TestHelpers.Make<SkeletonAnimation>("Touch").transform;
            t.m_Touch_UseItem = Hidden<Animator>("Touch_UseItem", a => a.gameObject.AddComponent<SpriteRenderer>());
            t.m_InGame_CameraController = t_CameraController;
        });
        Inventory t_Inventory = TestHelpers.Make<Inventory>("Inventory", i =>
        {
            // A hidden Panel child goes under the inventory; worldPositionStays is false, so it
            // keeps its local position.
            Hidden("Panel").transform.SetParent(i.transform, false);
            i.m_Button_Use = Hidden("Use"); i.m_Button_Com = Hidden("Com"); i.m_Button_Dis = Hidden("Dis"); i.m_Button_Obs = Hidden("Obs");
        });
        m_Manager = TestHelpers.Make<InGameManager>("InGameManager", m =>
        {
            m.m_InGame_CameraController = t_CameraController; m.m_Inventory = t_Inventory; m.m_InGameClear = Hidden("InGameClear");
        });
        // Sprites num_1 to num_14 serve as both chapter and stage images.
        List<Sprite> t_Numbers = Enumerable.Range(1, 14).Select(i => Resources.Load<Sprite>("num_" + i)).ToList();
        m_StartAni = TestHelpers.Make<InGameStartAni>("InGameStartAni", s => s.Set("m_ChapterNum", TestHelpers.Make<UI2DSprite>())
            .Set("m_StageNum", TestHelpers.Make<UI2DSprite>()).Set("m_SubChapterNum", TestHelpers.Make<UI2DSprite>()).Set("m_SubStageNum", TestHelpers.Make<UI2DSprite>())
            .Set("m_ChapterImageList", t_Numbers).Set("m_StageImageList", t_Numbers));
        MakeMenu();
        m_Tutorial = TestHelpers.Make<TutorialController>("TutorialController", t => t
            .Set("m_TutoPopup", Hidden<SkeletonAnimation>("TutoPopup", s => s.gameObject.AddComponent<UI_Popup_Base>()))
            .Set("m_TextAni", TestHelpers.Make<Animator>()).Set("m_Text", TestHelpers.Make<UILabel>()));
        TestHelpers.Run(1f);
        m_StartAni.StartAniEnd();
    }

    [Fact]
    public void Hint_prices_follow_the_stage_band_and_the_hint_number()
    {
        TestHelpers.Reset();
        Hint t_Cheap = MakeHint(14, 0);
        Hint t_Dear = MakeHint(28, 2);
        Hint t_Free = MakeHint(64, 2);

        // Stage 14 hint 0 costs the single digit 2 with the second slot hidden, keeps the
        // free-video button and leaves the buy button at x -120. Stage 28 hint 2 shows two digits,
        // has no video button and centres the buy button at x 0.
        Assert.Equal(new[] { "num_2", null }, Digits(t_Cheap));
        Assert.True(Shown(t_Cheap, "m_Button_FreeVideo"));
        Assert.Equal(-120f, TestHelpers.Get<Transform>(t_Cheap, "m_Button_Buy").localPosition.x);
        Assert.Equal(new[] { "num_5", "num_1" }, Digits(t_Dear));
        Assert.False(Shown(t_Dear, "m_Button_FreeVideo"));
        Assert.Equal(0f, TestHelpers.Get<Transform>(t_Dear, "m_Button_Buy").localPosition.x);
        // Stage 64 hint 2 is free: it shows one digit 0 and no video button.
        Assert.Equal(new[] { "num_0", null }, Digits(t_Free));
        Assert.False(Shown(t_Free, "m_Button_FreeVideo"));
    }

    [Fact]
    public void Buying_a_hint_takes_its_coins_and_keeps_it_open_and_too_few_coins_offer_the_shop()
    {
        TestHelpers.Reset();
        UserData.coin = 5;
        ShopAskPopupController t_ShopAsk = Screens.AskPopup();
        UI_Popup_Base t_ShopPopup = Hidden<UI_Popup_Base>("ShopPopup", p => p.gameObject.AddComponent<Animator>());
        UIToggle t_CoinTab = TestHelpers.Make<UIToggle>("Toggle_Coin");
        TestHelpers.Make<Shop_Controller>("Shop_Controller", s => s.Set("m_ShopPopup", t_ShopPopup).Set("m_Toggle_Coin", t_CoinTab)
            .Set("m_Coin", TestHelpers.Make<UILabel>()).Set("m_Hp_Price", TestHelpers.Make<UILabel>()).Set("m_FreeCoin_On", new GameObject("FreeCoin_On")).Set("m_FreeCoin_Off", new GameObject("FreeCoin_Off")));
        TestHelpers.Make<Hint_Controller>("Hint_Controller", c => c.Set("m_ShopAskPopupController", t_ShopAsk));
        Hint t_Hint = MakeHint(1, 1);

        // Buy first asks yes or no, and No goes back to the buy button.
        t_Hint.Set_Button_Buy();
        Assert.True(Shown(t_Hint, "m_Button_YesNo_Obj"));
        t_Hint.Set_Button_No();
        Assert.True(Shown(t_Hint, "m_Button_Buy_Obj"));
        Assert.False(Shown(t_Hint, "m_Button_YesNo_Obj"));
        t_Hint.Set_Button_Buy();
        // Yes takes 3 of the 5 coins, opens the hint and hides its lock. A new button for the same
        // stage and hint starts open, so the purchase is stored.
        t_Hint.Set_Button_Yes();
        Assert.Equal(2, UserData.coin);
        Assert.True(Shown(t_Hint, "m_Open"));
        Assert.False(Shown(t_Hint, "m_Lock"));
        Assert.True(Shown(MakeHint(1, 1), "m_Open"));

        // Yes on hint 2 with only 2 coins takes nothing and shows the coin-fail ask popup instead.
        // Yes there closes it after its animation and opens the shop on the coin tab.
        MakeHint(1, 2).Set_Button_Yes();
        Assert.Equal(2, UserData.coin);
        Assert.Equal(Text(eTextData.eAskPopupCoinFailTitle), TestHelpers.Get<UILabel>(t_ShopAsk, "m_Title").text);
        t_ShopAsk.Set_Yes();
        TestHelpers.Run(0.4f);
        Assert.False(TestHelpers.Get<UI_Popup_Base>(t_ShopAsk, "m_UI_Popup_Base").gameObject.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.True(t_ShopPopup.gameObject.activeSelf);
        Assert.True(t_CoinTab.value);
    }

    [Fact]
    public void A_video_opens_the_hint_that_asked_online_and_nothing_is_asked_offline()
    {
        TestHelpers.Reset();
        Hint t_First = MakeHint(20, 0);
        Hint t_Second = MakeHint(20, 1);

        t_Second.Set_VideoHint();
        // The popup flag is raised while the video plays.
        Assert.True(Common.Shared.m_isPopupAni);
        TestHelpers.Run(AdNetwork.VideoLength + 0.1f);
        Assert.True(Shown(t_Second, "m_Open"));
        Assert.False(Shown(t_First, "m_Open"));
        // Only the hint that asked opens. Its purchase is saved under a key like
        // Stage_20_Hint_1_Buy for stage 20, hint 1.
        Assert.Equal(bool.TrueString, DataManager.Shard.Load_Data("Stage_20_Hint_1_Buy"));
        Assert.False(Common.Shared.m_isPopupAni);

        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, no video starts, the flag stays down, and the hint stays locked after the same
        // wait.
        t_First.Set_VideoHint();
        Assert.False(Common.Shared.m_isPopupAni);
        TestHelpers.Run(AdNetwork.VideoLength + 0.1f);
        Assert.False(Shown(t_First, "m_Open"));
    }

    [Fact]
    public void Hint_text_is_the_stage_hint_in_the_language_and_follows_a_language_change()
    {
        TestHelpers.Reset();
        UserData.language = Language.English;
        Hint t_Hint = MakeHint(1, 2);
        UILabel t_Text = TestHelpers.Get<UILabel>(t_Hint, "m_Text");
        Assert.Equal("Stage 1, hint 2", t_Text.text);

        // The pause popup changes the language while the hint popup is closed.
        t_Hint.gameObject.SetActive(false);
        UserData.language = Language.Korea;
        t_Hint.gameObject.SetActive(true);
        // Showing the button again reloads the text in the new language.
        Assert.Equal("스테이지 1, 힌트 2", t_Text.text);
    }

    [Fact]
    public void The_god_hand_asks_first_and_its_yes_solves_the_open_puzzle()
    {
        TestHelpers.Reset();
        MakeMenu();
        int t_Result = -1;
        UI_Popup_Base t_Puzzle = Puzzle<UI_Popup_Base>();
        t_Puzzle.Show_Popup();
        t_Puzzle.Set_Func(i => t_Result = i, i => { });

        // The god hand asks first: its ask popup opens with the god-hand title and text, and the
        // puzzle's result callback has not run yet.
        m_Menu.Show_GodHandPopup();
        Assert.True(m_AskPopup.gameObject.activeSelf);
        Assert.Equal(Text(eTextData.eGodHandAskPopupTitle), TestHelpers.Get<UILabel>(m_Ask, "m_Title").text);
        Assert.Equal(Text(eTextData.eGodHandAskPopupText), TestHelpers.Get<UILabel>(m_Ask, "m_Text").text);
        Assert.Equal(-1, t_Result);
        // A popup with no solved layout of its own reports 0 and closes behind the ask popup;
        // stages 48 to 53 solve their own layouts (Stages46to55Tests).
        m_Ask.Set_Yes();
        Assert.Equal(0, t_Result);
        // After Yes, the god hand goes back to off at once, and the puzzle and ask popup close
        // after 0.4 seconds of animation.
        Assert.True(m_Menu.m_GodHandOff.activeSelf);
        TestHelpers.Run(0.4f);
        Assert.False(t_Puzzle.gameObject.activeSelf);
        Assert.False(m_AskPopup.gameObject.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Fact]
    public void The_menu_button_turns_into_close_and_the_god_hand_lights_while_a_puzzle_popup_is_open()
    {
        TestHelpers.Reset();
        InGame(5);
        UI_Popup_Base t_Puzzle = Puzzle<UI_Popup_Base>();
        t_Puzzle.Show_Popup();
        Assert.True(m_Menu.m_GodHandOn.activeSelf);
        Assert.False(m_Menu.m_GodHandOff.activeSelf);
        Assert.True(m_Menu.m_Close.activeSelf);
        Assert.False(m_Menu.m_Menu.activeSelf);

        // The puzzle popup's inventory button, then the inventory's close button.
        m_Manager.Show_Inventory();
        m_Manager.Popup_Close();
        // Opening and closing the inventory on top of the puzzle leaves the god hand lit and close
        // shown.
        Assert.True(m_Menu.m_GodHandOn.activeSelf);
        Assert.True(m_Menu.m_Close.activeSelf);

        t_Puzzle.Popup_Close();
        // Closing the puzzle restores the menu button at once, but the god hand goes back to off
        // only after 0.4 seconds.
        Assert.True(m_Menu.m_Menu.activeSelf);
        Assert.False(m_Menu.m_Close.activeSelf);
        TestHelpers.Run(0.4f);
        Assert.True(m_Menu.m_GodHandOff.activeSelf);
        Assert.False(m_Menu.m_GodHandOn.activeSelf);
    }

    [Fact]
    public void Stage_1_starts_its_tutorial_which_steps_through_its_texts_and_closes()
    {
        TestHelpers.Reset();
        InGame(1);
        SkeletonAnimation t_Popup = TestHelpers.Get<SkeletonAnimation>(m_Tutorial, "m_TutoPopup");
        UILabel t_Text = TestHelpers.Get<UILabel>(m_Tutorial, "m_Text");
        Assert.True(t_Popup.gameObject.activeSelf);
        Assert.Equal("tutorial_bg_1", t_Popup.AnimationName);
        // AndroidButton_Manager counts one state while the tutorial is open and none after it
        // closes.
        Assert.Equal(1, AndroidButton_Manager.GetInstance().Get_StateCount());
        TestHelpers.Run(1.1f);
        // After 1.1 seconds, the popup moves from its opening animation bg_1 to bg_2, and the
        // popup flag is down.
        Assert.Equal("tutorial_bg_2", t_Popup.AnimationName);
        Assert.False(Common.Shared.m_isPopupAni);

        // The texts are read as ask-popup entries 0 to 2, as the code says.
        Assert.Equal(Text((eTextData)0), t_Text.text);
        m_Tutorial.Set_Yes();
        Assert.Equal(Text((eTextData)1), t_Text.text);
        m_Tutorial.Set_Yes();
        Assert.Equal(Text((eTextData)2), t_Text.text);
        m_Tutorial.Set_Yes();
        // The third Yes plays bg_3, and 0.7 seconds later the popup is hidden.
        Assert.Equal("tutorial_bg_3", t_Popup.AnimationName);
        TestHelpers.Run(0.7f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.Equal(0, AndroidButton_Manager.GetInstance().Get_StateCount());

        bool t_Ran = false;
        // When the tutorial is shown again directly, the same three Yes taps end it, and the
        // callback has run by the time it is hidden.
        m_Tutorial.Show_TutoPopup(eTutorial_State.eStage_1_Tuto_1, () => t_Ran = true);
        TestHelpers.Run(1.1f);
        m_Tutorial.Set_Yes();
        m_Tutorial.Set_Yes();
        m_Tutorial.Set_Yes();
        TestHelpers.Run(0.7f);
        Assert.True(t_Ran);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void The_tutorial_pages_wrap_both_ways_and_the_banner_shows_while_it_is_open()
    {
        TestHelpers.Reset();
        Tutorial_Popup t_Popup = Hidden<Tutorial_Popup>("Tutorial_Popup", p => p.Set("m_Button_Close", new GameObject("Close"))
            .Set("m_Spine_Tutorial", TestHelpers.Make<SkeletonAnimation>()).Set("m_Text", TestHelpers.Make<UILabel>()));
        SkeletonAnimation t_Spine = TestHelpers.Get<SkeletonAnimation>(t_Popup, "m_Spine_Tutorial");
        UILabel t_Text = TestHelpers.Get<UILabel>(t_Popup, "m_Text");
        Assert.False(AdNetwork.BannerShown);

        t_Popup.Show_Popup();
        // Showing the popup shows the banner ad, and closing it hides the banner again.
        Assert.True(AdNetwork.BannerShown);
        Assert.Equal(XmlManager.GetInstance().LoadTutorialDataByIndex(0), t_Text.text);
        TestHelpers.Run(1.1f);
        Assert.Equal("ani_1_1", t_Spine.AnimationName);
        // There are six pages: Left on page 1 wraps to page 6, which is animation ani_1_6 with
        // tutorial text 5, and Right twice goes 6, 1, 2.
        t_Popup.Set_Arrow_Left();
        Assert.Equal("ani_1_6", t_Spine.AnimationName);
        Assert.Equal(XmlManager.GetInstance().LoadTutorialDataByIndex(5), t_Text.text);
        t_Popup.Set_Arrow_Right();
        t_Popup.Set_Arrow_Right();
        Assert.Equal("ani_1_2", t_Spine.AnimationName);

        t_Popup.Popup_Close();
        TestHelpers.Run(0.1f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(AdNetwork.BannerShown);
    }
}
