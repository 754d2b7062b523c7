/*
 * Records a nine-press sequence. Each button reports its index once per round into the next free
 * position, and the ninth press triggers SolutionCheck against a fixed order. A match plays a
 * sound, latches success and enables the success animator. A mismatch raises the popup flag to
 * block input; half a second later, through Invoke, Fail clears the flag, resets every button and
 * empties the recorded sequence.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S26_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private Animator m_SuccessAni;
    [SerializeField]
    private GameObject m_Door;

    private int m_Index;

    private bool m_isSuccess;

    private List<int> m_SolutionList = new List<int>();
    private List<int> m_curSolutionList = new List<int>();

    [SerializeField]
    private List<S26_BasePuzzleButton> m_ButtonList = new List<S26_BasePuzzleButton>();

    private void Start()
    {
        m_SolutionList.Add(4);
        m_SolutionList.Add(3);
        m_SolutionList.Add(2);
        m_SolutionList.Add(7);
        m_SolutionList.Add(0);
        m_SolutionList.Add(8);
        m_SolutionList.Add(5);
        m_SolutionList.Add(6);
        m_SolutionList.Add(1);

        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
    }

    public void Set_Button(int _index)
    {
        // Presses are dropped after success and during the half-second fail pause. This also keeps
        // m_Index from going past position 8.
        if (m_isSuccess || Common.Shared.m_isPopupAni)
            return;

        m_curSolutionList[m_Index] = _index;

        m_Index++;
        // Example: the ninth press takes m_Index from 8 to 9, the first value above 8, and the
        // check runs.
        if (m_Index > 8)
        {
            SolutionCheck();
        }
    }

    public void SolutionCheck()
    {
        StopAllCoroutines();

        bool is_success = true;
        // The loop does not stop at the first mismatch. It only decides pass or fail, so the extra
        // iterations change nothing.
        for (int i = 0; i < m_SolutionList.Count; i++)
        {
            if (m_SolutionList[i] != m_curSolutionList[i])
            {
                is_success = false;
            }
        }

        if (is_success)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

            m_isSuccess = true;

            m_SuccessAni.enabled = true;
        }
        else
        {
            Common.Shared.m_isPopupAni = true;
            Invoke("Fail", 0.5f);
        }
    }

    void Fail()
    {
        Common.Shared.m_isPopupAni = false;
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            m_ButtonList[i].Reset();
        }

        for (int i = 0; i < m_curSolutionList.Count; i++)
        {
            m_curSolutionList[i] = -1;
        }

        m_Index = 0;
    }

    private void Success()
    {
        m_isSuccess = true;
        m_SuccessAni.enabled = true;
    }

    public void SuccessAni_End()
    {
        Common.Shared.m_isPopupAni = false;
        m_Door.SetActive(true);
    }

    public bool Get_IsSuccess()
    {
        return m_isSuccess;
    }
}
