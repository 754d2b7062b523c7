/*
 * A puzzle of 25 cells. Each button press marks its cell and adds to a count; on the fifth press,
 * input is blocked and the marks are checked half a second later. Success needs cells 4, 8, 12, 16
 * and 20 marked, and it unlocks the door by message. A failure resets the buttons, shows the next
 * m_Die_Black marker, and the third failure triggers game over.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S37_BasePuzzle : MonoBehaviour
{
    [SerializeField] private List<S37_BasePuzzleButton> m_BasePuzzleButtonList = new List<S37_BasePuzzleButton>();

    [SerializeField] private List<GameObject> m_Die_Black        = new List<GameObject>();
    private int m_DieBlack_Index = 0;

    private int m_Count = 0;
    private List<bool> m_SolutionCheckList = new List<bool>();

    [SerializeField] private GameObject m_Door;

    private bool m_isSuccess = false;

    private void Start()
    {
        for (int i = 0; i < 25; i++)
        {
            m_SolutionCheckList.Add(false);
        }
    }

    public void Set_Button(int _index)
    {
        if (m_isSuccess || Common.Shared.m_isPopupAni)
            return;

        // Pressing a cell that is already marked still raises m_Count, so five presses are checked
        // even if fewer than five distinct cells are marked.
        m_SolutionCheckList[_index] = true;

        m_Count++;

        // Setting the flag blocks further presses during the 0.5 s delay; SolutionCheck clears it
        // in both branches.
        if (m_Count >= 5)
        {
            Common.Shared.m_isPopupAni = true;
            Invoke("SolutionCheck", 0.5f);
        }
    }

    public void SolutionCheck()
    {
        bool isSuccess = false;

        // Only five presses are counted, so success requires that they marked exactly these five
        // distinct cells.
        if (m_SolutionCheckList[4] && m_SolutionCheckList[8] && m_SolutionCheckList[12] && m_SolutionCheckList[16] && m_SolutionCheckList[20])
            isSuccess = true;

        if (isSuccess)
        {
            m_isSuccess = true;
            Common.Shared.m_isPopupAni = false;
            // The unlock message is sent before the two Find messages.
            m_Door.SendMessage("Set_IsPuzzle_UnLock");
            m_Door.SendMessage("Find");
            m_Door.SendMessage("Find");
        }
        else
        {
            Common.Shared.m_isPopupAni = false;
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

            for (int i = 0; i < m_BasePuzzleButtonList.Count; i++)
            {
                m_BasePuzzleButtonList[i].Reset();
                m_SolutionCheckList[i] = false;
            }

            m_Count = 0;

            m_Die_Black[m_DieBlack_Index].SetActive(true);
            m_DieBlack_Index++;

            // The third failure ends the game, once markers 0, 1 and 2 have been shown.
            if (m_DieBlack_Index == 3)
                InGame_GameOver.GetInstance().Show_GameOver();
        }
    }
}
