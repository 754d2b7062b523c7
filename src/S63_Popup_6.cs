/*
 * Runs a seven-digit keypad with no delete key and no digit display. Set_Num writes each digit
 * into the next slot and calls SolutionCheck once seven are entered; SolutionCheck compares slot
 * by slot with m_SuccessList. Both outcomes show a screen, lock input through m_isPopupAni and
 * schedule a callback one second later with Invoke. SuccessEnd reports index 0 and pops the button
 * manager state, while FailEnd hides the screens and clears every slot so a new attempt can start.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S63_Popup_6 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Error;

    [SerializeField]
    private GameObject m_Open;

    private int m_NumIndex;

    private List<int> m_NumCountList = new List<int>();

    /// <summary>
    /// Expected digits in order. Start fills both lists to seven entries, and the lists must stay
    /// the same length because SolutionCheck indexes this one by m_NumCountList's count.
    /// </summary>
    private List<int> m_SuccessList = new List<int>();

    private void Start()
    {
        m_SuccessList.Add(4);
        m_SuccessList.Add(3);
        m_SuccessList.Add(7);
        m_SuccessList.Add(1);
        m_SuccessList.Add(5);
        m_SuccessList.Add(6);
        m_SuccessList.Add(2);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        // There is no bound check here. The seventh digit triggers the check, and its lock rejects
        // further input until FailEnd resets m_NumIndex to 0 or success blocks input for good.
        m_NumCountList[m_NumIndex] = _index;
        m_NumIndex++;
        if (m_NumIndex == m_NumCountList.Count)
        {
            SolutionCheck();
        }
    }

    public void Touch_NumPad_1() => Set_Num(1);
    public void Touch_NumPad_2() => Set_Num(2);
    public void Touch_NumPad_3() => Set_Num(3);
    public void Touch_NumPad_4() => Set_Num(4);
    public void Touch_NumPad_5() => Set_Num(5);
    public void Touch_NumPad_6() => Set_Num(6);
    public void Touch_NumPad_7() => Set_Num(7);
    public void Touch_NumPad_8() => Set_Num(8);
    public void Touch_NumPad_9() => Set_Num(9);
    public void Touch_NumPad_0() => Set_Num(0);

    /// <summary>
    /// Pressing Enter before seven digits leaves -1 entries, which never equal an expected digit,
    /// so the attempt takes the failure path and the input is cleared.
    /// </summary>
    public void Touch_NumPad_Enter() => SolutionCheck();

    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        bool isMatch = true;
        // Stops at the first mismatch. For example, entering 4, 3, 8 fails at the third slot.
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_SuccessList[i] != m_NumCountList[i])
            {
                isMatch = false;
                break;
            }
        }
        if (isMatch)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            m_IsSuccess = true;
            m_Error.SetActive(false);
            m_Open.SetActive(true);
            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1f);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
            m_Error.SetActive(true);
            m_Open.SetActive(false);
            COMMON.Common.Shared.m_isPopupAni = true;
            // Invoke calls FailEnd by its name after one second; input stays locked until then.
            Invoke("FailEnd", 1f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
        COMMON.Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }

    private void FailEnd()
    {
        m_Error.SetActive(false);
        m_Open.SetActive(false);
        m_NumCountList[0] = -1;
        m_NumCountList[1] = -1;
        m_NumCountList[2] = -1;
        m_NumCountList[3] = -1;
        m_NumCountList[4] = -1;
        m_NumCountList[5] = -1;
        m_NumCountList[6] = -1;
        m_NumIndex = 0;
        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
