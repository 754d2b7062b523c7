/*
 * Drives one hint slot on the hint popup. Start prices the slot from the current stage and
 * m_Index, draws that price as digit sprites, checks the saved purchase flag for this stage and
 * slot, and loads the localized hint text into a scroll panel. The player unlocks the slot either
 * by paying coins through the Buy then Yes/No buttons or by watching a rewarded video. Both paths
 * hide m_Lock, show m_Open and save under the same key. That key is built once in Start and kept
 * in _sb, so Start must run before any purchase handler.
 */
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;

// 힌트 버튼
public class Hint : MonoBehaviour
{
    [SerializeField]
    private int m_Index;
    [SerializeField]
    private GameObject m_Lock;
    [SerializeField]
    private GameObject m_Open;

    [SerializeField]
    private Transform m_Button_Buy;
    [SerializeField]
    private GameObject m_Button_FreeVideo;

    [SerializeField]
    private UIPanel m_ScrollViewPanel;
    [SerializeField]
    private UILabel m_Text;
    [SerializeField]
    private BoxCollider2D m_TextCollider;

    [SerializeField]
    private GameObject m_Button_Buy_Obj;
    [SerializeField]
    private GameObject m_Button_YesNo_Obj;

    [SerializeField]
    private List<UI2DSprite> m_PriceList = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_PriceSprite_List = new List<Sprite>();

    private bool m_IsBuy;
    /// <summary>
    /// Copied from InGameManager.CurStage in Start; while it is still 0, Reload does nothing.
    /// </summary>
    private int m_CurStage;
    /// <summary>
    /// Fallback price when m_Index is not 0, 1 or 2; Start overwrites it for those three indices
    /// and sets it to 0 from stage 64 on.
    /// </summary>
    private int m_Price = 4;
    /// <summary>
    /// Holds the save key built in Start; Set_Button_Yes and Get_VideoAd_Complete call ToString on
    /// it again, so it is null until Start has run.
    /// </summary>
    private StringBuilder _sb;

    private void Start()
    {
        m_CurStage = InGameManager.CurStage;
        // Three stage tiers (up to 14, 15 to 28, above 28), each giving slots 0, 1 and 2 their own
        // price; for example stage 20, slot 2 costs 15 coins.
        if (InGameManager.CurStage <= 14)
        {
            if(m_Index == 0)
            {
                m_Price = 2;
            }
            else if (m_Index == 1)
            {
                m_Price = 3;
            }
            else if (m_Index == 2)
            {
                m_Price = 7;
            }
        }
        else if (InGameManager.CurStage <= 28)
        {
            if (m_Index == 0)
            {
                m_Price = 3;
            }
            else if (m_Index == 1)
            {
                m_Price = 7;
                // From the second tier on, slots 1 and 2 have no video option: the video button is
                // hidden and the buy button moves to x = 0, keeping its y and z.
                m_Button_Buy.localPosition = new Vector3(0, m_Button_Buy.localPosition.y, m_Button_Buy.localPosition.z);
                m_Button_FreeVideo.SetActive(false);
            }
            else if (m_Index == 2)
            {
                m_Price = 15;
                m_Button_Buy.localPosition = new Vector3(0, m_Button_Buy.localPosition.y, m_Button_Buy.localPosition.z);
                m_Button_FreeVideo.SetActive(false);
            }
        }
        else
        {
            if (m_Index == 0)
            {
                m_Price = 7;
            }
            else if (m_Index == 1)
            {
                m_Price = 10;
                m_Button_Buy.localPosition = new Vector3(0, m_Button_Buy.localPosition.y, m_Button_Buy.localPosition.z);
                m_Button_FreeVideo.SetActive(false);
            }
            else if (m_Index == 2)
            {
                m_Price = 30;
                m_Button_Buy.localPosition = new Vector3(0, m_Button_Buy.localPosition.y, m_Button_Buy.localPosition.z);
                m_Button_FreeVideo.SetActive(false);
            }

            // From stage 64 every slot, whatever its index, costs 0 and loses the video button;
            // this runs after the tier prices, so it overrides them.
            if(InGameManager.CurStage >= 64)
            {
                m_Price = 0;
                m_Button_Buy.localPosition = new Vector3(0, m_Button_Buy.localPosition.y, m_Button_Buy.localPosition.z);
                m_Button_FreeVideo.SetActive(false);
            }
        }
        // The price must be final before its digits are drawn.
        Set_PriceSprite();

        _sb = new StringBuilder();
        // Key is Stage_<stage>_Hint_<index>_Buy, e.g. stage 20, slot 1 gives Stage_20_Hint_1_Buy.
        _sb.Append("Stage_");
        _sb.Append(m_CurStage);
        _sb.Append("_Hint_");
        _sb.Append(m_Index);
        _sb.Append("_Buy");
        string _isBuy = DataManager.Shard.Load_Data(_sb.ToString());
        // Any stored value, not only TrueString, counts as bought; null means the slot was never
        // unlocked.
        if (_isBuy != null)
        {
            m_Lock.SetActive(false);
            m_Open.SetActive(true);
        }

        m_Text.text = XmlManager.GetInstance().Load_HintData_ByIndex(m_CurStage, m_Index, UserData.language.ToString());
        // Text at least as tall as the panel's view gets its collider enabled; shorter text
        // instead gets a left pivot and is moved to the panel's vertical clip offset, keeping its
        // x.
        if (m_Text.height >= m_ScrollViewPanel.GetViewSize().y)
        {
            m_TextCollider.enabled = true;
        }
        else
        {
            m_Text.pivot = UIWidget.Pivot.Left;
            m_Text.transform.localPosition = new Vector3(m_Text.transform.localPosition.x, m_ScrollViewPanel.clipOffset.y, 0);
        }
    }

