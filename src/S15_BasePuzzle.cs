/*
 * Drives a four-symbol switch puzzle. Four buttons each flip the shown or hidden state of a fixed
 * group of text animators, and the puzzle is solved when all four symbols are shown. A press sets
 * the shared m_isPopupAni lock, fires _Show or _Hide on each symbol in its group and records the
 * new state. SolutionCheck then runs half a second later. A miss releases the lock. A solve marks
 * the puzzle done and enables the success animator, and the lock stays set until SuccessAni_End
 * clears it and reveals the door.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;

public class S15_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private List<Animator> m_TextAniList = new List<Animator>();
    /// <summary>
    /// Holds the shown state of each text animator at the same index. Start fills it with four
    /// false entries, so every symbol begins hidden.
    /// </summary>
    private List<bool> m_TextAniCheckList = new List<bool>();
    [SerializeField]
    private Animator m_SuccessAni = null;
    [SerializeField]
    private GameObject m_Door = null;
    
    private int m_curIndex = 0;
    private bool m_isSuccess = false;

    private void Start()
    {
        m_TextAniCheckList.Add(false);
        m_TextAniCheckList.Add(false);
        m_TextAniCheckList.Add(false);
        m_TextAniCheckList.Add(false);
    }

    /// <summary>
    /// Button 1 flips symbols 1, 2 and 3. Buttons only toggle, so presses commute and a repeated
    /// press cancels out. From all hidden, pressing buttons 1, 3 and 4 once each flips symbol 0
    /// once, symbol 1 once, and symbols 2 and 3 three times, leaving all four shown.
    /// </summary>
    public void Set_Button_1()
    {
        if (m_isSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        Common.Shared.m_isPopupAni = true;

        if (m_TextAniCheckList[1])
        {
            m_TextAniList[1].SetTrigger("_Hide");
            m_TextAniCheckList[1] = false;
        }
        else
        {
            m_TextAniList[1].SetTrigger("_Show");
            m_TextAniCheckList[1] = true;
        }

        if (m_TextAniCheckList[2])
        {
            m_TextAniList[2].SetTrigger("_Hide");
            m_TextAniCheckList[2] = false;
        }
        else
        {
            m_TextAniList[2].SetTrigger("_Show");
            m_TextAniCheckList[2] = true;
        }

        if (m_TextAniCheckList[3])
        {
            m_TextAniList[3].SetTrigger("_Hide");
            m_TextAniCheckList[3] = false;
        }
        else
        {
            m_TextAniList[3].SetTrigger("_Show");
            m_TextAniCheckList[3] = true;
        }

        // The half-second delay lets the triggers play before the check. The lock set above keeps
        // further presses out until the check releases it.
        Invoke("SolutionCheck", 0.5f);
    }

    /// <summary>
    /// Button 2 flips symbols 0 and 3.
    /// </summary>
    public void Set_Button_2()
    {
        if (m_isSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        Common.Shared.m_isPopupAni = true;
        if (m_TextAniCheckList[0])
        {
            m_TextAniList[0].SetTrigger("_Hide");
            m_TextAniCheckList[0] = false;
        }
        else
        {
            m_TextAniList[0].SetTrigger("_Show");
            m_TextAniCheckList[0] = true;
        }

        if (m_TextAniCheckList[3])
        {
            m_TextAniList[3].SetTrigger("_Hide");
            m_TextAniCheckList[3] = false;
        }
        else
        {
            m_TextAniList[3].SetTrigger("_Show");
            m_TextAniCheckList[3] = true;
        }

        Invoke("SolutionCheck", 0.5f);
    }

    /// <summary>
    /// Button 3 flips symbols 2 and 3.
    /// </summary>
    public void Set_Button_3()
    {
        if (m_isSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        Common.Shared.m_isPopupAni = true;
        if (m_TextAniCheckList[2])
        {
            m_TextAniList[2].SetTrigger("_Hide");
            m_TextAniCheckList[2] = false;
        }
        else
        {
            m_TextAniList[2].SetTrigger("_Show");
            m_TextAniCheckList[2] = true;
        }

        if (m_TextAniCheckList[3])
        {
            m_TextAniList[3].SetTrigger("_Hide");
            m_TextAniCheckList[3] = false;
        }
        else
        {
            m_TextAniList[3].SetTrigger("_Show");
            m_TextAniCheckList[3] = true;
        }

        Invoke("SolutionCheck", 0.5f);
    }

    /// <summary>
    /// Button 4 flips symbols 0, 2 and 3.
    /// </summary>
    public void Set_Button_4()
    {
        if (m_isSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        Common.Shared.m_isPopupAni = true;

        if (m_TextAniCheckList[0])
        {
            m_TextAniList[0].SetTrigger("_Hide");
            m_TextAniCheckList[0] = false;
        }
        else
        {
            m_TextAniList[0].SetTrigger("_Show");
            m_TextAniCheckList[0] = true;
        }

        if (m_TextAniCheckList[2])
        {
            m_TextAniList[2].SetTrigger("_Hide");
            m_TextAniCheckList[2] = false;
        }
        else
        {
            m_TextAniList[2].SetTrigger("_Show");
            m_TextAniCheckList[2] = true;
        }

        if (m_TextAniCheckList[3])
        {
            m_TextAniList[3].SetTrigger("_Hide");
            m_TextAniCheckList[3] = false;
        }
        else
        {
            m_TextAniList[3].SetTrigger("_Show");
            m_TextAniCheckList[3] = true;
        }

        Invoke("SolutionCheck", 0.5f);
    }

    /// <summary>
    /// Succeeds only when every entry is true. On success, m_isSuccess blocks all later presses and
    /// the lock is left set for the success animation.
    /// </summary>
    public void SolutionCheck()
    {
        bool isSuccess = true;
        
        for (int i = 0; i < m_TextAniCheckList.Count; i++)
        {
            if (!m_TextAniCheckList[i])
            {
                isSuccess = false;
                break;
            }
        }
        
        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
            m_isSuccess = true;
            m_SuccessAni.enabled = true;
        }
        else
        {
            Common.Shared.m_isPopupAni = false;
        }
    }

    public void SuccessAni_End()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        m_Door.SetActive(true);
    }
}
