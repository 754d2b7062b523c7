/*
 * Checks a six-note piano melody. Each Use_Piano_ key plays its own sound and has a fixed code,
 * from 0 for Do up to 7 for DoDo. If the code equals the next expected entry of m_SuccessList,
 * m_Index advances; otherwise m_Index returns to 0. Reaching the end of the list calls
 * SuccessCheck, which marks the popup solved and finishes through SuccessEnd one second later.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S48_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Open = null;

    /// <summary>
    /// Expected key codes in order, filled in Start. Codes 2, 4, 6 and 7 never appear, so any
    /// accepted press of Mi, Sol, Si or DoDo resets progress.
    /// </summary>
    List<int> m_SuccessList = new List<int>();
    /// <summary>
    /// Count of correct notes played in a row. It is never used as an index at 6, because reaching
    /// 6 sets m_IsSuccess, which every key checks first.
    /// </summary>
    private int m_Index = 0;

    private void Start()
    {
        m_SuccessList.Add(0);
        m_SuccessList.Add(5);
        m_SuccessList.Add(3);
        m_SuccessList.Add(1);
        m_SuccessList.Add(3);
        m_SuccessList.Add(0);
    }

    public void Use_Piano_Do()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        // The note sounds whether or not it is the expected one.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

        if (m_SuccessList[m_Index] == 0)
        {
            m_Index++;
            // With six entries, the sixth correct note makes m_Index 6 and solves the puzzle.
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            // A wrong key only resets progress and does not count as the start of a new try. For
            // example, Do followed by another Do leaves m_Index at 0, so one more Do is needed.
            m_Index = 0;
        }
    }

    public void Use_Piano_Re()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);

        if (m_SuccessList[m_Index] == 1)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    public void Use_Piano_Mi()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);

        if (m_SuccessList[m_Index] == 2)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    public void Use_Piano_Pa()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

        if (m_SuccessList[m_Index] == 3)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    public void Use_Piano_Sol()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);

        if (m_SuccessList[m_Index] == 4)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    public void Use_Piano_La()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e14);

        if (m_SuccessList[m_Index] == 5)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    public void Use_Piano_Si()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s2_01);

        if (m_SuccessList[m_Index] == 6)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    public void Use_Piano_DoDo()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_s2_01);

        if (m_SuccessList[m_Index] == 7)
        {
            m_Index++;
            if (m_Index == m_SuccessList.Count)
            {
                SuccessCheck();
            }
        }
        else
        {
            m_Index = 0;
        }
    }

    private void SuccessCheck()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_e03);

        m_IsSuccess = true;
        m_Open.SetActive(true);
        // Sets the shared flag so that other input checking it waits until SuccessEnd clears it.
        Common.Shared.m_isPopupAni = true;
        Invoke("SuccessEnd", 1.0f);
    }

    private void SuccessEnd()
    {
        // The result callback runs before the Android button state is popped.
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc.Invoke(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
