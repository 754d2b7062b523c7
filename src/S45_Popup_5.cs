/*
 * Runs an eight-slot combination lock that also shows the bomb countdown. Each Touch_NumPad_N
 * button steps one slot's digit through 0-9 via Set_Num. SolutionCheck joins the eight digits into
 * a string and compares it with m_Solution. A match stops the bomb timer and finishes through
 * SuccessEnd after one second. A mismatch fades the error screen in ErrorLoop and then shows game
 * over. The shared Common.Shared.m_isPopupAni flag blocks input while either outcome plays;
 * SolutionCheck sets it, and SuccessEnd or ErrorLoop clears it.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S45_Popup_5 : UI_Popup_Base
{
    private const string m_Solution = "75945745";

    [SerializeField]
    private UI2DSprite m_ScreenError = null;

    [SerializeField]
    private GameObject m_ScreenOpen = null;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    [SerializeField]
    private List<UI2DSprite> m_TimeList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_TimeImageList = new List<Sprite>();

    /// <summary>
    /// Current digit of each of the eight slots. Start fills it with zeros and Set_Num keeps it in
    /// 0-9; entry i belongs to slot i, which Touch_NumPad_(i+1) drives.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    private S45_BombTimer m_BombTimer = null;

    [SerializeField]
    private AnimationCurve m_AnimationCurve = null;

    /// <summary>
    /// Length in seconds of the error fade. ErrorLoop advances m_ErrorTimer toward it and resets
    /// both values when the fade ends.
    /// </summary>
    private float m_ErrorTime = 1.66f;

    private float m_ErrorTimer = 0.0f;

    // Use this for initialization
    private void Start ()
    {
        // 8개
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    private void OnEnable()
    {
        // The timer is looked up by object name only while it is not cached, so later enables
        // reuse the first component found. If no object named BombTimer exists, the time digits
        // are never set here or in Update.
        if (m_BombTimer == null)
        {
            GameObject BombTimer = GameObject.Find("BombTimer");
            if (BombTimer != null)
            {
                m_BombTimer = BombTimer.GetComponent<S45_BombTimer>();
            }
        }

        if (m_BombTimer != null)
        {
            float Time_Min = m_BombTimer.Get_Time_Min();
            float Time_Sec = m_BombTimer.Get_Time_Sec();
            // Each value is split into a tens digit and a units digit to pick a sprite, e.g. 12
            // minutes gives indices 1 and 2. Values must stay below 100 for both indices to fall
            // in 0-9.
            m_TimeList[0].sprite2D = m_TimeImageList[(int)(Time_Min / 10.0f)];
            m_TimeList[1].sprite2D = m_TimeImageList[(int)(Time_Min % 10.0f)];
            m_TimeList[2].sprite2D = m_TimeImageList[(int)(Time_Sec / 10.0f)];
            m_TimeList[3].sprite2D = m_TimeImageList[(int)(Time_Sec % 10.0f)];
        }
    }

    // Update is called once per frame
    private void Update ()
    {
        if (m_BombTimer != null)
        {
            float Time_Min = m_BombTimer.Get_Time_Min();
            float Time_Sec = m_BombTimer.Get_Time_Sec();
            m_TimeList[0].sprite2D = m_TimeImageList[(int)(Time_Min / 10.0f)];
            m_TimeList[1].sprite2D = m_TimeImageList[(int)(Time_Min % 10.0f)];
            m_TimeList[2].sprite2D = m_TimeImageList[(int)(Time_Sec / 10.0f)];
            m_TimeList[3].sprite2D = m_TimeImageList[(int)(Time_Sec % 10.0f)];
        }
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        m_NumCountList[_index]++;
        // Wraps 9 back to 0, so ten presses return a slot to its starting digit.
        if (m_NumCountList[_index] > 9)
        {
            m_NumCountList[_index] = 0;
        }
        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];
    }

    public void Touch_NumPad_1()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_2()
    {
        Set_Num(1);
    }

    public void Touch_NumPad_3()
    {
        Set_Num(2);
    }

    public void Touch_NumPad_4()
    {
        Set_Num(3);
    }

    public void Touch_NumPad_5()
    {
        Set_Num(4);
    }

    public void Touch_NumPad_6()
    {
        Set_Num(5);
    }

    public void Touch_NumPad_7()
    {
        Set_Num(6);
    }

    public void Touch_NumPad_8()
    {
        Set_Num(7);
    }

    public void SolutionCheck()
    {
        // 성공했으면 비활성
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        // 8개
        m_SolutionString.Remove(0, m_SolutionString.Length);
        // Every slot holds 0-9, so every entry passes the filter and the string is always eight
        // characters, e.g. slots 1,0,0,0,0,0,0,2 give 10000002.
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if(m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }
        

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        // Set before the comparison so that Set_Num and further SolutionCheck calls are ignored
        // until SuccessEnd or ErrorLoop clears it.
        Common.Shared.m_isPopupAni = true;
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {

            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true;
            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true);
            m_BombTimer.Set_StopBomb();
            Invoke("SuccessEnd", 1.0f);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        // Each step runs after a frame yield. Alpha follows the curve value as
        // m_ErrorTimer/m_ErrorTime rises from 0 to just past 1; a curve value of 0 is fully opaque
        // and 1 is fully transparent.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_ScreenError.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        // Restores full opacity and zeroes the timer so the next error starts a fresh fade.
        m_ScreenError.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        Common.Shared.m_isPopupAni = false;

        // The current looping sound effect is stopped before the game over sound plays and the
        // game over screen is shown.
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_LoopIndex());
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        InGame_GameOver.GetInstance().Show_GameOver();
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc.Invoke(0);
    }
}
