/*
 * Covers the in-game clear flow (door taps, saved stage keys, the delayed clear popup and its
 * buttons), plus game over, the one-time review prompt, the exit popup and Popup_Text layouts.
 * InGameScene builds a stage and holds its manager and popups. Progress is read back through
 * DataManager.Shard as strings such as "True". Scene changes and interstitials are read from
 * SceneManager.Requested and AdNetwork.Interstitials.
 */
using System.Linq;
using Ads;
using COMMON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageClearTests
{
    private static string Saved(string _key) { return DataManager.Shard.Load_Data(_key); }

    private static GameObject ClearPart(string _field) { return TestHelpers.Get<GameObject>(InGameScene.Clear, _field); }

    /// <summary>
    /// Casts the eTextData key to its integer index and returns the text the popups are expected to
    /// show.
    /// </summary>
    private static string Text(eTextData _key) { return XmlManager.GetInstance().LoadAskPopupDataByIndex((int)_key); }

    [Fact]
    public void ClearDoorOpensTheNextStageAndShowsTheClearPopupThreeSecondsLater()
    {
        TestHelpers.Reset();
        InGameScene.Build(1);
        // Stage 1 has its tutorial marked as read before the door is tapped twice.
        InGameScene.ReadTutorial();
        Obj_Door door = InGameScene.Door("Door_Clear", 2, 4, 0);
        InGameScene.Tap(door.gameObject);
        InGameScene.Tap(door.gameObject);

        // Opening the next stage, showing the clear overlay and blocking touch all happen at once.
        // Saving Stage_1_Clear and showing the popup wait.
        Assert.Equal("True", Saved("Stage_2_Open"));
        Assert.True(InGameScene.Manager.m_InGameClear.activeSelf);
        Assert.True(InGameScene.Touch.IsNoTouch);
        Assert.Null(Saved("Stage_1_Clear"));
        Assert.False(InGameScene.Clear.gameObject.activeSelf);

        // After 3.1 seconds the clear is saved, the popup shows with Next, and touch is unblocked.
        TestHelpers.Run(3.1f);
        Assert.Equal("True", Saved("Stage_1_Clear"));
        Assert.True(InGameScene.Clear.gameObject.activeSelf);
        Assert.True(ClearPart("m_Button_Next").activeSelf);
        Assert.False(InGameScene.Touch.IsNoTouch);
    }

    [Fact]
    public void ChaptersLastStageSubmitsTheChapterAchievementAndHasNoNext()
    {
        TestHelpers.Reset();
        TestHelpers.Make<GameCenterManager>();
        GameServices.Instance.LogIn();
        Common.Shared.m_SelectChapter = 1;
        // Stage 14 ends chapter 1, so clearing it submits ClearChapter1, opens no stage 15 and
        // hides Next.
        InGameScene.Build(14);
        Obj_Door door = InGameScene.Door("Door_Clear", 2, 4, 0);
        for (int i = 0; i < 3; i++) InGameScene.Tap(door.gameObject);

        Assert.Equal(new[] { AchievementNames.ClearChapter1 }, GameServices.Instance.SubmittedAchievements);
        Assert.Null(Saved("Stage_15_Open"));
        TestHelpers.Run(3.1f);
        Assert.False(ClearPart("m_Button_Next").activeSelf);
    }

    /// <summary>Builds the stage's scene, as loading "Scene_InGame" does, and clears it.</summary>
    private static void Cleared(int _stage)
    {
        InGameScene.Build(_stage);
        // Set_Spine_StageClear triggers the clear directly, and 3.1 seconds covers the delay
        // before the popup.
        InGameScene.Manager.Set_Spine_StageClear();
        TestHelpers.Run(3.1f);
    }

    [Fact]
    public void AfterAClearRestartNextAndHomeLoadTheirScenes()
    {
        TestHelpers.Reset();
        // No reset happens between the three clears, so the interstitial count accumulates.
        // Restart stays on stage 6 with no interstitial, Next moves to 7 and adds one, and Home
        // from 7 adds a second.
        Cleared(6);
        InGameScene.Clear.Set_Restart();
        Assert.Equal("Scene_InGame", SceneManager.Requested.Last());
        Assert.Equal(6, Common.Shared.m_SelectStage);
        Assert.Equal(0, AdNetwork.Interstitials);

        Cleared(6);
        DataManager.Shard.Save_Data("Stage_7_Clear", "True");
        InGameScene.Clear.Set_Next();
        Assert.Equal("Scene_InGame", SceneManager.Requested.Last());
        Assert.Equal(7, Common.Shared.m_SelectStage);
        Assert.Equal(1, AdNetwork.Interstitials);

        Cleared(7);
        InGameScene.Clear.Set_Home();
        Assert.Equal("Scene_StageSelect", SceneManager.Requested.Last());
        Assert.Equal(2, AdNetwork.Interstitials);
    }

    [Fact]
    public void GameOverShowsTheGameOverLayoutAndRestarts()
    {
        TestHelpers.Reset();
        InGameScene.Build(6);
        InGameScene.Clear.Show_Popup();
        // Game over hides the clear art and Next and keeps Home and Replay. Restart then requests
        // the same stage.
        InGameScene.Clear.Set_GameOver();

        Assert.False(ClearPart("m_ClearObj").activeSelf);
        Assert.False(ClearPart("m_Button_Next").activeSelf);
        Assert.True(ClearPart("m_Button_Home").activeSelf && ClearPart("m_Button_Replay").activeSelf);
        InGameScene.Clear.Set_Restart();
        Assert.Equal(new[] { "Scene_InGame" }, SceneManager.Requested);
        Assert.Equal(6, Common.Shared.m_SelectStage);
    }

    [Fact]
    public void ReviewShowsOnceAfterStageFiveAndYesOpensTheStore()
    {
        TestHelpers.Reset();
        InGameScene.Build(5);
        InGameScene.Manager.Set_Spine_StageClear();
        TestHelpers.Run(3.1f);

        Assert.True(InGameScene.Review.gameObject.activeSelf);
        Assert.Equal(Text(eTextData.eReview_Text), TestHelpers.Get<UILabel>(InGameScene.Review, "m_Text").text);
        // The review is recorded as "True" when shown, so the second clear of stage 5 below does
        // not show it again.
        Assert.Equal("True", Saved("Review"));
        InGameScene.Review.Set_Yes();
        TestHelpers.Run(0.5f);
        Assert.Equal(new[] { "market://details?id=com.example.dr" }, Application.OpenedURLs);
        Assert.False(InGameScene.Review.gameObject.activeSelf);

        InGameScene.Manager.Set_Spine_StageClear();
        TestHelpers.Run(3.1f);
        Assert.False(InGameScene.Review.gameObject.activeSelf);
    }

    [Fact]
    public void BackKeyOpensTheExitPopupWhoseYesLeavesAfterTheInterstitial()
    {
        TestHelpers.Reset();
        InGameScene.Build(8, "item_coin");
        DataManager.Shard.Save_Data("Stage_7_Clear", "True");
        InGameScene.Inventory.Add_Item("item_coin");
        InGameScene.Manager.Show_PopupExit();
        // The exit popup does not open straight away. After 1.1 seconds the Escape key opens it,
        // and Home counts an interstitial and requests stage select.
        Assert.False(InGameScene.Exit.gameObject.activeSelf);

        TestHelpers.Run(1.1f);
        Input.PressKey(KeyCode.Escape);
        TestHelpers.Run(0.1f);
        Assert.True(InGameScene.Exit.gameObject.activeSelf);
        InGameScene.Exit.Set_Home();
        Assert.Equal(1, AdNetwork.Interstitials);
        Assert.Equal(new[] { "Scene_StageSelect" }, SceneManager.Requested);
    }

    [Fact]
    public void TextPopupShowsNetworkAndRewardTexts()
    {
        TestHelpers.Reset();
        Popup_Text popup = TestHelpers.Make<Popup_Text>("Popup_Text", p => p
            .Set("m_RewardObj", new GameObject("Reward")).Set("m_CoinCount", TestHelpers.Make<UILabel>("CoinCount")).Set("m_CoinText", TestHelpers.Make<UILabel>("CoinText"))
            .Set("m_NormalObj", new GameObject("Normal")).Set("m_NormalText", TestHelpers.Make<UILabel>("NormalText")));
        // Popup_Text switches between its normal and reward groups: network and reward-failure
        // texts use the normal group, and a reward success uses the reward group with the coin
        // count.
        GameObject reward = TestHelpers.Get<GameObject>(popup, "m_RewardObj"), normal = TestHelpers.Get<GameObject>(popup, "m_NormalObj");

        popup.Set_Network_Failed();
        Assert.True(normal.activeSelf && !reward.activeSelf);
        Assert.Equal(Text(eTextData.eText_Network_Failed_Text), TestHelpers.Get<UILabel>(popup, "m_NormalText").text);

        popup.Set_Reward_Success(30);
        Assert.True(reward.activeSelf && !normal.activeSelf);
        Assert.Equal("30", TestHelpers.Get<UILabel>(popup, "m_CoinCount").text);
        Assert.Equal(Text(eTextData.eText_Reward_Success_Text), TestHelpers.Get<UILabel>(popup, "m_CoinText").text);

        popup.Set_Reward_Failed();
        Assert.Equal(Text(eTextData.eText_Reward_Failed_Text), TestHelpers.Get<UILabel>(popup, "m_NormalText").text);
    }
}
