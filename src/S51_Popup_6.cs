/*
 * Runs a 5x5 lights-out puzzle in a popup: cell states live in m_ButtonIndexList and are mirrored
 * by activating the matching objects in m_ButtonList. Use_Item reveals the board, and each
 * Set_Button_r_c handler calls Set_Button, which flips a plus-shaped group of cells and then calls
 * SolutionCheck. SolutionCheck spends one counter per press and succeeds when all 25 cells are
 * lit; when the counters run out it schedules FailEnd to restore the start.
 * COMMON.Common.Shared.m_isPopupAni serves as a shared input lock during the one-second
 * transitions.
 */
using System.Collections.Generic;

using UnityEngine;
using COMMON;

public class S51_Popup_6 : UI_Popup_Base
{
    [SerializeField]
	private GameObject m_pendant;
    [SerializeField]
	private GameObject m_pendantSuccess;
    [SerializeField]
	private GameObject m_ButtonListObj;
    /// <summary>
    /// One object per allowed press; SolutionCheck hides them in order, so the list length is the
    /// press limit before the board resets.
    /// </summary>
    [SerializeField]
	private List<GameObject> m_CountObjList = new List<GameObject>();
    /// <summary>
    /// Presses used since the last reset and the index of the next counter to hide; runs from 0 up
    /// to m_CountObjList.Count, and FailEnd sets it back to 0.
    /// </summary>
    private int m_CountIndex;
    [SerializeField]
    private GameObject m_GodHand;

    /// <summary>
    /// Row 0 of the board, one object per column; every loop indexes columns 0 to 4, so each row
    /// list needs five entries.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_ButtonList_1 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ButtonList_2 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ButtonList_3 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ButtonList_4 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ButtonList_5 = new List<GameObject>();
    private List<List<GameObject>> m_ButtonList = new List<List<GameObject>>();

    private List<bool> m_ButtonIndexList_1 = new List<bool>();
    private List<bool> m_ButtonIndexList_2 = new List<bool>();
    private List<bool> m_ButtonIndexList_3 = new List<bool>();
    private List<bool> m_ButtonIndexList_4 = new List<bool>();
    private List<bool> m_ButtonIndexList_5 = new List<bool>();
    private List<List<bool>> m_ButtonIndexList = new List<List<bool>>();

    /// <summary>
    /// Builds both grids in [row][col] order; OnEnable can run before this, so FailEnd checks that
    /// the rows have been filled before touching them.
    /// </summary>
    private void Start()
    {
        m_ButtonList.Add(m_ButtonList_1);
        m_ButtonList.Add(m_ButtonList_2);
        m_ButtonList.Add(m_ButtonList_3);
        m_ButtonList.Add(m_ButtonList_4);
        m_ButtonList.Add(m_ButtonList_5);

        // Starting pattern, with 10 of the 25 cells lit; FailEnd writes the same values back, so
        // the two must be changed together.
        m_ButtonIndexList_1.Add(false);
        m_ButtonIndexList_1.Add(false);
        m_ButtonIndexList_1.Add(true);
        m_ButtonIndexList_1.Add(false);
        m_ButtonIndexList_1.Add(true);

        m_ButtonIndexList_2.Add(true);
        m_ButtonIndexList_2.Add(true);
        m_ButtonIndexList_2.Add(false);
        m_ButtonIndexList_2.Add(false);
        m_ButtonIndexList_2.Add(false);

        m_ButtonIndexList_3.Add(false);
        m_ButtonIndexList_3.Add(true);
        m_ButtonIndexList_3.Add(false);
        m_ButtonIndexList_3.Add(false);
        m_ButtonIndexList_3.Add(false);

        m_ButtonIndexList_4.Add(true);
        m_ButtonIndexList_4.Add(false);
        m_ButtonIndexList_4.Add(false);
        m_ButtonIndexList_4.Add(true);
        m_ButtonIndexList_4.Add(false);

        m_ButtonIndexList_5.Add(false);
        m_ButtonIndexList_5.Add(true);
        m_ButtonIndexList_5.Add(true);
        m_ButtonIndexList_5.Add(false);
        m_ButtonIndexList_5.Add(true);

        m_ButtonIndexList.Add(m_ButtonIndexList_1);
        m_ButtonIndexList.Add(m_ButtonIndexList_2);
        m_ButtonIndexList.Add(m_ButtonIndexList_3);
        m_ButtonIndexList.Add(m_ButtonIndexList_4);
        m_ButtonIndexList.Add(m_ButtonIndexList_5);
    }



    /// <summary>
    /// On the first activation Unity calls OnEnable before Start, so the state lists are still
    /// empty and FailEnd skips the reset; later activations restore the starting board and
    /// counters.
    /// </summary>
    private void OnEnable()
    {
        FailEnd();
    }

