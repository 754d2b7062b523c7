/*
 * Drives the stamina menu, the HP labels, the in-game HP and damage flow, and the game-over
 * sequence through simulated frames. Each test starts from TestHelpers.Reset, builds the
 * components it needs with their serialized fields filled by name, then advances time with Run and
 * checks labels, gauges, saved prefs and object activity. The stamina tests steer the refill timer
 * by writing the "Stamina_Time" pref with SaveDue before frames run.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class StaminaHpTests
{
    /// <summary>
    /// Assigned inside MakeStamina's fill, so after each call they point at the newest menu's
    /// widgets.
    /// </summary>
    private UILabel m_Time, m_Minus;
    private UI2DSprite m_Gage;

    private Menu_Stamina MakeStamina()
    {
        // The fill runs before Awake, so the menu's own startup already sees every widget wired.
        Menu_Stamina t_Menu = TestHelpers.Make<Menu_Stamina>("Stamina", c => c.Set("m_Text_Count", TestHelpers.Make<UILabel>("Count"))
            .Set("m_Text_Time", m_Time = TestHelpers.Make<UILabel>("Time")).Set("m_Gage", m_Gage = TestHelpers.Make<UI2DSprite>("Gage"))
            .Set("m_MinusCount", m_Minus = TestHelpers.Make<UILabel>("Minus")));
        // Starts hidden so the test can show that spending stamina is what activates it.
        m_Minus.gameObject.SetActive(false);
        // A few frames let the menu read the saved time and draw its first label.
        TestHelpers.Run(0.1f);
        return t_Menu;
    }

    private static void SaveDue(int _seconds)
    {
        // Stores the moment the next point is due as DateTime ticks; a negative argument puts that
        // moment in the past.
        DataManager.Shard.Save_Data("Stamina_Time", DateTime.Now.AddSeconds(_seconds).Ticks.ToString());
    }

    private static InGame_CameraController MakeCamera()
    {
        // No reference to this object is kept; it only has to exist in the scene.
        new GameObject("CameraTarget");
        GameObject t_Camera = new GameObject("Camera");
        t_Camera.AddComponent<Camera>();
        t_Camera.AddComponent<ProCamera2D>();
        // The UI camera is handed over through the serialized field, as the inspector would.
        return t_Camera.AddComponent<InGame_CameraController>().Set("m_UICamera", new GameObject("UICamera").AddComponent<Camera>());
    }

    [Fact]
    public void StaminaRefillsFromTheSavedTime()
    {
        TestHelpers.Reset();
        UserData.stamina = 50;
        Menu_Stamina t_Menu = MakeStamina();
        // First run ("0" saved): nothing is added, the timer starts.
        Assert.Equal(50, UserData.stamina);
        // Two texts are accepted because the 0.1 s of setup frames can cross a second boundary.
        Assert.Contains(m_Time.text, new[] { "02:00", "01:59" });

        // Back after 250 s: three points, and 110 s to the next.
        UnityEngine.Object.DestroyImmediate(t_Menu.gameObject);
        SaveDue(-250);
        MakeStamina();
        // 250 s past due gives one point for the due moment and two more for two whole 120 s
        // intervals, leaving 10 s into the next, so 110 s remain.
        Assert.Equal(53, UserData.stamina);
        Assert.Contains(m_Time.text, new[] { "01:50", "01:49" });

        SaveDue(-1);
        // A point due 1 s ago lands within these frames, and the countdown restarts at the full
        // two minutes.
        TestHelpers.Run(1.1f);
        Assert.Equal(54, UserData.stamina);
        Assert.Contains(m_Time.text, new[] { "01:59", "01:58" });

        // Resumed after 250 s suspended: three points, and 110 s to the next.
        SaveDue(-250);
        // The same 250 s catch-up happens while the menu stays open, not only on a fresh start.
        TestHelpers.Run(1.1f);
        Assert.Equal(57, UserData.stamina);
        Assert.Contains(m_Time.text, new[] { "01:50", "01:49" });

        UserData.stamina = 99;
        SaveDue(-1);
        // Reaching the cap of 100 shows "MAX" and resets the saved time to "0", which stops the
        // timer.
        TestHelpers.Run(1.1f);
        Assert.Equal(100, UserData.stamina);
        Assert.Equal("MAX", m_Time.text);
        Assert.Equal("0", DataManager.Shard.Load_Data("Stamina_Time"));
    }

    [Fact]
    public void StaminaBoughtAboveTheCapIsKeptOnRestart()
    {
        TestHelpers.Reset();
        // Stamina bought above the cap is not trimmed, and no catch-up is added despite the
        // overdue time.
        UserData.stamina = 150;
        SaveDue(-250);
        MakeStamina();
        Assert.Equal(150, UserData.stamina);
        Assert.Equal("MAX", m_Time.text);
        Assert.Equal("0", DataManager.Shard.Load_Data("Stamina_Time"));
    }

    [Fact]
    public void SpendingStaminaDrainsTheGaugeAndStartsTheTimer()
    {
        TestHelpers.Reset();
        // After Reset stamina is full, so the timer label reads "MAX".
        Menu_Stamina t_Menu = MakeStamina();
        Assert.Equal("MAX", m_Time.text);

        t_Menu.Set_Use_Stamina(5);
        Assert.Equal(95, UserData.stamina);
        Assert.Equal("-5", m_Minus.text);
        Assert.True(m_Minus.gameObject.activeSelf);
        // Dropping below the cap saves a due time, which starts the countdown.
        Assert.NotEqual("0", DataManager.Shard.Load_Data("Stamina_Time"));

        TestHelpers.Run(0.5f);
        Assert.InRange(m_Minus.color.a, 0.3f, 0.7f);
        // Halfway through, the gauge is between the old fill of 1.0 and the new 0.95, which is 95
        // out of 100.
        Assert.InRange(m_Gage.fillAmount, 0.955f, 0.995f);

        TestHelpers.Run(0.6f);
        Assert.Equal(0f, m_Minus.color.a);
        // After about 1.1 s the minus label has fully faded and settled at its final offset.
        Assert.Equal(27f, m_Minus.transform.localPosition.y);
        Assert.Equal(0.95f, m_Gage.fillAmount, 4);
    }

    [Fact]
    public void HpLabelsFollowUserData()
    {
        TestHelpers.Reset();
        UserData.hp = 7;
        UILabel t_Menu = TestHelpers.Make<UILabel>("Menu");
        UILabel t_Shop = TestHelpers.Make<UILabel>("Shop");
        TestHelpers.Make<Menu_Hp>("Hp", c => c.Set("m_Text_Count", t_Menu).Set("m_Shop_Text_Count", t_Shop));
        TestHelpers.Run(0.1f);
        Assert.Equal("7", t_Menu.text);
        Assert.Equal("7", t_Shop.text);

        // No frames run here, so the labels follow the change to hp directly rather than being
        // refreshed in Update.
        UserData.hp += 2;
        Assert.Equal("9", t_Menu.text);
        Assert.Equal("9", t_Shop.text);
    }

    [Fact]
    public void EachHitTakesALifeUntilGameOverAndResetRestores()
    {
        TestHelpers.Reset();
        UserData.hp = 2;
        MakeCamera();
        SkeletonAnimation t_Heart = TestHelpers.Make<SkeletonAnimation>("Heart");
        UILabel t_Life = TestHelpers.Make<UILabel>("Life");
        UI2DSprite t_Bar = TestHelpers.Make<UI2DSprite>("Bar");
        GameObject t_GameOver = new GameObject("GameOver");
        t_GameOver.SetActive(false);
        TestHelpers.Make<InGame_HpController>("Hp", c => c.Set("m_SpineHeart", t_Heart).Set("m_Life", t_Life)
            .Set("m_LifeBar", t_Bar).Set("m_InGame_GameOver", t_GameOver));
        SkeletonAnimation t_Effect = TestHelpers.Make<SkeletonAnimation>("Effect");
        SkeletonAnimation t_Effect2 = TestHelpers.Make<SkeletonAnimation>("Effect2");
        t_Effect.gameObject.SetActive(false);
        t_Effect2.gameObject.SetActive(false);
        DamageController t_Damage = TestHelpers.Make<DamageController>("Damage", c => c.Set("m_SpineDamageList", new System.Collections.Generic.List<SkeletonAnimation> { t_Effect, t_Effect2 }));
        TestHelpers.Run(0.1f);

        bool t_Ended = false;
        // The callback fires only once the hit effect has finished, about 2 s later.
        t_Damage.Show_DamageType_1(0, () => t_Ended = true);
        Assert.True(t_Effect.gameObject.activeSelf);
        Assert.Equal("1", t_Life.text);
        TestHelpers.Run(2.1f);
        Assert.True(t_Ended);
        Assert.False(t_Effect.gameObject.activeSelf);
        // One life left out of two gives a half-full bar.
        Assert.Equal(0.5f, t_Bar.fillAmount);
        Assert.False(t_GameOver.activeSelf);

        t_Damage.Show_DamageType_1(0, null);
        TestHelpers.Run(2.1f);
        Assert.Equal("0", t_Life.text);
        // The second hit brings lives to zero, which activates the game-over object.
        Assert.True(t_GameOver.activeSelf);

        // Life_Reset restores the starting two lives, a full bar and the first heart animation.
        InGame_HpController.GetInstance().Life_Reset();
        TestHelpers.Run(1.1f);
        Assert.Equal("2", t_Life.text);
        Assert.Equal(1f, t_Bar.fillAmount);
        Assert.Equal("ani_1_1", t_Heart.AnimationName);

        // A second hit while the first still plays: each handler runs once, the flag holds until the last ends.
        t_GameOver.SetActive(false);
        int t_Ends = 0;
        t_Damage.Show_DamageType_1(0, () => t_Ends++);
        TestHelpers.Run(1f);
        // Starting a second hit ends the first at once: its callback runs and its effect hides,
        // and the new hit uses the second effect at index 1.
        t_Damage.Show_DamageType_1(1, () => t_Ends++);
        Assert.Equal(1, t_Ends);
        Assert.False(t_Effect.gameObject.activeSelf);
        TestHelpers.Run(1.1f);
        // The damage flag stays set while the later hit is still playing.
        Assert.True(DamageController.IsDamage);
        Assert.True(t_Effect2.gameObject.activeSelf);
        TestHelpers.Run(1f);
        Assert.Equal(2, t_Ends);
        Assert.False(DamageController.IsDamage);
        Assert.False(t_Effect2.gameObject.activeSelf);
        Assert.True(t_GameOver.activeSelf);

        // Damage past the remaining lives still ends at zero and game over.
        t_GameOver.SetActive(false);
        InGame_HpController.GetInstance().Life_Reset();
        TestHelpers.Run(1.1f);
        // Damage larger than the remaining two lives clamps at zero rather than going negative.
        InGame_HpController.GetInstance().Damage(3);
        TestHelpers.Run(1f);
        Assert.Equal("0", t_Life.text);
        Assert.Equal(0f, t_Bar.fillAmount);
        Assert.True(t_GameOver.activeSelf);
    }

    [Theory]
    [InlineData("S38_GameOverEffect")]
    [InlineData("S47_DieTop")]
    [InlineData("S46_DieFloor")]
    public void GameOverFadesInThenShowsTheClearPopupAsGameOver(string _from)
    {
        TestHelpers.Reset();
        InGame_CameraController t_Camera = MakeCamera();
        TestHelpers.Make<TouchController>("Touch", c => c.Set("m_UICamera", t_Camera.GetComponent<Camera>())
            .Set("m_Touch", new GameObject("Hand").transform).Set("m_Touch_UseItem", new GameObject("UseItem").AddComponent<Animator>())
            .Set("m_InGame_CameraController", t_Camera));
        GameObject t_ClearObj = new GameObject("ClearObj"), t_Next = new GameObject("Next"), t_Replay = new GameObject("Replay");
        Popup_Clear t_Popup = TestHelpers.Make<Popup_Clear>("Popup_Clear", c => c.Set("m_ClearObj", t_ClearObj).Set("m_Title_Clear", new GameObject("Title"))
            .Set("m_Button_Home", new GameObject("Home")).Set("m_Button_Next", t_Next).Set("m_Button_Replay", t_Replay));
        // The popup and its replay button start hidden so the test can show the sequence turning
        // them on.
        t_Popup.gameObject.SetActive(false);
        t_Replay.SetActive(false);
        GameObject t_GameOverObj = new GameObject("GameOverObj");
        t_GameOverObj.SetActive(false);
        UI2DSprite t_Black = TestHelpers.Make<UI2DSprite>("Black");
        UI2DSprite t_Title = TestHelpers.Make<UI2DSprite>("GameOverTitle");
        t_Title.gameObject.SetActive(false);
        TestHelpers.Make<InGame_GameOver>("InGame_GameOver", c => c.Set("m_GameOverObj", t_GameOverObj).Set("m_BlackBG", t_Black)
            .Set("m_GameOverBG", TestHelpers.Make<UI2DSprite>("GameOverBG")).Set("m_GameOverTitle", t_Title).Set("m_Popup_Clear", t_Popup)
            .Set("m_TitleSpriteList", new System.Collections.Generic.List<Sprite> { Resources.Load<Sprite>("Title_0"), Resources.Load<Sprite>("Title_1") }));

        // Each source reaches game over through its own entry point.
        if (_from == "S38_GameOverEffect")
            TestHelpers.Make<S38_GameOverEffect>(_from).GameOver();
        else if (_from == "S47_DieTop")
            TestHelpers.Make<S47_DieTop>(_from).Set_GameOver();
        else
        {
            var t_Floors = new System.Collections.Generic.List<GameObject> { new GameObject("F0"), new GameObject("F1"), new GameObject("F2"), new GameObject("F3") };
            S46_DieFloor t_Floor = TestHelpers.Make<S46_DieFloor>(_from, c => c.Set("m_DieFloorList", t_Floors));
            // With four floors, the first three doors do not end the game.
            for (int i = 0; i < 3; i++)
                t_Floor.OpenDoor();
            Assert.False(t_GameOverObj.activeSelf);
            t_Floor.OpenDoor();
        }

        Assert.True(t_GameOverObj.activeSelf);
        // Game over stops the ProCamera2D component.
        Assert.False(t_Camera.GetComponent<ProCamera2D>().enabled);
        TestHelpers.Run(1f);
        // After 1 s the black background is part-way through its fade-in, and the popup is not
        // shown yet.
        Assert.InRange(t_Black.color.a, 0.3f, 0.7f);
        Assert.False(t_Popup.gameObject.activeSelf);

        TestHelpers.Run(2.5f);
        // By 3.5 s the clear popup appears in its game-over form, with the clear parts and the
        // next button hidden and replay shown.
        Assert.True(t_Popup.gameObject.activeSelf);
        Assert.False(t_ClearObj.activeSelf);
        Assert.False(t_Next.activeSelf);
        Assert.True(t_Replay.activeSelf);
        // The title uses the second sprite in the list.
        Assert.Equal("Title_1", t_Title.sprite2D.name);
    }
}
