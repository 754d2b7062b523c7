/*
 * Drives a settings popup. It toggles background music and sound effects and keeps their on/off
 * button sprites in step with SoundManager. It refreshes localized labels when the language
 * changes and opens external help pages in the browser. Start creates or reads a persistent
 * support ID; its last 12 characters are shown on the user ID label and sent to a server that may
 * grant a coin reward. Cloud save flattens coins, per-stage progress and the GDPR flag into one
 * comma-separated string, and cloud load reads it back by position, so both methods must change
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Velrovo;
using System.Text;

public class Setting_Popup : UI_Popup_Base
{   
    [SerializeField] private UI2DSprite m_BGM_On;
    [SerializeField] private UI2DSprite m_BGM_Off;
    [SerializeField] private UI2DSprite m_SE_On;
    [SerializeField] private UI2DSprite m_SE_Off;

    [SerializeField] private GameObject m_Button_GDPR;
    [SerializeField] private GameObject m_Line;
    [SerializeField] private GameObject m_Button_Cloud_Save;
    [SerializeField] private GameObject m_Button_Cloud_Load;

    [SerializeField] private Chapter_Detail_Controller m_Chapter_Detail_Controller;
    [SerializeField] private Popup_ContactUsCheck m_Popup_ContactUsChaeck;    
    [SerializeField] private Popup_GDPR_Remove m_Popup_GDPR_Remove;

    /// <summary>
    /// Index 0 is given to the button that matches the current sound state and index 1 to the other
    /// button. Every toggle reads both entries, so the list needs at least two sprites.
    /// </summary>
    [SerializeField] private List<Sprite> m_Button_SpriteList = new List<Sprite>();

    [SerializeField] private UILabel m_Version;

    //Language
    [Header("----- Language Text -----")]
    [SerializeField] private UILabel m_Text_Title;
    [SerializeField] private UILabel m_Text_BGM;
    [SerializeField] private UILabel m_Text_SE;
    [SerializeField] private UILabel m_Text_LanguageTitle;
    [SerializeField] private UILabel m_Text_Privacy;
    [SerializeField] private UILabel m_Text_Service;
    [SerializeField] private UILabel m_Text_CantactUs;
    [SerializeField] private UILabel m_Text_CantactUsCheck;
    [SerializeField] private UILabel m_Text_UserID;    

    /// <summary>
    /// Language the labels were last filled for. Set_Reload compares it with UserData.language so
    /// it can skip reloading text when nothing changed.
    /// </summary>
    private Language m_language;

    /// <summary>
    /// Full support ID, kept in Prefs so it stays the same across launches. csUserUUID holds its
    /// last 12 characters, which is what the label shows and what the reward request sends.
    /// </summary>
    private string userSuppotUUID = string.Empty;
    private string csUserUUID = string.Empty;

    /// <summary>
    /// Coin amount returned by the reward server; it is reset to 0 before each request.
    /// </summary>
    private int supportRewardRequest = 0;

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so the first Set_Reload may run
    /// while csUserUUID is still empty. Start fills every label again afterwards.
    /// </summary>
    void OnEnable()
    {
        Set_Reload();
    }    

    public void Set_Reload()
    {
        // Texts are reloaded only when the language differs from the cached one. The optional
        // labels are null-checked because they may be left unassigned in the inspector.
        if (m_language != UserData.language)
        {
            m_Text_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_Title);
            m_Text_BGM.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_BGM);
            m_Text_SE.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_SE);
            m_Text_LanguageTitle.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_LanguageTitle);

            if (m_Text_Privacy != null)    
                m_Text_Privacy.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_Privacy);

            if (m_Text_Service != null)
                m_Text_Service.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_Service);

            if (m_Text_CantactUs != null)
                m_Text_CantactUs.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_CantactUs);

            if (m_Text_CantactUsCheck != null)
                m_Text_CantactUsCheck.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eContactUsCheckButton);

            if (m_Text_UserID != null)
            {
                m_Text_UserID.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eUserID);
                // The ID label is the localized caption followed directly by the 12-character ID,
                // with no separator added here.
                m_Text_UserID.text += csUserUUID;
            }

            m_language = UserData.language;
        }
    }

    void Start()
    {
        if (m_Button_GDPR != null)
        {
            // The GDPR button is shown in GDPR countries or once the user has agreed. Otherwise it
            // is hidden and the version label's parent is moved to x = 0, keeping its y and z.
            if (Velrovo.Common.isGDPRCountry || (Velrovo.Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false) == true))
            { 
                m_Button_GDPR.gameObject.SetActive(true);
            }
            else
            {
                m_Button_GDPR.gameObject.SetActive(false);
                m_Version.transform.parent.transform.localPosition = new Vector3(0f, m_Version.transform.parent.transform.localPosition.y, m_Version.transform.parent.transform.localPosition.z);
            }
        }

        // On the first run no ID is stored, so the device UUID is fetched and saved. Later runs
        // use the saved value instead of asking the device again.
        string _userUUID = Prefs.GetString(PrefsKeys.userSuppotUUID, string.Empty);
        if (_userUUID == string.Empty)
        {
            userSuppotUUID = PlatformToolsManager.Instance.GetDeviceUUID();            
            Prefs.SetString(PrefsKeys.userSuppotUUID, userSuppotUUID);
        }
        else
        {
            userSuppotUUID = Prefs.GetString(PrefsKeys.userSuppotUUID, string.Empty);
        }

        // Keeps only the last 12 characters, so the stored ID must be at least 12 characters long.
        // For example, a 36-character ID yields characters 24 through 35.
        csUserUUID = userSuppotUUID.Substring(userSuppotUUID.Length - 12);

        // Sprites follow what SoundManager reports rather than a local flag, so the popup matches
        // the real sound state when it opens.
        if (SoundManager.GetInstance().IsBGM())
        {
            m_BGM_On.sprite2D = m_Button_SpriteList[0];
            m_BGM_Off.sprite2D = m_Button_SpriteList[1];
        }
        else
        {
            m_BGM_On.sprite2D = m_Button_SpriteList[1];
            m_BGM_Off.sprite2D = m_Button_SpriteList[0];
        }

        if (SoundManager.GetInstance().IsEffect())
        {
            m_SE_On.sprite2D = m_Button_SpriteList[0];
            m_SE_Off.sprite2D = m_Button_SpriteList[1];
        }
        else
        {
            m_SE_On.sprite2D = m_Button_SpriteList[1];
            m_SE_Off.sprite2D = m_Button_SpriteList[0];
        }

        // Caches the language so that later OnEnable calls skip reloading texts until the language
        // changes.
        m_language = UserData.language;

        //Language        
        m_Text_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_Title);
        m_Text_BGM.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_BGM);
        m_Text_SE.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_SE);
        m_Text_LanguageTitle.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_LanguageTitle);

        if (m_Text_Privacy != null)    
            m_Text_Privacy.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_Privacy);

        if (m_Text_Service != null)
            m_Text_Service.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_Service);

        if (m_Text_CantactUs != null)
            m_Text_CantactUs.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eSetting_CantactUs);

        if (m_Text_CantactUsCheck != null)
            m_Text_CantactUsCheck.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eContactUsCheckButton);
        
        if (m_Text_UserID != null)
        {
            m_Text_UserID.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eUserID);
            m_Text_UserID.text += csUserUUID;
        }            

        m_Version.text = DataManager.Shard.Load_Data("Version");
    }    

    //BGM On
    public void Set_BGM_On()
    {
        // The sprites are then chosen from IsBGM after the change, so they show whatever state
        // SoundManager actually ended in. The click sound is requested last.
        SoundManager.GetInstance().BGM_Active(true);

        if (SoundManager.GetInstance().IsBGM())
        {
            m_BGM_On.sprite2D = m_Button_SpriteList[0];
            m_BGM_Off.sprite2D = m_Button_SpriteList[1];
        }
        else
        {
            m_BGM_On.sprite2D = m_Button_SpriteList[1];
            m_BGM_Off.sprite2D = m_Button_SpriteList[0];
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    //BGM off    
    public void Set_BGM_Off()
    {
        SoundManager.GetInstance().BGM_Active(false);

        if (SoundManager.GetInstance().IsBGM())
        {
            m_BGM_On.sprite2D = m_Button_SpriteList[0];
            m_BGM_Off.sprite2D = m_Button_SpriteList[1];
        }
        else
        {
            m_BGM_On.sprite2D = m_Button_SpriteList[1];
            m_BGM_Off.sprite2D = m_Button_SpriteList[0];
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    //SE On    
    public void Set_SE_On()
    {
        // Effect_Active runs before Play_Common_SE, so the click sound is requested under the new
        // effect setting.
        SoundManager.GetInstance().Effect_Active(true);

        if (SoundManager.GetInstance().IsEffect())
        {
            m_SE_On.sprite2D = m_Button_SpriteList[0];
            m_SE_Off.sprite2D = m_Button_SpriteList[1];
        }
        else
        {
            m_SE_On.sprite2D = m_Button_SpriteList[1];
            m_SE_Off.sprite2D = m_Button_SpriteList[0];
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    //SE off    
    public void Set_SE_Off()
    {
        SoundManager.GetInstance().Effect_Active(false);

        if (SoundManager.GetInstance().IsEffect())
        {
            m_SE_On.sprite2D = m_Button_SpriteList[0];
            m_SE_Off.sprite2D = m_Button_SpriteList[1];
        }
        else
        {
            m_SE_On.sprite2D = m_Button_SpriteList[1];
            m_SE_Off.sprite2D = m_Button_SpriteList[0];
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    //Language
    public void Set_Language()
    {

    }

    //Facebook
    public void Set_Facebook()
    {
        // Plays the click sound and opens an external page in the system browser.
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        Application.OpenURL("https://www.facebook.com/examplegamesplay");
    }

    //Privacy
    public void Set_Privacy()
    {        
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Application.OpenURL("http://gdprinfo.example:33364/GdprServer/aosdesc.html");
    }

    //Cantact Us
    public void Set_CantactUs()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        // Korean users get the Korean help center page; every other language gets the English
        // page.
        if (Language.Korea == UserData.language)
            Application.OpenURL("https://support.example/hc/ko");
        else
            Application.OpenURL("https://support.example/hc/en-us");
    }

    public void Set_CantactUsCheck()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // When the device reports no network, only the click sound plays. Otherwise the flag and
        // the loading overlay stay up until WaitForRequest finishes.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // m_isPopupAni stays set for the length of the request and is cleared on every result
            // path in WaitForRequest.
            COMMON.Common.Shared.m_isPopupAni = true;

            supportRewardRequest = 0;
            StageSelectManager.GetInstance().m_Loading.SetActive(true);

            string url = Velrovo.Common.velrovoDoor_URL;

            WWWForm form = new WWWForm();
            // The request posts the 12-character ID as idx, plus the game ID. The server answers
            // with a plain integer.
            form.AddField("idx", csUserUUID);
            form.AddField("gameid", Velrovo.Common.velrovoGameID);

            WWW www = new WWW(url, form);
            StartCoroutine(WaitForRequest(www));
        }        
    }

    /// <summary>
    /// Yielding the WWW object suspends the coroutine until the download completes. A positive
    /// answer shows the popup with that amount and adds it to UserData.coin. Zero, a negative
    /// number or a network error all show the no-reward popup. Every path clears the flag, hides
    /// the loading overlay and disposes the request.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {    
        yield return www;

        if (www.error == null)
        {
            // Example: a body of "50" grants 50 coins, while "0" or "-1" grants nothing.
            supportRewardRequest = int.Parse(www.text);

            if (supportRewardRequest <= 0)
            {
                COMMON.Common.Shared.m_isPopupAni = false;
                StageSelectManager.GetInstance().m_Loading.SetActive(false);
                m_Popup_ContactUsChaeck.Show_Popup();
                m_Popup_ContactUsChaeck.Set_Popup(false, 0);
            }
            else
            {
                COMMON.Common.Shared.m_isPopupAni = false;
                StageSelectManager.GetInstance().m_Loading.SetActive(false);
                m_Popup_ContactUsChaeck.Show_Popup();
                m_Popup_ContactUsChaeck.Set_Popup(true, supportRewardRequest);
                // The popup receives the granted amount, not the new total; the coin total is then
                // raised by that amount.
                UserData.coin += supportRewardRequest;
            }

            www.Dispose();
        }
        else
        {
            COMMON.Common.Shared.m_isPopupAni = false;
            StageSelectManager.GetInstance().m_Loading.SetActive(false);
            m_Popup_ContactUsChaeck.Show_Popup();
            m_Popup_ContactUsChaeck.Set_Popup(false, 0);

            www.Dispose();
        }
    }    

    //Button Sound
    public void Button_Sound()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    //To Cloud
    public void Cloud_Save()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // When the user is not logged in, this only starts login, and the user has to press
            // save again afterwards.
            if (GameServices.Instance.IsLoggedIn())
            {
                // Every field is followed by a comma. The order is coins, then for stages 1 to 66
                // the Open value, the Clear value and the Hint_0 to Hint_2 Buy values, then the
                // GDPR flag. That makes 1 + 66 × 5 + 1 = 332 fields, which Cloud_Load reads by
                // position.
                StringBuilder _Data = new StringBuilder();

                //재화 값 먼저 넣어줌 idx : 0 / 꺼낼때 해당 순서에 맞춰서 꺼내줍시다.
                _Data.Append(UserData.coin.ToString());
                _Data.Append(',');

                // The stage count 66 must match the loop in Cloud_Load.
                for (int i = 1; i <= 66; ++i)
                {                    
                    StringBuilder _Key = new StringBuilder();

                    _Key.Append("Stage_");    //Front
                    _Key.Append(i.ToString());    // 1, 2, 3
                    _Key.Append("_Open");       //End

                    string _Get_Open_Data = DataManager.Shard.Load_Data(_Key.ToString());

                    // Keys that were never saved are written as "-1". Cloud_Load skips those
                    // fields, so the local value is left as it is.
                    if (_Get_Open_Data == null)
                    {                        
                        _Data.Append("-1");
                        _Data.Append(',');
                    }                        
                    else
                    {
                        _Data.Append(_Get_Open_Data);
                        _Data.Append(',');
                    }

                    // The same builder is cleared and reused to build the next key.
                    _Key.Remove(0, _Key.Length);
                    _Key.Append("Stage_");    //Front
                    _Key.Append(i.ToString());    // 1, 2, 3
                    _Key.Append("_Clear");       //End

                    string _Get_Clear_Data = DataManager.Shard.Load_Data(_Key.ToString());

                    if (_Get_Clear_Data == null)
                    {                        
                        _Data.Append("-1");
                        _Data.Append(',');
                    }                        
                    else
                    {
                        _Data.Append(_Get_Clear_Data);
                        _Data.Append(',');
                    }

                    // There are three hint slots per stage, with keys Stage_<i>_Hint_0_Buy to
                    // Stage_<i>_Hint_2_Buy.
                    for (int j = 0; j <= 2; ++j)
                    {
                        _Key.Remove(0, _Key.Length);
                        _Key.Append("Stage_");    //Front
                        _Key.Append(i.ToString());    // 1, 2, 3
                        _Key.Append("_Hint_");
                        _Key.Append(j.ToString());       // 0, 1, 2                       
                        _Key.Append("_Buy");       //End

                        string _Get_Buy_Data = DataManager.Shard.Load_Data(_Key.ToString());

                        if (_Get_Buy_Data == null)
                        {                        
                            _Data.Append("-1");
                            _Data.Append(',');
                        }                        
                        else
                        {
                            _Data.Append(_Get_Buy_Data);
                            _Data.Append(',');
                        }
                    }
                }

                // bool.ToString gives "True" or "False", which bool.Parse in Cloud_Load reads
                // back.
                _Data.Append(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false).ToString());
                // This trailing comma makes Split in Cloud_Load return one extra empty element,
                // which its break check relies on.
                _Data.Append(',');

                // The loading overlay is shown here; this method does not hide it.
                StageSelectManager.GetInstance().m_Loading.SetActive(true);
                GameCenterManager.GetInstance().SaveToCloud(_Data.ToString());
            }
            else
            {
                GameCenter_LogIn();
            }
        }
    }

    //To Cloud Load
    public void Cloud_Load()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (GameServices.Instance.IsLoggedIn())
            {
                StageSelectManager.GetInstance().m_Loading.SetActive(true);

                // The callback rebuilds each key in the same order as Cloud_Save and consumes one
                // field per key through _idx. Example: a full save splits into 333 elements, the
                // 332 fields plus the empty one after the last comma. After stage 66, _idx is 1 +
                // 66 × 5 = 331 = Length − 2, which is where the GDPR flag sits.
                GameCenterManager.GetInstance().LoadFromCloud((string dataToLoad) =>
                { 
                    int _idx = 0;

                    string[] _Splited_Data = null;
                    _Splited_Data = dataToLoad.Split(',');   //, 콤마를 기준으로 자름

                    //재화값 먼저 꺼냄!
                    UserData.coin = int.Parse(_Splited_Data[_idx]);
                    _idx++;

                    for (int i = 1; i <= 66; ++i)
                    {
                        StringBuilder _Key = new StringBuilder();

                        _Key.Append("Stage_");    //Front
                        _Key.Append(i.ToString());    // 1, 2, 3
                        _Key.Append("_Open");       //End

                        // A "-1" field means the key was absent when the data was saved, so
                        // nothing is written and the local value stays.
                        if (!_Splited_Data[_idx].Equals("-1"))
                        {
                            DataManager.Shard.Save_Data(_Key.ToString(), _Splited_Data[_idx]);                            
                        }
                        
                        _idx++;

                        _Key.Remove(0, _Key.Length);
                        _Key.Append("Stage_");    //Front
                        _Key.Append(i.ToString());    // 1, 2, 3
                        _Key.Append("_Clear");       //End

                        if (!_Splited_Data[_idx].Equals("-1"))
                        {
                            DataManager.Shard.Save_Data(_Key.ToString(), _Splited_Data[_idx]);                            
                        }
                        
                        _idx++;

                        for (int j = 0; j <= 2; ++j)
                        {                            
                            _Key.Remove(0, _Key.Length);
                            _Key.Append("Stage_");    //Front
                            _Key.Append(i.ToString());    // 1, 2, 3
                            _Key.Append("_Hint_");
                            _Key.Append(j.ToString());       // 0, 1, 2                       
                            _Key.Append("_Buy");       //End

                            if (!_Splited_Data[_idx].Equals("-1"))
                            {
                                DataManager.Shard.Save_Data(_Key.ToString(), _Splited_Data[_idx]);                                
                            }   

                            _idx++;
                        }

                        // Stops early when the next field is the GDPR flag, so a save holding
                        // fewer stages also loads. With n stages, Length is 5n + 3, and the break
                        // fires once _idx reaches 5n + 1.
                        if (_Splited_Data.Length - 2 == _idx)
                            break;
                    }

                    Velrovo.Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, bool.Parse(_Splited_Data[_idx]));
                        
                    StageSelectManager.GetInstance().m_Loading.SetActive(false);
                    // Set_Setting is called on the chapter controller only after every value has
                    // been written.
                    m_Chapter_Detail_Controller.Set_Setting();
                });                                
            }
            else
            {
                GameCenter_LogIn();
            }
        }            
    }

    public void GameCenter_LogIn()
    {
        // Login is only attempted when the device reports a network connection.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameCenterManager.GetInstance().LogIn();
        }
    }

    public void Show_GDPRPopup()
    {
        m_Popup_GDPR_Remove.Show_Popup();
    }

    //Exit
    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        // Closing is done through PopState on AndroidButton_Manager instead of hiding the object
        // here.
        AndroidButton_Manager.GetInstance().PopState();
    }
}
