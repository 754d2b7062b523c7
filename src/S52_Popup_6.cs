/*
 * Runs a 4x4 tile puzzle in which sixteen block transforms each sit as the single child of one of
 * sixteen slot transforms, and m_PuzzleIndexList records which block is in each slot. Column
 * buttons rotate a column up by one and row buttons rotate a row right by one, both wrapping
 * around. Each move updates the hierarchy and the list together, then SolutionCheck tests whether
 * every slot holds its own block. Success, or the GodHand override that places all blocks
 * directly, locks input through the shared m_isPopupAni flag and ends with a delayed SuccessEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;
using Common = COMMON.Common;

public class S52_Popup_6 : UI_Popup_Base 
{
    [SerializeField] private GameObject m_GodHand;
    [SerializeField] private List<Transform> m_PuzzleList_1 = new List<Transform>();
    [SerializeField] private List<Transform> m_PuzzleBlock = new List<Transform>();
    /// <summary>
    /// Slot-to-block map: entry i is the m_PuzzleBlock index now parented under slot i. It must
    /// stay in step with the hierarchy, because SolutionCheck reads only this list.
    /// </summary>
    private List<int> m_PuzzleIndexList = new List<int>();

    void Start()
    {
        m_GodHand.SetActive(true);

        // Fills the sixteen starting entries, a permutation of 0 to 15 read row by row with slots
        // 0 to 3 first. OnEnable writes the same values.
        m_PuzzleIndexList.Add(8);
        m_PuzzleIndexList.Add(9);
        m_PuzzleIndexList.Add(6);
        m_PuzzleIndexList.Add(10);

        m_PuzzleIndexList.Add(12);
        m_PuzzleIndexList.Add(13);
        m_PuzzleIndexList.Add(0);
        m_PuzzleIndexList.Add(15);

        m_PuzzleIndexList.Add(11);
        m_PuzzleIndexList.Add(3);
        m_PuzzleIndexList.Add(14);
        m_PuzzleIndexList.Add(2);

        m_PuzzleIndexList.Add(7);
        m_PuzzleIndexList.Add(4);
        m_PuzzleIndexList.Add(5);
        m_PuzzleIndexList.Add(1);
    }

    private void OnEnable()
    {
        // On the first enable Start has not run yet, so the list is empty and the existing layout
        // is left alone. On later enables the puzzle is reset to the starting scramble and the
        // blocks are reparented to match.
        if (m_PuzzleIndexList.Count > 0)
        {
            m_PuzzleIndexList[0] = 8;
            m_PuzzleIndexList[1] = 9;
            m_PuzzleIndexList[2] = 6;
            m_PuzzleIndexList[3] = 10;

            m_PuzzleIndexList[4] = 12;
            m_PuzzleIndexList[5] = 13;
            m_PuzzleIndexList[6] = 0;
            m_PuzzleIndexList[7] = 15;

            m_PuzzleIndexList[8] = 11;
            m_PuzzleIndexList[9] = 3;
            m_PuzzleIndexList[10] = 14;
            m_PuzzleIndexList[11] = 2;

            m_PuzzleIndexList[12] = 7;
            m_PuzzleIndexList[13] = 4;
            m_PuzzleIndexList[14] = 5;
            m_PuzzleIndexList[15] = 1;

            // Slot i holds block m_PuzzleIndexList[i], as the moves read it. For example, slot 0
            // holds block 8.
            for (int i = 0; i < m_PuzzleIndexList.Count; i++)
            {
                m_PuzzleBlock[m_PuzzleIndexList[i]].SetParent(m_PuzzleList_1[i]);
                // SetParent keeps the world position, so zeroing localPosition snaps the block
                // onto its new slot.
                m_PuzzleBlock[m_PuzzleIndexList[i]].localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Rotates column _LineIndex (slots _LineIndex, +4, +8, +12) up by one row with wrap-around:
    /// each block moves to the slot above and the top block goes to the bottom. _LineIndex must be
    /// 0 to 3, since other values leave the transforms null. The move is ignored while solved or
    /// animating.
    /// </summary>
    private void Set_Up_Button(int _LineIndex)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

        Transform a = null,
            b = null,
            c = null,
            d = null;

        int tempA = 0,
            tempB = 0,
            tempC = 0,
            tempD = 0;

        if (_LineIndex == 0)
        {
            // All four children are fetched before any reparenting, because after the first
            // SetParent a slot briefly holds two children and GetChild(0) could return the wrong
            // one.
            a = m_PuzzleList_1[0].GetChild(0); b = m_PuzzleList_1[4].GetChild(0); c = m_PuzzleList_1[8].GetChild(0); d = m_PuzzleList_1[12].GetChild(0);
            a.SetParent(m_PuzzleList_1[12]); b.SetParent(m_PuzzleList_1[0]); c.SetParent(m_PuzzleList_1[4]); d.SetParent(m_PuzzleList_1[8]);

            // Same rotation applied to the list. Example from the starting scramble: column 0
            // holds 8, 12, 11, 7 top to bottom and becomes 12, 11, 7, 8.
            tempA = m_PuzzleIndexList[0]; tempB = m_PuzzleIndexList[4]; tempC = m_PuzzleIndexList[8]; tempD = m_PuzzleIndexList[12];
            m_PuzzleIndexList[0] = tempB; m_PuzzleIndexList[4] = tempC; m_PuzzleIndexList[8] = tempD; m_PuzzleIndexList[12] = tempA;
        }
        else if (_LineIndex == 1)
        {
            a = m_PuzzleList_1[1].GetChild(0); b = m_PuzzleList_1[5].GetChild(0); c = m_PuzzleList_1[9].GetChild(0); d = m_PuzzleList_1[13].GetChild(0);
            a.SetParent(m_PuzzleList_1[13]); b.SetParent(m_PuzzleList_1[1]); c.SetParent(m_PuzzleList_1[5]); d.SetParent(m_PuzzleList_1[9]);

            tempA = m_PuzzleIndexList[1]; tempB = m_PuzzleIndexList[5]; tempC = m_PuzzleIndexList[9]; tempD = m_PuzzleIndexList[13];
            m_PuzzleIndexList[1] = tempB; m_PuzzleIndexList[5] = tempC; m_PuzzleIndexList[9] = tempD; m_PuzzleIndexList[13] = tempA;
        }
        else if (_LineIndex == 2)
        {
            a = m_PuzzleList_1[2].GetChild(0); b = m_PuzzleList_1[6].GetChild(0); c = m_PuzzleList_1[10].GetChild(0); d = m_PuzzleList_1[14].GetChild(0);
            a.SetParent(m_PuzzleList_1[14]); b.SetParent(m_PuzzleList_1[2]); c.SetParent(m_PuzzleList_1[6]); d.SetParent(m_PuzzleList_1[10]);

            tempA = m_PuzzleIndexList[2]; tempB = m_PuzzleIndexList[6]; tempC = m_PuzzleIndexList[10]; tempD = m_PuzzleIndexList[14];
            m_PuzzleIndexList[2] = tempB; m_PuzzleIndexList[6] = tempC; m_PuzzleIndexList[10] = tempD; m_PuzzleIndexList[14] = tempA;
        }
        else if (_LineIndex == 3)
        {
            a = m_PuzzleList_1[3].GetChild(0); b = m_PuzzleList_1[7].GetChild(0); c = m_PuzzleList_1[11].GetChild(0); d = m_PuzzleList_1[15].GetChild(0);
            a.SetParent(m_PuzzleList_1[15]); b.SetParent(m_PuzzleList_1[3]); c.SetParent(m_PuzzleList_1[7]); d.SetParent(m_PuzzleList_1[11]);

            tempA = m_PuzzleIndexList[3]; tempB = m_PuzzleIndexList[7]; tempC = m_PuzzleIndexList[11]; tempD = m_PuzzleIndexList[15];
            m_PuzzleIndexList[3] = tempB; m_PuzzleIndexList[7] = tempC; m_PuzzleIndexList[11] = tempD; m_PuzzleIndexList[15] = tempA;
        }

        // Snaps the four moved blocks to their new slots' origins, since SetParent kept their
        // world positions.
        a.localPosition = Vector3.zero; b.localPosition = Vector3.zero; c.localPosition = Vector3.zero; d.localPosition = Vector3.zero;

        SolutionCheck();
    }

    /// <summary>
    /// Rotates row _LineIndex (slots 4*_LineIndex to 4*_LineIndex+3) right by one with wrap-around,
    /// so the last block returns to the row's first slot. It has the same guards and the same 0 to
    /// 3 precondition as Set_Up_Button.
    /// </summary>
    private void Set_Down_Button(int _LineIndex)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

        Transform a = null,
            b = null,
            c = null,
            d = null;

        int tempA = 0,
            tempB = 0,
            tempC = 0,
            tempD = 0;

        if (_LineIndex == 0)
        {
            a = m_PuzzleList_1[0].GetChild(0); b = m_PuzzleList_1[1].GetChild(0); c = m_PuzzleList_1[2].GetChild(0); d = m_PuzzleList_1[3].GetChild(0);
            a.SetParent(m_PuzzleList_1[1]); b.SetParent(m_PuzzleList_1[2]); c.SetParent(m_PuzzleList_1[3]); d.SetParent(m_PuzzleList_1[0]);

            // Example from the starting scramble: row 0 holds 8, 9, 6, 10 and becomes 10, 8, 9, 6.
            tempA = m_PuzzleIndexList[0]; tempB = m_PuzzleIndexList[1]; tempC = m_PuzzleIndexList[2]; tempD = m_PuzzleIndexList[3];
            m_PuzzleIndexList[0] = tempD; m_PuzzleIndexList[1] = tempA; m_PuzzleIndexList[2] = tempB; m_PuzzleIndexList[3] = tempC;
        }
        else if (_LineIndex == 1)
        {
            a = m_PuzzleList_1[4].GetChild(0); b = m_PuzzleList_1[5].GetChild(0); c = m_PuzzleList_1[6].GetChild(0); d = m_PuzzleList_1[7].GetChild(0);
            a.SetParent(m_PuzzleList_1[5]); b.SetParent(m_PuzzleList_1[6]); c.SetParent(m_PuzzleList_1[7]); d.SetParent(m_PuzzleList_1[4]);

            tempA = m_PuzzleIndexList[4]; tempB = m_PuzzleIndexList[5]; tempC = m_PuzzleIndexList[6]; tempD = m_PuzzleIndexList[7];
            m_PuzzleIndexList[4] = tempD; m_PuzzleIndexList[5] = tempA; m_PuzzleIndexList[6] = tempB; m_PuzzleIndexList[7] = tempC;
        }
        else if (_LineIndex == 2)
        {
            a = m_PuzzleList_1[8].GetChild(0); b = m_PuzzleList_1[9].GetChild(0); c = m_PuzzleList_1[10].GetChild(0); d = m_PuzzleList_1[11].GetChild(0);
            a.SetParent(m_PuzzleList_1[9]); b.SetParent(m_PuzzleList_1[10]); c.SetParent(m_PuzzleList_1[11]); d.SetParent(m_PuzzleList_1[8]);

            tempA = m_PuzzleIndexList[8]; tempB = m_PuzzleIndexList[9]; tempC = m_PuzzleIndexList[10]; tempD = m_PuzzleIndexList[11];
            m_PuzzleIndexList[8] = tempD; m_PuzzleIndexList[9] = tempA; m_PuzzleIndexList[10] = tempB; m_PuzzleIndexList[11] = tempC;
        }
        else if (_LineIndex == 3)
        {
            a = m_PuzzleList_1[12].GetChild(0); b = m_PuzzleList_1[13].GetChild(0); c = m_PuzzleList_1[14].GetChild(0); d = m_PuzzleList_1[15].GetChild(0);
            a.SetParent(m_PuzzleList_1[13]); b.SetParent(m_PuzzleList_1[14]); c.SetParent(m_PuzzleList_1[15]); d.SetParent(m_PuzzleList_1[12]);

            tempA = m_PuzzleIndexList[12]; tempB = m_PuzzleIndexList[13]; tempC = m_PuzzleIndexList[14]; tempD = m_PuzzleIndexList[15];
            m_PuzzleIndexList[12] = tempD; m_PuzzleIndexList[13] = tempA; m_PuzzleIndexList[14] = tempB; m_PuzzleIndexList[15] = tempC;
        }

        a.localPosition = Vector3.zero; b.localPosition = Vector3.zero; c.localPosition = Vector3.zero; d.localPosition = Vector3.zero;

        SolutionCheck();
    }

    /// <summary>
    /// The Up buttons pass columns 0 to 3 to Set_Up_Button.
    /// </summary>
    public void Set_Button_Up_1() { Set_Up_Button(0); }
    public void Set_Button_Up_2() { Set_Up_Button(1); }
    public void Set_Button_Up_3() { Set_Up_Button(2); }
    public void Set_Button_Up_4() { Set_Up_Button(3); }

    /// <summary>
    /// The Down buttons pass rows 0 to 3 to Set_Down_Button.
    /// </summary>
    public void Set_Button_Down_1() { Set_Down_Button(0); }
    public void Set_Button_Down_2() { Set_Down_Button(1); }
    public void Set_Button_Down_3() { Set_Down_Button(2); }
    public void Set_Button_Down_4() { Set_Down_Button(3); }

    /// <summary>
    /// Solved means slot i holds block i in all sixteen slots, and the first mismatch ends the
    /// scan. On success it plays a sound, sets m_IsSuccess, raises the shared lock so no further
    /// moves register, and schedules SuccessEnd one second later.
    /// </summary>
    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        bool IsOK = true;

        for (int i = 0; i < m_PuzzleIndexList.Count; i++)
        {
            if (m_PuzzleIndexList[i] != i)
            {
                IsOK = false;
                break;
            }
        }

        if (IsOK)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
            m_IsSuccess = true;
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }

    /// <summary>
    /// Releases the shared lock, pops the back-button state and reports success with 0 through the
    /// base class callback.
    /// </summary>
    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(0);
    }

    /// <summary>
    /// Solves the puzzle outright: it sets the list to the identity and parents block i under slot
    /// i, then runs SolutionCheck, which completes the puzzle unless it is already solved or
    /// animating.
    /// </summary>
    public override void GodHand()
    {
        m_PuzzleIndexList[0] = 0;
        m_PuzzleIndexList[1] = 1;
        m_PuzzleIndexList[2] = 2;
        m_PuzzleIndexList[3] = 3;
        m_PuzzleIndexList[4] = 4;
        m_PuzzleIndexList[5] = 5;
        m_PuzzleIndexList[6] = 6;
        m_PuzzleIndexList[7] = 7;
        m_PuzzleIndexList[8] = 8;
        m_PuzzleIndexList[9] = 9;
        m_PuzzleIndexList[10] = 10;
        m_PuzzleIndexList[11] = 11;
        m_PuzzleIndexList[12] = 12;
        m_PuzzleIndexList[13] = 13;
        m_PuzzleIndexList[14] = 14;
        m_PuzzleIndexList[15] = 15;

        for (int i = 0; i < m_PuzzleIndexList.Count; i++)
        {
            // This loop maps block to slot, the inverse of OnEnable's slot-to-block loop. With the
            // identity list the two mappings agree.
            m_PuzzleBlock[i].SetParent(m_PuzzleList_1[m_PuzzleIndexList[i]]);
            m_PuzzleBlock[i].localPosition = Vector3.zero;
        }

        SolutionCheck();
    }
}
