/*
 * Tests for the saved user data and the XML text tables. Each test starts from ResetAll, which
 * resets the helpers, removes UserData handlers and reloads the saved values. They check ask-popup
 * texts in each language, hint lookup by stage, hint and language, that UserData changes are saved
 * and reach a registered stamina handler, and that stage item tables are read from XML files under
 * Resources.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    private static void ResetAll()
    {
        TestHelpers.Reset();
        UserData.ClearHandler();
        UserData.LoadData();
    }

    [Fact]
    public void AskPopupTextsComeInTheCurrentLanguage()
    {
        ResetAll();
        GameObject t_TextRow = new GameObject("TextRow");
        UI_Popup_Base t_Popup = TestHelpers.Make<UI_Popup_Base>("AskPopup");
        t_Popup.gameObject.SetActive(false);
        UILabel t_Title = TestHelpers.Make<UILabel>("Title");
        UILabel t_Text = TestHelpers.Make<UILabel>("Text", null, t_TextRow.transform);
        UILabel t_Yes = TestHelpers.Make<UILabel>("Yes");
        UILabel t_No = TestHelpers.Make<UILabel>("No");
        ShopAskPopupController t_Ask = TestHelpers.Make<ShopAskPopupController>("Ask", c => c
            .Set("m_UI_Popup_Base", t_Popup).Set("m_Title", t_Title).Set("m_Text", t_Text)
            .Set("m_Yes", t_Yes).Set("m_No", t_No));

        t_Ask.Show_CoinfailPopup(() => { });
        // With the default language, the coin-fail popup fills all four labels in English.
        Assert.Equal("Not enough coins", t_Title.text);
        Assert.Equal("You don't have enough coins. Go to the shop?", t_Text.text);
        Assert.Equal("Yes", t_Yes.text);
        Assert.Equal("No", t_No.text);

        UserData.language = Language.Korea;
        t_Ask.Show_CoinfailPopup(() => { });
        Assert.Equal("코인 부족", t_Title.text);
        Assert.Equal("예", t_Yes.text);
        Assert.Equal("아니오", t_No.text);

        // German has its own buttons only; its texts answer in English.
        UserData.language = Language.German;
        t_Ask.Show_CoinfailPopup(() => { });
        Assert.Equal("Not enough coins", t_Title.text);
        Assert.Equal("Ja", t_Yes.text);
    }

    [Fact]
    public void HintIsFoundByStageHintAndLanguage()
    {
        ResetAll();
        // The language goes in as the enum's name, such as English or Japanese.
        Assert.Equal("Stage 12, hint 2", XmlManager.GetInstance().Load_HintData_ByIndex(12, 2, Language.English.ToString()));
        Assert.Equal("Stage 66, hint 0", XmlManager.GetInstance().Load_HintData_ByIndex(66, 0, Language.Japanese.ToString()));
    }

    [Fact]
    public void ValuesAreSavedAndHandlersFollowThem()
    {
        ResetAll();
        Assert.Equal(0, UserData.coin);
        Assert.Equal(5, UserData.hp);
        Assert.Equal(100, UserData.stamina);
        Assert.Equal("0", DataManager.Shard.Load_Data("Stamina_Time"));

        int t_Calls = 0;
        UserData.RegisterStaminaCountHandler(() => t_Calls++, true);
        UserData.coin += 30;
        UserData.hp += 2;
        UserData.stamina -= 10;
        UserData.stamina -= 5;
        Assert.Equal(2, t_Calls);

        UserData.ClearHandler();
        UserData.stamina += 1;
        // ClearHandler drops the handler, so a later stamina change leaves the count at 2.
        Assert.Equal(2, t_Calls);

        // LoadData reads the saved values back over the ones in memory.
        DataManager.Shard.Save_Data("User_Coin", "7");
        UserData.LoadData();
        // Coin reads the 7 saved directly instead of the 30 in memory. Hp (5 + 2 = 7) and stamina
        // (100 - 10 - 5 + 1 = 86) come back as the setters saved them.
        Assert.Equal(7, UserData.coin);
        Assert.Equal(7, UserData.hp);
        Assert.Equal(86, UserData.stamina);
    }

    [Fact]
    public void StageItemTablesAreRead()
    {
        ResetAll();
        // The tables are written beside the test binaries under Resources/Stage_901, and the
        // finally block deletes them even if an assert fails.
        string t_Dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Stage_901");
        Directory.CreateDirectory(t_Dir);
        File.WriteAllText(Path.Combine(t_Dir, "CombineData.xml"),
            "<CombineData><Item><Name>item_rope_hook</Name><NeedItem>item_rope,item_hook</NeedItem></Item></CombineData>");
        File.WriteAllText(Path.Combine(t_Dir, "DismantleData.xml"),
            "<DismantleData><Item><Name>item_box</Name><ResultItem>item_key,item_paper</ResultItem></Item></DismantleData>");
        try
        {
            // InGame_DataList is not in the build yet, so its reads are made here as it makes them.
            Assert.Equal(1, XmlManager.GetInstance().GetItemDataCount("Stage_901/CombineData"));
            Assert.Equal("item_rope_hook", XmlManager.GetInstance().LoadItemDataByIndex("Stage_901/CombineData", 0, "Name"));
            Assert.Equal("item_rope,item_hook", XmlManager.GetInstance().LoadItemDataByIndex("Stage_901/CombineData", 0, "NeedItem"));
            Assert.Equal(1, XmlManager.GetInstance().GetItemDataCount("Stage_901/DismantleData"));
            Assert.Equal("item_box", XmlManager.GetInstance().LoadItemDataByIndex("Stage_901/DismantleData", 0, "Name"));
            Assert.Equal("item_key,item_paper", XmlManager.GetInstance().LoadItemDataByIndex("Stage_901/DismantleData", 0, "ResultItem"));
            // A stage with no table gives a count of 0 rather than an error.
            Assert.Equal(0, XmlManager.GetInstance().GetItemDataCount("Stage_902/CombineData"));
        }
        finally
        {
            Directory.Delete(t_Dir, true);
        }
    }
}
