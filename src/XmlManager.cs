using System.Collections.Generic;
using System.Xml;
using COMMON;
using UnityEngine;

/// <summary>
/// Reads the game's texts and the stages' item tables from the XML files under Resources. Texts
/// answer in UserData.language, or in English where an entry has no text of that language.
/// </summary>
public class XmlManager
{
    private static XmlManager instance = null;

    /// <summary>
    /// Parsed files by Resources path. A missing file is not kept, so it is looked for again.
    /// </summary>
    private Dictionary<string, XmlDocument> m_DocList = new Dictionary<string, XmlDocument>();

    public static XmlManager GetInstance()
    {
        if (instance == null)
        {
            instance = new XmlManager();
        }
        return instance;
    }

    /// <summary>
    /// The file's root element, or null when the file is missing.
    /// </summary>
    private XmlElement Load_Root(string _path)
    {
        XmlDocument t_Doc;
        if (!m_DocList.TryGetValue(_path, out t_Doc))
        {
            TextAsset t_TextAsset = Resources.Load<TextAsset>(_path);
            if (t_TextAsset == null)
            {
                return null;
            }
            t_Doc = new XmlDocument();
            t_Doc.LoadXml(t_TextAsset.text);
            m_DocList.Add(_path, t_Doc);
        }
        return t_Doc.DocumentElement;
    }

    /// <summary>
    /// _node holds one child element per language, named as the Language values.
    /// </summary>
    private string Get_LanguageText(XmlNode _node, string _languageName)
    {
        XmlNode t_Text = _node.SelectSingleNode(_languageName);
        if (t_Text == null)
        {
            t_Text = _node.SelectSingleNode(Language.English.ToString());
        }
        return t_Text.InnerText;
    }

    /// <summary>
    /// _index is a COMMON.eTextData value.
    /// </summary>
    public string LoadAskPopupDataByIndex(int _index)
    {
        XmlNode t_Node = Load_Root("Text/AskPopupData").SelectSingleNode("Text[@Key='" + ((eTextData)_index).ToString() + "']");
        return Get_LanguageText(t_Node, UserData.language.ToString());
    }

    /// <summary>
    /// _index is a COMMON.eTextButtonData value; eYesNoAskPopup's first button is Yes.
    /// </summary>
    public string LoadAskPopupData_FirstBtn_ByIndex(int _index)
    {
        XmlNode t_Node = Load_Root("Text/AskPopupButtonData").SelectSingleNode("Button[@Key='" + ((eTextButtonData)_index).ToString() + "']/First");
        return Get_LanguageText(t_Node, UserData.language.ToString());
    }

    public string LoadAskPopupData_SecondBtn_ByIndex(int _index)
    {
        XmlNode t_Node = Load_Root("Text/AskPopupButtonData").SelectSingleNode("Button[@Key='" + ((eTextButtonData)_index).ToString() + "']/Second");
        return Get_LanguageText(t_Node, UserData.language.ToString());
    }

    public int GetTutorialDataCount()
    {
        return Load_Root("Text/TutorialData").SelectNodes("Page").Count;
    }

    public string LoadTutorialDataByIndex(int _index)
    {
        XmlNode t_Node = Load_Root("Text/TutorialData").SelectNodes("Page")[_index];
        return Get_LanguageText(t_Node, UserData.language.ToString());
    }

    /// <summary>
    /// Hint _index (0 to 2) of stage _stage (1 to 66); _languageName is a Language name.
    /// </summary>
    public string Load_HintData_ByIndex(int _stage, int _index, string _languageName)
    {
        XmlNode t_Node = Load_Root("Text/HintData").SelectSingleNode("Stage[@No='" + _stage.ToString() + "']/Hint[@No='" + _index.ToString() + "']");
        return Get_LanguageText(t_Node, _languageName);
    }

    /// <summary>
    /// The rows of an item table such as "Stage_12/CombineData"; a stage with no table has none.
    /// </summary>
    public int GetItemDataCount(string _path)
    {
        XmlElement t_Root = Load_Root(_path);
        if (t_Root == null)
        {
            return 0;
        }
        return t_Root.SelectNodes("Item").Count;
    }

    /// <summary>
    /// Field _field ("Name", "NeedItem" or "ResultItem") of row _index.
    /// </summary>
    public string LoadItemDataByIndex(string _path, int _index, string _field)
    {
        return Load_Root(_path).SelectNodes("Item")[_index].SelectSingleNode(_field).InnerText;
    }
}
