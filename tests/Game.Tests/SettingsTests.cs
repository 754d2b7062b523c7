/*
 * Exercises the stage-select settings popup and the in-game pause popup against the sound
 * switches, language cycling, page opening, the support-reward check, cloud save and load, and the
 * Google Play manager. Settings() and Pause() build each popup's object graph by filling private
 * fields through Screens and Fill, then run one short frame so start-up code has run before a test
 * acts. Tests share global state through UserData, Prefs, DataManager.Shard and the SoundManager,
 * GameServices and StageSelectManager singletons. Settings() resets that state first but Pause()
 * does not, so a test calling Pause() alone resets itself. Network-dependent steps pump frames
 * with RunWhileLoading until the loading cover drops.
 */
using System.Collections.Generic;
using System.Threading;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Servers;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Velrovo;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Loads sprites named _name + "_" + i for i from 0 to _count - 1 in that order, so list index
    /// i matches suffix i. For example, Sprites(2, "Button") gives Button_0 then Button_1. An entry
    /// is added whatever Load returns, so the indices stay aligned.
    /// </summary>
    private static List<Sprite> Sprites(int _count, string _name)
    {
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < _count; i++) list.Add(Resources.Load<Sprite>(_name + "_" + i));
        return list;
    }

    /// <summary>
    /// For each field name, creates a UILabel child of the component named after that field and
    /// stores it into the field. It returns the same component so the call can sit at the head of a
    /// fluent Fill chain.
    /// </summary>
    private static T WithLabels<T>(T _c, params string[] _fields) where T : Component
    {
        foreach (string f in _fields) _c.Fill(f, Screens.Add<UILabel>(f, _c.transform));
        return _c;
    }

    /// <summary>The stage-select scene's settings popup: the manager with its loading cover, the chapter view with one page of stages 1 and 2, the result and consent popups.</summary>
    private static Setting_Popup Settings()
    {
        // Reset comes first, so every settings test starts from cleared singletons, prefs and
        // saved data.
        TestHelpers.Reset();
        GameObject loading = new GameObject("Loading");
        // The cover must start inactive because RunWhileLoading and the cloud tests read
        // activeSelf as "a request is still running". An active start would make them wait out the
        // full loop or fail.
        loading.SetActive(false);
        // The manager must exist because RunWhileLoading and the cloud tests reach its m_Loading
        // through StageSelectManager.GetInstance().
        Screens.Add<StageSelectManager>("StageSelectManager", null, c => c.m_Loading = loading);
        Transform page = new GameObject("Page_1").transform;
        // Page_1 holds two UI2DSprite stages named Stage_1 and Stage_2. The cloud test later finds
        // "Stage_2" by name and reads its colour, so those names matter.
        Stage_Detail_Controller stages = Screens.Add<Stage_Detail_Controller>("Stage_Detail", null, c => c
            .Fill("m_Page_List", new List<Transform> { page })
            .Fill("m_Page_1_StageList", new List<Transform> { Screens.Add<UI2DSprite>("Stage_1", page).transform, Screens.Add<UI2DSprite>("Stage_2", page).transform }));
        Chapter_Detail_Controller chapter = Screens.Add<Chapter_Detail_Controller>("Chapter_Detail", null, c => c
            .Fill("m_ChapterView", new GameObject("ChapterView")).Fill("m_Stage_Detail_Controller", stages).Fill("m_Back", new GameObject("Back")));
        // The contact-us check popup is created inactive (last argument false), with the title,
        // text and coin-count labels that the reward test reads.
        Popup_ContactUsCheck check = Screens.Add<Popup_ContactUsCheck>("Popup_ContactUsCheck", null, c => WithLabels(c, "m_Title", "m_Text", "m_CoinCount"), false);
        Popup_GDPR_Remove remove = Screens.Add<Popup_GDPR_Remove>("Popup_GDPR_Remove", null, null, false);
        // m_Button_SpriteList gets Button_0 and Button_1. The switch test expects index 0 on the
        // side matching the current setting and index 1 on the other side.
        Setting_Popup popup = Screens.Add<Setting_Popup>("Setting_Popup", null, c => WithLabels(c, "m_Text_Title", "m_Text_BGM", "m_Text_SE", "m_Text_LanguageTitle", "m_Version")
            .Fill("m_BGM_On", Screens.Add<UI2DSprite>("BGM_On", c.transform)).Fill("m_BGM_Off", Screens.Add<UI2DSprite>("BGM_Off", c.transform))
            .Fill("m_SE_On", Screens.Add<UI2DSprite>("SE_On", c.transform)).Fill("m_SE_Off", Screens.Add<UI2DSprite>("SE_Off", c.transform))
            .Fill("m_Button_SpriteList", Sprites(2, "Button"))
            .Fill("m_Chapter_Detail_Controller", chapter).Fill("m_Popup_ContactUsChaeck", check).Fill("m_Popup_GDPR_Remove", remove));
        // One 0.1 s frame lets every component's start-up run before the test calls into the
        // popup.
        TestHelpers.Run(0.1f);
        return popup;
    }

    /// <summary>The in-game pause popup with its sprite lists and the shared ask popup.</summary>
    private static Pause_Popup Pause()
    {
        // The shared ask popup is the one whose Set_Yes the main-menu test expects to request the
        // stage-select scene.
        ShopAskPopupController ask = Screens.AskPopup();
        // m_Language_SpriteList gets ten sprites, one per language value 0 to 9, matching the
        // ten-step wrap in the language test.
        Pause_Popup pause = Screens.Add<Pause_Popup>("Pause_Popup", null, c => WithLabels(c, "m_Text_Title", "m_Text_BGM", "m_Text_SE", "m_Text_LanguageTitle", "m_Text_MainMenu")
            .Fill("m_BGM_SpriteList", Sprites(2, "BGM")).Fill("m_SE_SpriteList", Sprites(2, "SE")).Fill("m_Language_SpriteList", Sprites(10, "Language"))
            .Fill("m_BGM", Screens.Add<UI2DSprite>("BGM", c.transform)).Fill("m_SE", Screens.Add<UI2DSprite>("SE", c.transform))
            .Fill("m_Language", Screens.Add<UI2DSprite>("Language", c.transform)).Fill("m_ShopAskPopupController", ask));
        TestHelpers.Run(0.1f);
        return pause;
    }

    /// <summary>
    /// Pumps up to 500 frames of 1/60 s each, sleeping 10 ms after each frame, while the loading
    /// cover is active. The sleep gives the local reward server's reply real time to arrive, and
    /// the cap bounds the wait to about five seconds of sleeping. If the cover never drops, the
    /// loop simply ends and the asserts that follow decide the outcome.
    /// </summary>
    private static void RunWhileLoading()
    {
        for (int i = 0; i < 500 && StageSelectManager.GetInstance().m_Loading.activeSelf; i++)
        {
            TestHelpers.Run(1f / 60f);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void The_music_and_effect_switches_follow_settings_and_pause()
    {
        Setting_Popup settings = Settings();
        List<Sprite> sprites = TestHelpers.Get<List<Sprite>>(settings, "m_Button_SpriteList");
        // Turning both off sets both SoundManager switches false. The BGM On sprite then shows
        // sprites[1] and the SE Off sprite shows sprites[0].
        settings.Set_BGM_Off();
        settings.Set_SE_Off();
        Assert.False(SoundManager.GetInstance().IsBGM());
        Assert.False(SoundManager.GetInstance().IsEffect());
        Assert.Same(sprites[1], TestHelpers.Get<UI2DSprite>(settings, "m_BGM_On").sprite2D);
        Assert.Same(sprites[0], TestHelpers.Get<UI2DSprite>(settings, "m_SE_Off").sprite2D);
        // Turning BGM back on returns its On sprite to sprites[0], so the two sprites swap with
        // each change.
        settings.Set_BGM_On();
        Assert.True(SoundManager.GetInstance().IsBGM());
        Assert.Same(sprites[0], TestHelpers.Get<UI2DSprite>(settings, "m_BGM_On").sprite2D);

        // Pause() does not reset, so the pause popup starts with BGM on and SE off from the steps
        // above. Set_BGM and Set_SE each toggle, which gives BGM off and SE on, and each sprite
        // shows index 1 for off and index 0 for on.
        Pause_Popup pause = Pause();
        pause.Set_BGM();
        pause.Set_SE();
        Assert.False(SoundManager.GetInstance().IsBGM());
        Assert.True(SoundManager.GetInstance().IsEffect());
        Assert.Same(TestHelpers.Get<List<Sprite>>(pause, "m_BGM_SpriteList")[1], TestHelpers.Get<UI2DSprite>(pause, "m_BGM").sprite2D);
        Assert.Same(TestHelpers.Get<List<Sprite>>(pause, "m_SE_SpriteList")[0], TestHelpers.Get<UI2DSprite>(pause, "m_SE").sprite2D);
    }

    [Fact]
    public void Pause_steps_through_the_ten_languages_and_wraps()
    {
        TestHelpers.Reset();
        // The language is set to Korea before the popup is built, so its start-up writes the
        // Korean title asserted next.
        UserData.language = Language.Korea;
        Pause_Popup pause = Pause();
        List<Sprite> sprites = TestHelpers.Get<List<Sprite>>(pause, "m_Language_SpriteList");
        UILabel title = TestHelpers.Get<UILabel>(pause, "m_Text_Title");
        Assert.Equal("일시 정지", title.text);
        // Each Set_Language advances the language value by one and wraps from 9 to 0. Starting
        // from Korea (value 0), step i expects (Language)(i % 10) and sprites[i % 10]. For
        // example, i = 3 expects value 3, while i = 10 wraps back to Korea. Only value 0 shows the
        // Korean title; every other value shows "Pause".
        for (int i = 1; i <= 10; i++)
        {
            pause.Set_Language();
            Assert.Equal((Language)(i % 10), UserData.language);
            Assert.Same(sprites[i % 10], TestHelpers.Get<UI2DSprite>(pause, "m_Language").sprite2D);
            Assert.Equal(i % 10 == 0 ? "일시 정지" : "Pause", title.text);
        }
        // After ten steps the language is back at Korea, and the choice is persisted under
        // "User_Language" as the enum name.
        Assert.Equal("Korea", DataManager.Shard.Load_Data("User_Language"));
    }

    [Fact]
    public void Facebook_privacy_and_contact_us_open_their_pages()
    {
        Setting_Popup settings = Settings();
        // Opened pages are asserted in call order. The contact-us page depends on the language at
        // call time: Korea opens the Korean help page and French opens the en-us one.
        settings.Set_Facebook();
        settings.Set_Privacy();
        UserData.language = Language.Korea;
        settings.Set_CantactUs();
        UserData.language = Language.French;
        settings.Set_CantactUs();
        Assert.Equal(new[] { "https://www.facebook.com/examplegamesplay", "http://gdprinfo.example:33364/GdprServer/aosdesc.html",
            "https://support.example/hc/ko", "https://support.example/hc/en-us" }, Application.OpenedURLs);
    }

    [Fact]
    public void The_support_reward_is_paid_once_and_a_lost_server_shows_the_failure()
    {
        Setting_Popup settings = Settings();
        Popup_ContactUsCheck check = TestHelpers.Get<Popup_ContactUsCheck>(settings, "m_Popup_ContactUsChaeck");
        // The reward server is keyed by the last 12 characters of the stored support id. Substring
        // throws if that id is shorter, so the test relies on the id existing after Settings().
        string supportId = Prefs.GetString(PrefsKeys.userSuppotUUID, "");
        UserData.coin = 5;
        using (SupportRewardServer server = new SupportRewardServer(new Dictionary<string, int> { { supportId.Substring(supportId.Length - 12), 30 } }))
        {
            // Requests to localhost:33365 are redirected to the local server's port while the
            // using block is open.
            WebHosts.Map("localhost:33365", "127.0.0.1:" + server.Port);
            // The first check pays 30 on top of 5, giving 35, and shows the success title with
            // "30" as the coin count.
            settings.Set_CantactUsCheck();
            RunWhileLoading();
            Assert.Equal(35, UserData.coin);
            Assert.True(check.gameObject.activeSelf);
            Assert.Equal("Reward Received", TestHelpers.Get<UILabel>(check, "m_Title").text);
            Assert.Equal("30", TestHelpers.Get<UILabel>(check, "m_CoinCount").text);

            // The popup is closed before checking again. The second answer for the same id pays
            // nothing, shows "No Reward" and hides the coin count.
            check.Popup_Close();
            settings.Set_CantactUsCheck();
            RunWhileLoading();
            Assert.Equal(35, UserData.coin);
            Assert.True(check.gameObject.activeSelf);
            Assert.Equal("No Reward", TestHelpers.Get<UILabel>(check, "m_Title").text);
            Assert.False(TestHelpers.Get<UILabel>(check, "m_CoinCount").gameObject.activeSelf);
        }

        // By now the server has been disposed but the mapping still points at its port, so the
        // request fails. That failure reuses the "No Reward" title, leaves coins at 35 and must
        // not leave m_isPopupAni set. The mapping is cleared afterwards so it does not reach later
        // requests.
        check.Popup_Close();
        settings.Set_CantactUsCheck();
        RunWhileLoading();
        WebHosts.Map("localhost:33365", null);
        Assert.False(COMMON.Common.Shared.m_isPopupAni);
        Assert.True(check.gameObject.activeSelf);
        Assert.Equal("No Reward", TestHelpers.Get<UILabel>(check, "m_Title").text);
        Assert.Equal(35, UserData.coin);
    }

    [Fact]
    public void Cloud_save_asks_for_sign_in_then_stores_and_load_brings_the_progress_back()
    {
        Setting_Popup settings = Settings();
        TestHelpers.Make<GameCenterManager>();
        COMMON.Common.Shared.m_SelectChapter = 1;
        UserData.coin = 120;
        foreach (string key in new[] { "Stage_1_Open", "Stage_1_Clear", "Stage_1_Hint_0_Buy", "Stage_2_Open", "Stage_66_Hint_2_Buy" })
            DataManager.Shard.Save_Data(key, "1");
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, true);

        // Saving while logged out first signs in, as the next assert shows. The second call stores
        // the data, and the loading cover is down again afterwards.
        settings.Cloud_Save();
        Assert.True(GameServices.Instance.IsLoggedIn());
        settings.Cloud_Save();
        Assert.False(StageSelectManager.GetInstance().m_Loading.activeSelf);

        // The local state is wiped (coins 0, three keys blanked, consent false) so that the load
        // has something visible to restore.
        UserData.coin = 0;
        foreach (string key in new[] { "Stage_1_Hint_0_Buy", "Stage_2_Open", "Stage_66_Hint_2_Buy" })
            DataManager.Shard.Save_Data(key, "");
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, false);
        Chapter_Detail_Controller chapter = TestHelpers.Get<Chapter_Detail_Controller>(settings, "m_Chapter_Detail_Controller");
        // Set_Setting redraws the stage list. With Stage_2_Open blank, Stage_2 is dimmed to a red
        // channel of 0.3.
        chapter.Set_Setting();
        UI2DSprite stage2 = GameObject.Find("Stage_2").GetComponent<UI2DSprite>();
        Assert.Equal(0.3f, stage2.color.r);

        // One load plus a frame restores 120 coins, all five keys as "1" (including the stage 66
        // hint outside the visible page) and consent. Stage_2 is redrawn at full colour without
        // another Set_Setting call.
        settings.Cloud_Load();
        TestHelpers.Run(0.1f);
        Assert.Equal(120, UserData.coin);
        foreach (string key in new[] { "Stage_1_Open", "Stage_1_Clear", "Stage_1_Hint_0_Buy", "Stage_2_Open", "Stage_66_Hint_2_Buy" })
            Assert.Equal("1", DataManager.Shard.Load_Data(key));
        Assert.True(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false));
        Assert.Equal(1f, stage2.color.r);
        Assert.False(StageSelectManager.GetInstance().m_Loading.activeSelf);
    }

    [Fact]
    public void A_failed_cloud_open_loads_nothing_and_later_loads_still_run()
    {
        Setting_Popup settings = Settings();
        TestHelpers.Make<GameCenterManager>();
        // The test logs in and saves 120 coins, then zeroes coins locally so that a later
        // successful load shows up as 120.
        GameServices.Instance.LogIn();
        UserData.coin = 120;
        settings.Cloud_Save();
        UserData.coin = 0;

        // With saved games off on the platform, opening the file fails for a save and for a load.
        PlayGamesPlatform.InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
        PlayGamesPlatform.Activate();
        // With opening failing, both the save and the load leave coins at 0, and the loading cover
        // still comes down.
        settings.Cloud_Save();
        settings.Cloud_Load();
        TestHelpers.Run(0.1f);
        Assert.Equal(0, UserData.coin);
        Assert.False(StageSelectManager.GetInstance().m_Loading.activeSelf);

        // Once saved games are re-enabled, a load returns the 120 saved earlier, so the failed
        // save did not overwrite the cloud data.
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build());
        PlayGamesPlatform.Activate();
        settings.Cloud_Load();
        TestHelpers.Run(0.1f);
        Assert.Equal(120, UserData.coin);
    }

    [Fact]
    public void A_second_Google_Play_manager_removes_itself_and_keeps_the_first()
    {
        TestHelpers.Reset();
        GameCenterManager center = TestHelpers.Make<GameCenterManager>();
        UnityEngine.SocialPlatforms.ISocialPlatform platform = Social.Active;
        // The second and third managers are each given a frame to start. A destroyed
        // UnityEngine.Object compares false, so the asserts show both removed themselves while
        // GetInstance and Social.Active still point at the first.
        GameCenterManager second = TestHelpers.Make<GameCenterManager>();
        TestHelpers.Run(0.02f);
        GameCenterManager third = TestHelpers.Make<GameCenterManager>();
        TestHelpers.Run(0.02f);
        Assert.False(second);
        Assert.False(third);
        Assert.Same(center, GameCenterManager.GetInstance());
        Assert.Same(platform, Social.Active);
    }

    [Fact]
    public void Google_Play_sign_in_boards_and_submissions()
    {
        TestHelpers.Reset();
        GameCenterManager center = TestHelpers.Make<GameCenterManager>();
        center.LogIn();
        Assert.True(GameServices.Instance.IsLoggedIn());
        center.Show_LeaderBoard();
        center.Show_Achivement();
        // Shown UI is recorded in call order.
        Assert.Equal(new[] { "Leaderboards", "Achievements" }, GameServices.Instance.ShownUI);

        COMMON.Common.Shared.m_SelectChapter = 3;
        // The achievement submitted follows the selected chapter, so chapter 3 gives
        // ClearChapter3.
        center.Clear_Achivement_Stage();
        Assert.Equal(new[] { AchievementNames.ClearChapter3 }, GameServices.Instance.SubmittedAchievements);

        DataManager.Shard.Save_Data("BestScore", "120");
        // The score is added to the stored best: 120 + 30 = 150. The result is saved back as "150"
        // and submitted as 150.
        center.Set_LeaderBoard_Score(30);
        Assert.Equal("150", DataManager.Shard.Load_Data("BestScore"));
        Assert.Equal(new[] { new KeyValuePair<LeaderboardNames, long>(LeaderboardNames.BestScore, 150) }, GameServices.Instance.SubmittedScores);
    }

    [Fact]
    public void Pause_main_menu_asks_for_stage_select_and_removing_consent_asks_for_the_gate()
    {
        TestHelpers.Reset();
        Pause_Popup pause = Pause();
        pause.Set_MainMenuAskPopup();
        TestHelpers.Get<ShopAskPopupController>(pause, "m_ShopAskPopupController").Set_Yes();
        Assert.Equal(new[] { "Scene_StageSelect" }, SceneManager.Requested);

        // Settings() resets state, which clears the earlier stage-select request, so only
        // "Scene_Check" is expected below.
        Setting_Popup settings = Settings();
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, true);
        settings.Show_GDPRPopup();
        Popup_GDPR_Remove remove = TestHelpers.Get<Popup_GDPR_Remove>(settings, "m_Popup_GDPR_Remove");
        Assert.True(remove.gameObject.activeSelf);
        // Yes clears the stored consent and requests the consent-check scene.
        remove.Set_Yes();
        Assert.False(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, true));
        Assert.Equal(new[] { "Scene_Check" }, SceneManager.Requested);
    }
}
