/*
 * Checks UI_Popup_Base against AndroidButton_Manager's state stack. Show_Popup activates the
 * popup, pushes a state and fires "Show". Popup_Close pops the state and fires "Hide", but keeps
 * the object active and m_isPopupAni set until half a second of frames has run. Popups close
 * last-opened first. On the chapter screen, Escape first closes an open popup, and with none open
 * it shows the exit question.
 */
using COMMON;
using UnityEngine;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// An Animator is added so that the Show and Hide triggers can be read back. The popup starts
    /// inactive, as it would before being shown.
    /// </summary>
    private static UI_Popup_Base MakePopup(string _name)
    {
        UI_Popup_Base t_Popup = TestHelpers.Make<UI_Popup_Base>(_name);
        t_Popup.gameObject.AddComponent<Animator>();
        t_Popup.gameObject.SetActive(false);
        return t_Popup;
    }

    [Fact]
    public void ShowThenCloseHidesAfterTheHideTime()
    {
        TestHelpers.Reset();
        UI_Popup_Base t_Popup = MakePopup("Popup");

        t_Popup.Show_Popup();
        Assert.True(t_Popup.gameObject.activeSelf);
        Assert.Equal(1, AndroidButton_Manager.GetInstance().Get_StateCount());
        Assert.Contains("Show", t_Popup.GetComponent<Animator>().Triggers);

        t_Popup.Popup_Close();
        Assert.Equal(0, AndroidButton_Manager.GetInstance().Get_StateCount());
        Assert.Contains("Hide", t_Popup.GetComponent<Animator>().Triggers);
        // Still shown, and input held, while the hide animation plays.
        Assert.True(t_Popup.gameObject.activeSelf);
        Assert.True(Common.Shared.m_isPopupAni);

        TestHelpers.Run(0.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Fact]
    public void PopupOpenedLastClosesFirst()
    {
        TestHelpers.Reset();
        UI_Popup_Base t_First = MakePopup("First");
        UI_Popup_Base t_Second = MakePopup("Second");

        t_First.Show_Popup();
        t_Second.Show_Popup();
        Assert.Equal(2, AndroidButton_Manager.GetInstance().Get_StateCount());

        // Popping the stack closes the popup on top, which is the one shown last.
        AndroidButton_Manager.GetInstance().PopState();
        TestHelpers.Run(0.5f);
        Assert.False(t_Second.gameObject.activeSelf);
        Assert.True(t_First.gameObject.activeSelf);
        Assert.Equal(1, AndroidButton_Manager.GetInstance().Get_StateCount());

        AndroidButton_Manager.GetInstance().PopState();
        TestHelpers.Run(0.5f);
        Assert.False(t_First.gameObject.activeSelf);
        Assert.Equal(0, AndroidButton_Manager.GetInstance().Get_StateCount());
    }

    [Fact]
    public void BackKeyClosesThePopupThenAsksToLeaveOnTheChapterScreen()
    {
        TestHelpers.Reset();
        UI_Popup_Base t_AskPopup = MakePopup("AskPopup");
        GameObject t_TextRow = new GameObject("TextRow");
        UILabel t_Text = TestHelpers.Make<UILabel>("Text", null, t_TextRow.transform);
        ShopAskPopupController t_Ask = TestHelpers.Make<ShopAskPopupController>("Ask", c => c
            .Set("m_UI_Popup_Base", t_AskPopup)
            .Set("m_Title", TestHelpers.Make<UILabel>("Title"))
            .Set("m_Text", t_Text)
            .Set("m_Yes", TestHelpers.Make<UILabel>("Yes"))
            .Set("m_No", TestHelpers.Make<UILabel>("No")));
        // Select_Chapter gets the ask controller whose popup the back key later opens; here the
        // scene state reads eChapter.
        TestHelpers.Make<Select_Chapter>("Select_Chapter", c => c
            .Set("m_ShopAskPopupController", t_Ask)
            .Set("m_Black", new GameObject("Black").AddComponent<SpriteRenderer>()));
        UI_Popup_Base t_Other = MakePopup("Other");

        Assert.Equal(eSceneType.eChapter, AndroidButton_Manager.GetInstance().GetSceneState());
        // The chapter screen's opening fade holds input for about a second.
        TestHelpers.Run(1.2f);

        // The first Escape closes the open popup and does not open the exit question.
        t_Other.Show_Popup();
        Input.PressKey(KeyCode.Escape);
        TestHelpers.Run(0.5f);
        Assert.False(t_Other.gameObject.activeSelf);
        Assert.False(t_AskPopup.gameObject.activeSelf);

        // With the stack empty, Escape opens the exit question, pushes one state and loads its
        // text from the exit entry of the ask-popup data.
        Input.PressKey(KeyCode.Escape);
        TestHelpers.Run(0.1f);
        Assert.True(t_AskPopup.gameObject.activeSelf);
        Assert.Equal(1, AndroidButton_Manager.GetInstance().Get_StateCount());
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eExit_Text), t_Text.text);
    }
}