    /// <summary>
    /// Does nothing unless the item in use is the sword item; otherwise it consumes that item,
    /// reveals the pendant, board and GodHand object, and reports through m_SuccessFunc with 0.
    /// </summary>
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("c5_s4_item_s_sword"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_pendant.SetActive(true);
            m_ButtonListObj.SetActive(true);
            m_SuccessFunc(0);

            m_GodHand.SetActive(true);
        }
        
    }

    /// <summary>
    /// Toggles the pressed cell and its up, down, left and right neighbours, skipping any outside
    /// rows and columns 0 to 4. For example, pressing (0,0) on the starting board flips (1,0) from
    /// lit to dark and (0,0) and (0,1) from dark to lit; the missing row above and column to the
    /// left are skipped.
    /// </summary>
    private void Set_Button(int _LineIndex, int _index)
    {
        // Input is ignored once solved and while the shared lock is set, which covers the
        // one-second delay before FailEnd or SuccessEnd.
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);

        int beforeLineIndex = _LineIndex - 1;
        int afterLineIndex = _LineIndex + 1;
        int beforeIndex = _index - 1;
        int afterIndex = _index + 1;
        
        if (beforeLineIndex >= 0)
        {
            if (m_ButtonIndexList[beforeLineIndex][_index])
            {
                m_ButtonIndexList[beforeLineIndex][_index] = false;
                m_ButtonList[beforeLineIndex][_index].SetActive(false);
            }
            else
            {
                m_ButtonIndexList[beforeLineIndex][_index] = true;
                m_ButtonList[beforeLineIndex][_index].SetActive(true);
            }
        }

        if (afterLineIndex <= 4)
        {
            if (m_ButtonIndexList[afterLineIndex][_index])
            {
                m_ButtonIndexList[afterLineIndex][_index] = false;
                m_ButtonList[afterLineIndex][_index].SetActive(false);
            }
            else
            {
                m_ButtonIndexList[afterLineIndex][_index] = true;
                m_ButtonList[afterLineIndex][_index].SetActive(true);
            }
        }

        if (m_ButtonIndexList[_LineIndex][_index])
        {
            m_ButtonIndexList[_LineIndex][_index] = false;
            m_ButtonList[_LineIndex][_index].SetActive(false);
        }
        else
        {
            m_ButtonIndexList[_LineIndex][_index] = true;
            m_ButtonList[_LineIndex][_index].SetActive(true);
        }

        if (beforeIndex >= 0)
        {
            if (m_ButtonIndexList[_LineIndex][beforeIndex])
            {
                m_ButtonIndexList[_LineIndex][beforeIndex] = false;
                m_ButtonList[_LineIndex][beforeIndex].SetActive(false);
            }
            else
            {
                m_ButtonIndexList[_LineIndex][beforeIndex] = true;
                m_ButtonList[_LineIndex][beforeIndex].SetActive(true);
            }
        }

        if (afterIndex <= 4)
        {
            if (m_ButtonIndexList[_LineIndex][afterIndex])
            {
                m_ButtonIndexList[_LineIndex][afterIndex] = false;
                m_ButtonList[_LineIndex][afterIndex].SetActive(false);
            }
            else
            {
                m_ButtonIndexList[_LineIndex][afterIndex] = true;
                m_ButtonList[_LineIndex][afterIndex].SetActive(true);
            }
        }


        // Every accepted press ends here, so each one costs a counter even when it does not solve
        // the board.
        SolutionCheck();

    }

    /// <summary>
    /// Public entry points for the 25 cells, named by 1-based row and column and forwarding 0-based
    /// indices.
    /// </summary>
    public void Set_Button_1_1()
    {
        Set_Button(0, 0);
    }

    public void Set_Button_1_2()
    {
        Set_Button(0, 1);
    }

    public void Set_Button_1_3()
    {
        Set_Button(0, 2);
    }

    public void Set_Button_1_4()
    {
        Set_Button(0, 3);
    }

    public void Set_Button_1_5()
    {
        Set_Button(0, 4);
    }


    public void Set_Button_2_1()
    {
        Set_Button(1, 0);
    }

    public void Set_Button_2_2()
    {
        Set_Button(1, 1);
    }

    public void Set_Button_2_3()
    {
        Set_Button(1, 2);
    }

    public void Set_Button_2_4()
    {
        Set_Button(1, 3);
    }

    public void Set_Button_2_5()
    {
        Set_Button(1, 4);
    }


    public void Set_Button_3_1()
    {
        Set_Button(2, 0);
    }

    public void Set_Button_3_2()
    {
        Set_Button(2, 1);
    }

    public void Set_Button_3_3()
    {
        Set_Button(2, 2);
    }

    public void Set_Button_3_4()
    {
        Set_Button(2, 3);
    }

    public void Set_Button_3_5()
    {
        Set_Button(2, 4);
    }


    public void Set_Button_4_1()
    {
        Set_Button(3, 0);
    }

    public void Set_Button_4_2()
    {
        Set_Button(3, 1);
    }

    public void Set_Button_4_3()
    {
        Set_Button(3, 2);
    }

    public void Set_Button_4_4()
    {
        Set_Button(3, 3);
    }

    public void Set_Button_4_5()
    {
        Set_Button(3, 4);
    }


    public void Set_Button_5_1()
    {
        Set_Button(4, 0);
    }

    public void Set_Button_5_2()
    {
        Set_Button(4, 1);
    }

    public void Set_Button_5_3()
    {
        Set_Button(4, 2);
    }

    public void Set_Button_5_4()
    {
        Set_Button(4, 3);
    }

    public void Set_Button_5_5()
    {
        Set_Button(4, 4);
    }


    /// <summary>
    /// Spends one counter, then either finishes the puzzle or, when the last counter is gone, locks
    /// input and schedules a reset.
    /// </summary>
    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // Presses cannot push m_CountIndex past the list end: when it reaches Count the fail
        // branch sets the lock, and input stays blocked until FailEnd resets the index to 0.
        m_CountObjList[m_CountIndex].SetActive(false);
        m_CountIndex++;

        bool isSolution = true;

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (!m_ButtonIndexList[i][j])
                {
                    isSolution = false;
                    break;
                }
            }

            if (!isSolution)
            {
                break;
            }
        }

        // The solved check comes before the limit check, so a press that lights the last cell
        // succeeds even if it used the final counter.
        if (isSolution)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

            m_IsSuccess = true;

            m_pendant.SetActive(false);
            m_pendantSuccess.SetActive(true);

            COMMON.Common.Shared.m_isPopupAni = true;
            // Invoke looks up SuccessEnd by name, so renaming that method breaks the success
            // transition.
            Invoke("SuccessEnd", 1f);
        }
        else if (m_CountIndex == m_CountObjList.Count)
        {
            // Out of presses: the lock blocks further input, every cell is hidden for the
            // one-second pause, and FailEnd then restores the board.
            COMMON.Common.Shared.m_isPopupAni = true;

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    m_ButtonList[i][j].SetActive(false);
                }
            }

            Invoke("FailEnd", 1f);
        }
    }

    /// <summary>
    /// Rewrites the starting pattern, redraws every cell from it, shows all counters again and
    /// zeroes m_CountIndex.
    /// </summary>
    private void FailEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);

        if (m_ButtonIndexList_1.Count > 0)
        {
            m_ButtonIndexList[0][0] = false;
            m_ButtonIndexList[0][1] = false;
            m_ButtonIndexList[0][2] = true;
            m_ButtonIndexList[0][3] = false;
            m_ButtonIndexList[0][4] = true;

            m_ButtonIndexList[1][0] = true;
            m_ButtonIndexList[1][1] = true;
            m_ButtonIndexList[1][2] = false;
            m_ButtonIndexList[1][3] = false;
            m_ButtonIndexList[1][4] = false;

            m_ButtonIndexList[2][0] = false;
            m_ButtonIndexList[2][1] = true;
            m_ButtonIndexList[2][2] = false;
            m_ButtonIndexList[2][3] = false;
            m_ButtonIndexList[2][4] = false;

            m_ButtonIndexList[3][0] = true;
            m_ButtonIndexList[3][1] = false;
            m_ButtonIndexList[3][2] = false;
            m_ButtonIndexList[3][3] = true;
            m_ButtonIndexList[3][4] = false;

            m_ButtonIndexList[4][0] = false;
            m_ButtonIndexList[4][1] = true;
            m_ButtonIndexList[4][2] = true;
            m_ButtonIndexList[4][3] = false;
            m_ButtonIndexList[4][4] = true;

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (m_ButtonIndexList[i][j])
                    {
                        m_ButtonList[i][j].SetActive(true);
                    }
                    else
                    {
                        m_ButtonList[i][j].SetActive(false);
                    }
                }
            }

            for (int i = 0; i < m_CountObjList.Count; i++)
            {
                m_CountObjList[i].SetActive(true);
            }

            m_CountIndex = 0;
        }



        // Cleared whether or not the reset ran, releasing the lock set by the fail branch.
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Releases the lock, calls PopState on AndroidButton_Manager and reports through m_SuccessFunc
    /// with 1.
    /// </summary>
    private void SuccessEnd()
    {
        COMMON.Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(1);
    }

    /// <summary>
    /// Lights all 25 cells and runs SolutionCheck, which spends one counter and takes the success
    /// branch; if the shared lock is set at that moment, SolutionCheck returns early and the cells
    /// stay lit without success being recorded.
    /// </summary>
    public override void GodHand()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                m_ButtonIndexList[i][j] = true;
                m_ButtonList[i][j].SetActive(true);
            }
        }

        SolutionCheck();
    }
}
