/*
 * Runs a ten-key code entry. Digit touches fill up to four display slots, Del clears the last
 * filled slot, and filling the fourth slot or pressing Enter checks the digits against a fixed
 * four-digit string. Either result sets the shared animation flag and starts a coroutine that
 * clears the entered digits and fades a screen's sprites out along m_AnimationCurve. The error
 * path then hides the error screen and frees input, while the success path waits half a second,
 * runs the success callback and pops the popup state.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Text;
using COMMON;
using ManagerScene;
using System;

public class S12_Popup_1 : UI_Popup_Base
{
    private const string m_Solution = "7239";

    /// <summary>
    /// Count of filled slots, from 0 to 4; it is also the slot the next digit goes into.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// Digit held in each slot, or -1 for an empty slot; SolutionCheck skips the -1 entries.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();


    private StringBuilder m_SolutionString = new StringBuilder();

    [SerializeField]
    private GameObject m_ScreenNum;

    [SerializeField]
    private GameObject m_ScreenError;
    [SerializeField]
    private GameObject m_ScreenOpen;

    [SerializeField]
    private List<UI2DSprite> m_ScreenErrorList = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_ScreenOpenList = new List<UI2DSprite>();

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    /// <summary>
    /// Fade length in seconds and elapsed time, shared by ErrorLoop and SuccessLoop and reset to
    /// 1.66 and 0 at the end of each.
    /// </summary>
    private float m_ErrorTime = 1.66f;
    private float m_ErrorTimer = 0f;

    void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Digits are accepted only while fewer than four are shown; further touches are ignored
        // until Del or a check frees slots.
        if (m_NumListIndex + 1 <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            // Digit 1 maps to sprite 0 and the 0 key to sprite 9, the slot after digit 9.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[(_index + 9) % 10];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;

            m_NumListIndex++;
            if (m_NumListIndex == 4)
                Touch_NumPad_Enter();
        }
    }

    public void Touch_NumPad_1()
    {
        Set_Num(1);
    }
    public void Touch_NumPad_2()
    {
        Set_Num(2);
    }
    public void Touch_NumPad_3()
    {
        Set_Num(3);
    }
    public void Touch_NumPad_4()
    {
        Set_Num(4);
    }
    public void Touch_NumPad_5()
    {
        Set_Num(5);
    }
    public void Touch_NumPad_6()
    {
        Set_Num(6);
    }
    public void Touch_NumPad_7()
    {
        Set_Num(7);
    }
    public void Touch_NumPad_8()
    {
        Set_Num(8);
    }
    public void Touch_NumPad_9()
    {
        Set_Num(9);
    }
    public void Touch_NumPad_0()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (m_NumListIndex - 1 >= 0)
        {
            m_NumListIndex--;
            m_NumList[m_NumListIndex].gameObject.SetActive(false);

            m_NumCountList[m_NumListIndex] = -1;

        }
    }

    public void Touch_NumPad_Enter()
    {
        SolutionCheck();
    }

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        m_SolutionString.Remove(0, m_SolutionString.Length);
        // Only filled slots are appended, so Enter after 7 and 2 compares "72" with "7239" and
        // fails, while 7, 2, 3, 9 gives an exact match.
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        // The flag is set for both outcomes, so all input is blocked until the started coroutine
        // clears it.
        Common.Shared.m_isPopupAni = true;
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_IsSuccess = true;

            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {

        // The entry is wiped at once, before the fade starts, so the next code begins again at
        // slot 0.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        // The curve is sampled at elapsed/1.66 to blend from opaque to fully transparent white; at
        // 0.83 seconds, for example, it is sampled at 0.5.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_ScreenErrorList.Count; i++)
                m_ScreenErrorList[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;

        m_ScreenError.gameObject.SetActive(false);

        Common.Shared.m_isPopupAni = false;
    }

    IEnumerator SuccessLoop()
    {

        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_ScreenOpenList.Count; i++)
                m_ScreenOpenList[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;

        // After the fade, a half-second pause comes before the sound, the success callback and the
        // popup state pop.
        yield return new WaitForSeconds(0.5f);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        m_SuccessFunc(0);
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }
}