    // The hint popup is reopened after a language change in the pause popup.
    private void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, so m_CurStage is still 0 then
        // and Reload skips; Start loads the text that time.
        Reload();
    }

    public void Reload()
    {
        // The text and layout steps here mirror the end of Start.
        if (m_CurStage > 0)
        {
            m_Text.text = XmlManager.GetInstance().Load_HintData_ByIndex(m_CurStage, m_Index, UserData.language.ToString());
            if (m_Text.height >= m_ScrollViewPanel.GetViewSize().y)
            {
                m_TextCollider.enabled = true;
            }
            else
            {
                m_Text.pivot = UIWidget.Pivot.Left;
                m_Text.transform.localPosition = new Vector3(m_Text.transform.localPosition.x, m_ScrollViewPanel.clipOffset.y, 0);
            }
        }
    }
    /// <summary>
    /// Shows the price as up to two digit sprites: m_PriceList[0] takes the ones digit and
    /// m_PriceList[1] the tens, with m_PriceSprite_List indexed by digit value. All digit objects
    /// are hidden first, so a price of 100 or more shows none. Example: 15 sets slot 0 to sprite 5
    /// and slot 1 to sprite 1, while a price of 0 shows sprite 0 alone.
    /// </summary>
    private void Set_PriceSprite()
    {
        int _jari_1 = 0;
        int _jari_2 = 0;

        for (int i = 0; i < m_PriceList.Count; i++)
        {
            m_PriceList[i].gameObject.SetActive(false);
        }

        if (m_Price < 10)
        {
            _jari_1 = m_Price % 10;
            m_PriceList[0].sprite2D = m_PriceSprite_List[_jari_1];
            m_PriceList[0].gameObject.SetActive(true);
        }
        else if (m_Price < 100)
        {
            _jari_1 = m_Price % 10;
            m_PriceList[0].sprite2D = m_PriceSprite_List[_jari_1];
            m_PriceList[0].gameObject.SetActive(true);

            _jari_2 = (m_Price / 10) % 10;
            m_PriceList[1].sprite2D = m_PriceSprite_List[_jari_2];
            m_PriceList[1].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// First step of a coin purchase: swaps the buy button for the Yes/No pair; Set_Button_No swaps
    /// them back.
    /// </summary>
    public void Set_Button_Buy()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        m_Button_Buy_Obj.SetActive(false);
        m_Button_YesNo_Obj.SetActive(true);
    }
    public void Set_Button_Yes()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        // A price equal to the balance is allowed and leaves 0 coins. The save writes TrueString
        // under the key from Start, which Start reads on the next load.
        if(m_Price <= UserData.coin)
        {
            UserData.coin -= m_Price;
            m_Lock.SetActive(false);
            m_Open.SetActive(true);
            DataManager.Shard.Save_Data(_sb.ToString(), bool.TrueString);
        }
        else
        {
            // Not enough coins: control passes to Hint_Controller.Select_Button_Buy and the
            // balance is left untouched.
            Hint_Controller.GetInstance().Select_Button_Buy();
        }
    }
    public void Set_Button_No()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        m_Button_Buy_Obj.SetActive(true);
        m_Button_YesNo_Obj.SetActive(false);
    }
    public void Set_VideoHint()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        // Without network reachability only the click sound plays. Otherwise the shared
        // m_isPopupAni flag is set before the ad, which blocks input in popups that check it;
        // Get_VideoAd_Complete clears it.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Common.Shared.m_isPopupAni = true;
            AdsManager.GetInstance().ShowRewardAd(eRewardVideoType.eVideo_Hint, this);
        }
    }
    /// <summary>
    /// Unlocks and saves exactly as a coin purchase does, without touching coins, then clears the
    /// flag set by Set_VideoHint.
    /// </summary>
    public void Get_VideoAd_Complete()
    {
        m_Lock.SetActive(false);
        m_Open.SetActive(true);
        DataManager.Shard.Save_Data(_sb.ToString(), bool.TrueString);
        Common.Shared.m_isPopupAni = false;
    }
}
