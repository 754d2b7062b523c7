/*
 * Shows coin and stamina totals in a shop popup and runs the stamina regeneration timer while in
 * the game scene. The next regeneration moment is stored under "Stamina_Time" as DateTime ticks,
 * with "0" meaning the timer is stopped; one point is due every 120 seconds, and regeneration
 * stops at 100. Start credits points earned while the popup was away. Set_Stamina redraws the
 * gauge and starts a fresh timer when stamina falls below 100, and TimeLoop checks the stored time
 * every second to add points and show an mm:ss countdown. The banner ad shows while the popup is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Velrovo;
using System.Text;

public class Shop_Popup : UI_Popup_Base
{
    [SerializeField] private UILabel m_Text_Coin;
    [SerializeField] private UILabel m_Text_Stamina;
    [SerializeField] private UILabel m_Text_Time;
    [SerializeField] private UI2DSprite m_Gage;

    //Language
    [Header("----- Language Text -----")]
    [SerializeField] private UILabel m_Title;
    [SerializeField] private UILabel m_Hp_Title;
    [SerializeField] private UILabel m_Hp_Text;
    [SerializeField] private UILabel m_Hp_Button_Text;

    /// <summary>
    /// Language the title was last loaded for; only the title is refreshed in OnEnable.
    /// </summary>
    private Language m_language;
    /// <summary>
    /// Due time of the next point in whole seconds, computed as ticks × 1e-7, since one tick is 100
    /// ns.
    /// </summary>
    private long m_Time;

    private StringBuilder m_Sb = new StringBuilder();

    private void OnEnable()
    {
        if (m_language != UserData.language)
        {
            m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eShop_Title);

            m_language = UserData.language;
        }       
        
        // The timer runs only in the in-game scene. StopAllCoroutines first keeps a single
        // TimeLoop running.
        if (AndroidButton_Manager.GetInstance().GetSceneState() == COMMON.eSceneType.eInGame)
        {
            StopAllCoroutines();
            StartCoroutine("TimeLoop");
        }

        AdsManager.GetInstance().ShowBanner();
    }

    private void OnDisable()
    {
        AdsManager.GetInstance().HideBanner();
    }

    // Use this for initialization
    void Start()
    {
        if (AndroidButton_Manager.GetInstance().GetSceneState() == COMMON.eSceneType.eInGame)
        {
            UserData.RegisterCoinCountHandler(new vv_Handler(Set_Coin), false);
            UserData.RegisterStaminaCountHandler(new vv_Handler(Set_Stamina), false);

            Set_Stamina();

            long _stamina_Time = 0;
            int _add = 0;

            var _Stamina_TimeString = DataManager.Shard.Load_Data("Stamina_Time");

            // Ticks are converted to seconds. _stamina_Time is then the number of seconds left
            // until the next point, and it is negative once the point is overdue.
            m_Time = (long)(long.Parse(_Stamina_TimeString) * 1e-7);

            var _CurrentSeconds = (long)(System.DateTime.Now.Ticks * 1e-7);
            _stamina_Time = m_Time - _CurrentSeconds;

            // Catch-up runs only when a timer is stored. Example: a point due 250 s ago gives -250
            // → -130 → -10 → 110, so three points are added and the next is 110 s away. A value of
            // exactly 0 adds nothing here and is left to TimeLoop.
            if (long.Parse(_Stamina_TimeString) > 0)
            {
                while (true)
                {
                    if (_stamina_Time + 120 <= 0)
                    {
                        _add += 1;
                        _stamina_Time += 120;
                    }
                    else if (_stamina_Time + 120 > 0 && _stamina_Time < 0)
                    {
                        _add += 1;
                        _stamina_Time += 120;
                    }
                    else
                        break;
                }
            }

            if (_add > 0)
            {
                UserData.stamina += _add;

                // Below 100, the new due time is now plus the remaining seconds.
                if (UserData.stamina < 100)
                {
                    int hour = Mathf.FloorToInt((_stamina_Time % 86400) / 3600);
                    int min = Mathf.FloorToInt(((_stamina_Time % 86400) - hour * 3600) / 60);
                    int sec = Mathf.FloorToInt((_stamina_Time % 60));

                    // Only minutes and seconds are shown. For example, 110 s gives hour 0, min 1
                    // and sec 50, displayed as 01:50.
                    m_Text_Time.text = string.Format("{0:00}", min);
                    m_Text_Time.text += string.Format(":{0:00}", sec);

                    DataManager.Shard.Save_Data("Stamina_Time", System.DateTime.Now.AddSeconds(_stamina_Time).Ticks.ToString());
                }
                else
                {
                    // Stops at 100; stamina already above it (bought) stays.
                    UserData.stamina = System.Math.Max(UserData.stamina - _add, 100);
                    m_Text_Time.text = "MAX";

                    DataManager.Shard.Save_Data("Stamina_Time", "0");
                }
            }

            // OnEnable has started the loop already; only one runs.
            StopAllCoroutines();
            StartCoroutine("TimeLoop");
        }                
    }

    public void Set_Coin()
    {
        m_Text_Coin.text = UserData.coin.ToString();
    }

    public void Set_Stamina()
    {
        // The gauge fill is stamina / 100, held at 1 for anything above 100, and the label always
        // shows N/100.
        if (UserData.stamina <= 100)
        {
            m_Gage.fillAmount = UserData.stamina * 0.01f;
        }
        else
        {
            m_Gage.fillAmount = 1f;
        }

        m_Sb.Remove(0, m_Sb.Length);

        m_Sb.Append(UserData.stamina.ToString());
        m_Sb.Append("/100");

        m_Text_Stamina.text = m_Sb.ToString();

        if (UserData.stamina >= 100)
        {
            m_Text_Time.text = "MAX";
        }

        if (UserData.stamina < 100)
        {
            var _Stamina_TimeString = DataManager.Shard.Load_Data("Stamina_Time");

            // A stopped timer ("0") with stamina under 100 starts a new 2-minute countdown, so
            // spending stamina from full begins regeneration. A running timer is left untouched.
            if (_Stamina_TimeString != null && _Stamina_TimeString.Equals("0"))
            {
                _Stamina_TimeString = System.DateTime.Now.AddMinutes(2).Ticks.ToString();

                m_Time = (long)(long.Parse(_Stamina_TimeString) * 1e-7);

                var _CurrentSeconds = (long)(System.DateTime.Now.Ticks * 1e-7);
                var _stamina_Time = m_Time - _CurrentSeconds;

                int hour = Mathf.FloorToInt((_stamina_Time % 86400) / 3600);
                int min = Mathf.FloorToInt(((_stamina_Time % 86400) - hour * 3600) / 60);
                int sec = Mathf.FloorToInt((_stamina_Time % 60));

                m_Text_Time.text = string.Format("{0:00}", min);
                m_Text_Time.text += string.Format(":{0:00}", sec);

                DataManager.Shard.Save_Data("Stamina_Time", _Stamina_TimeString);
            }
        }
    }

    private IEnumerator TimeLoop()
    {
        while (true)
        {
            var _Stamina_TimeString = DataManager.Shard.Load_Data("Stamina_Time");
            long _stamina_Time = 0;

            // Nothing is updated on this tick when no timer is stored or the stored value is "0".
            if (_Stamina_TimeString != null && long.Parse(_Stamina_TimeString) > 0)
            {
                m_Time = (long)(long.Parse(_Stamina_TimeString) * 1e-7);

                var _CurrentSeconds = (long)(System.DateTime.Now.Ticks * 1e-7);
                _stamina_Time = m_Time - _CurrentSeconds;

                if (_stamina_Time <= 0)
                {
                    // One point for each 120 s passed since the due time, as in Start; several stop at 100.
                    int _add = (int)(-_stamina_Time / 120) + 1;
                    // Example: overdue by 250 s gives _add = 3, so 95 stamina becomes 98, while 98
                    // is capped at 2 more. The Max still adds one point when stamina is already at
                    // or above 100.
                    UserData.stamina += System.Math.Max(1, System.Math.Min(_add, 100 - UserData.stamina));

                    if (UserData.stamina >= 100)
                    {
                        m_Text_Time.text = "MAX";
                        DataManager.Shard.Save_Data("Stamina_Time", "0");
                    }
                    else
                    {
                        // The next due time is now plus the leftover seconds, e.g. -250 + 3 × 120
                        // = 110 s from now; _add here is the uncapped count.
                        _Stamina_TimeString = System.DateTime.Now.AddSeconds(_stamina_Time + _add * 120).Ticks.ToString();

                        m_Time = (long)(long.Parse(_Stamina_TimeString) * 1e-7);
                        _stamina_Time = m_Time - _CurrentSeconds;

                        int hour = Mathf.FloorToInt((_stamina_Time % 86400) / 3600);
                        int min = Mathf.FloorToInt(((_stamina_Time % 86400) - hour * 3600) / 60);
                        int sec = Mathf.FloorToInt((_stamina_Time % 60));

                        m_Text_Time.text = string.Format("{0:00}", min);
                        m_Text_Time.text += string.Format(":{0:00}", sec);

                        DataManager.Shard.Save_Data("Stamina_Time", _Stamina_TimeString);
                    }
                }
                else
                {
                    int hour = Mathf.FloorToInt((_stamina_Time % 86400) / 3600);
                    int min = Mathf.FloorToInt(((_stamina_Time % 86400) - hour * 3600) / 60);
                    int sec = Mathf.FloorToInt((_stamina_Time % 60));

                    m_Text_Time.text = string.Format("{0:00}", min);
                    m_Text_Time.text += string.Format(":{0:00}", sec);
                }
            }

            // The loop checks the stored time once per second.
            yield return new WaitForSeconds(1f);
        }
    }
}
