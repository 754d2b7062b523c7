/*
 * Forty-cell pattern panel in which touches light cells one way only. Once 18 cells are lit, the
 * lit set is compared with a fixed 40-entry pattern. A match hides the error screen, shows
 * m_ScreenOpen and calls SuccessEnd after one second. A mismatch shows m_ScreenError, and
 * ErrorLoop fades it out and then clears every cell so the player starts over. Both outcomes take
 * the shared m_isPopupAni lock, so touches are ignored until ErrorLoop or SuccessEnd releases it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S31_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private UI2DSprite m_ScreenError;
    [SerializeField]
    private GameObject m_ScreenOpen;
    /// <summary>
    /// Number of lit cells. Each cell adds at most one, because a lit cell is rejected by Set_Num.
    /// </summary>
    private int m_countIndex;

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private float m_ErrorTimer;

    /// <summary>
    /// Eight groups of five entries, 40 in all, indexed the same way as m_NumList and
    /// m_NumCountList.
    /// </summary>
    private List<bool> m_Solution = new List<bool>();
    [SerializeField]
    private List<GameObject> m_NumList = new List<GameObject>();

    private List<bool> m_NumCountList = new List<bool>();

    private float m_ErrorTime = 1.66f;

    void Start()
    {
        // 0
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(true);

        // 1
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(false);

        // 2
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(true);
        m_Solution.Add(false);
        m_Solution.Add(false);

        // 3
        m_Solution.Add(false);
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(true);

        // 4
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(false);
        m_Solution.Add(false);

        // 5
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(true);

        // 6
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(false);
        m_Solution.Add(false);
        m_Solution.Add(true);

        // 7
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(true);
        m_Solution.Add(false);
        m_Solution.Add(false);


        // One flag per cell, all unlit at start, matching the 40 entries of m_Solution.
        for (int i = 0; i < 40; i++)
        {
            m_NumCountList.Add(false);
        }
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // A lit cell stays lit, so repeated touches neither replay the sound nor raise
        // m_countIndex.
        if (m_NumList[_index].activeSelf == true)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

        m_NumCountList[_index] = true;
        m_NumList[_index].SetActive(true);

        m_countIndex ++;

        // The pattern has exactly 18 true entries, so checking at the 18th lit cell succeeds only
        // when the lit cells are exactly those entries. Any wrong cell among the 18 fails.
        if (m_countIndex >= 18)
        {
            SolutionCheck();
        }
    }

    /// <summary>
    /// Touch handlers 1 to 40 map to cell indices 0 to 39.
    /// </summary>
    public void Touch_NumPad_1() { Set_Num(0); }
    public void Touch_NumPad_2() { Set_Num(1); }
    public void Touch_NumPad_3() { Set_Num(2); }
    public void Touch_NumPad_4() { Set_Num(3); }
    public void Touch_NumPad_5() { Set_Num(4); }
    public void Touch_NumPad_6() { Set_Num(5); }
    public void Touch_NumPad_7() { Set_Num(6); }
    public void Touch_NumPad_8() { Set_Num(7); }
    public void Touch_NumPad_9() { Set_Num(8); }
    public void Touch_NumPad_10() { Set_Num(9); }
    public void Touch_NumPad_11() { Set_Num(10); }
    public void Touch_NumPad_12() { Set_Num(11); }
    public void Touch_NumPad_13() { Set_Num(12); }
    public void Touch_NumPad_14() { Set_Num(13); }
    public void Touch_NumPad_15() { Set_Num(14); }
    public void Touch_NumPad_16() { Set_Num(15); }
    public void Touch_NumPad_17() { Set_Num(16); }
    public void Touch_NumPad_18() { Set_Num(17); }
    public void Touch_NumPad_19() { Set_Num(18); }
    public void Touch_NumPad_20() { Set_Num(19); }
    public void Touch_NumPad_21() { Set_Num(20); }
    public void Touch_NumPad_22() { Set_Num(21); }
    public void Touch_NumPad_23() { Set_Num(22); }
    public void Touch_NumPad_24() { Set_Num(23); }
    public void Touch_NumPad_25() { Set_Num(24); }
    public void Touch_NumPad_26() { Set_Num(25); }
    public void Touch_NumPad_27() { Set_Num(26); }
    public void Touch_NumPad_28() { Set_Num(27); }
    public void Touch_NumPad_29() { Set_Num(28); }
    public void Touch_NumPad_30() { Set_Num(29); }
    public void Touch_NumPad_31() { Set_Num(30); }
    public void Touch_NumPad_32() { Set_Num(31); }
    public void Touch_NumPad_33() { Set_Num(32); }
    public void Touch_NumPad_34() { Set_Num(33); }
    public void Touch_NumPad_35() { Set_Num(34); }
    public void Touch_NumPad_36() { Set_Num(35); }
    public void Touch_NumPad_37() { Set_Num(36); }
    public void Touch_NumPad_38() { Set_Num(37); }
    public void Touch_NumPad_39() { Set_Num(38); }
    public void Touch_NumPad_40() { Set_Num(39); }

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        bool _isSuccess = true;
        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_NumCountList[i])
            {                
                _isSuccess = false;
                break;
            }
        }

        // Taken before branching, so both the success delay and the error fade block input.
        Common.Shared.m_isPopupAni = true;
        if (_isSuccess) // 다 맞췄으면
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);

            m_IsSuccess = true;

            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true);
                        
            Invoke("SuccessEnd", 1.0f);
        }
        else // 틀렸으면
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

            m_ScreenError.gameObject.SetActive(true);

            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {
        // The error screen's alpha fades from 1 toward 0 along m_AnimationCurve over about 1.66
        // seconds.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenError.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;

        // The loop runs over m_NumList but also indexes m_NumCountList, so both need the same
        // count of 40.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].SetActive(false);
            m_NumCountList[i] = false;
        }
        m_countIndex = 0;

        // Alpha is restored to 1, so the next failure starts from a fully visible error screen.
        m_ScreenError.color = new Color(1, 1, 1, 1);
        m_ScreenError.gameObject.SetActive(false);

        // Releasing the lock last keeps touches blocked until the panel is fully reset.
        Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Reached only after a match. m_IsSuccess stays true, so Set_Num and SolutionCheck keep
    /// returning early after the lock is released.
    /// </summary>
    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(0);
    }
}
