/*
 * Tests for the chapter-select screen. Open builds the screen fresh, and each test calls its tap,
 * drag and exit handlers directly while TestHelpers.Run advances game time. Card reads a card's
 * private m_Chapter_n transform, so a test can check where the handlers left each card. Taps must
 * wait for the opening fade, drags switch cards only past a length threshold, and the exit popup
 * quits only on Yes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;
using Xunit;

public class ChapterSelectTests
{
    private static Select_Chapter Open()
    {
        TestHelpers.Reset();
        return Screens.ChapterSelect();
    }

    private static Transform Card(Select_Chapter screen, int n) { return TestHelpers.Get<Transform>(screen, "m_Chapter_" + n); }

    [Fact]
    public void Opening_fades_the_cover_to_clear_and_ignores_taps_until_then()
    {
        Select_Chapter screen = Open();
        SpriteRenderer black = TestHelpers.Get<SpriteRenderer>(screen, "m_Black");
        // Half a second in, the cover's alpha sits between 0.3 and 0.7. The tap that follows lands
        // during the fade and must change nothing, so card 2 keeps its side position of x 284.
        TestHelpers.Run(0.5f);
        Assert.InRange(black.color.a, 0.3f, 0.7f);
        screen.Set_Chapter_2_Select();
        TestHelpers.Run(0.6f);
        Assert.InRange(black.color.a, 0f, 0.02f);
        Assert.Equal(new Vector3(284, 43, 0), Card(screen, 2).localPosition);
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Fact]
    public void Tapping_the_side_card_centres_it_and_tapping_it_again_opens_its_stages()
    {
        Select_Chapter screen = Open();
        TestHelpers.Run(1.1f);
        screen.Set_Chapter_2_Select();
        TestHelpers.Run(1f);
        // The tapped card 2 is centred at x 0 with scale 1, and card 1 moves aside to x -325 with
        // scale 1.1.
        Assert.Equal(new Vector3(-325, 43, 0), Card(screen, 1).localPosition);
        Assert.Equal(new Vector3(1.1f, 1.1f, 0), Card(screen, 1).localScale);
        Assert.Equal(new Vector3(0, 43, 0), Card(screen, 2).localPosition);
        Assert.Equal(new Vector3(1, 1, 0), Card(screen, 2).localScale);

        Camera camera = TestHelpers.Get<Camera>(screen, "m_MainCamera");
        // A tap on the card that is already centred picks chapter 2, zooms the camera to about 4.8
        // and asks once for the stage-select scene.
        screen.Set_Chapter_2_Select();
        TestHelpers.Run(1.2f);
        Assert.Equal(2, Common.Shared.m_SelectChapter);
        Assert.InRange(camera.orthographicSize, 4.75f, 4.85f);
        Assert.Equal(new[] { "Scene_StageSelect" }, SceneManager.Requested);
    }

    [Fact]
    public void A_long_drag_towards_the_other_card_slides_it_in_and_a_short_one_does_not()
    {
        Select_Chapter screen = Open();
        TestHelpers.Run(1.1f);
        // A 40-pixel drag, from 700 to 660, is too short, so card 1 stays centred. The next press
        // reuses 660 from Input.mousePosition, so 60 pixels left bring card 2 in, and then 80
        // pixels right bring card 1 back.
        Input.mousePosition = new Vector3(700, 300, 0);
        screen.Button_Press();
        Input.mousePosition = new Vector3(660, 300, 0);
        screen.Button_Release();
        TestHelpers.Run(1f);
        Assert.Equal(new Vector3(0, 43, 0), Card(screen, 1).localPosition);

        screen.Button_Press();
        Input.mousePosition = new Vector3(600, 300, 0);
        screen.Button_Release();
        TestHelpers.Run(1f);
        Assert.Equal(new Vector3(0, 43, 0), Card(screen, 2).localPosition);

        screen.Button_Press();
        Input.mousePosition = new Vector3(680, 300, 0);
        screen.Button_Release();
        TestHelpers.Run(1f);
        Assert.Equal(new Vector3(0, 43, 0), Card(screen, 1).localPosition);
    }

    [Fact]
    public void Exit_asks_with_the_exit_text_and_Yes_quits_while_No_only_closes()
    {
        Select_Chapter screen = Open();
        TestHelpers.Run(1.1f);
        ShopAskPopupController ask = Object.FindObjectOfType<ShopAskPopupController>();
        UI_Popup_Base popup = TestHelpers.Get<UI_Popup_Base>(ask, "m_UI_Popup_Base");

        screen.Show_ExitPopup();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex(26), TestHelpers.Get<UILabel>(ask, "m_Text").text);
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex(0), TestHelpers.Get<UILabel>(ask, "m_Yes").text);
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex(0), TestHelpers.Get<UILabel>(ask, "m_No").text);

        ask.Popup_Close();
        TestHelpers.Run(1f);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(0, Application.QuitCount);

        screen.Show_ExitPopup();
        ask.Set_Yes();
        Assert.Equal(1, Application.QuitCount);
    }
}
