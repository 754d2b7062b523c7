/*
 * Checks that seven bells are rung in the order 6, 1, 2, 3, 4, 5, 0. Set_Play_Bell accepts only
 * the bell expected at m_Index. After the seventh correct bell, SolutionCheck disables every bell
 * collider, marks the puzzle solved and starts the success animator, and SuccessAni_End shows the
 * door.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S21_BasePuzzle : MonoBehaviour {
    private List<int> m_SolutionList = new List<int>();
    private List<int> m_curSolutionList = new List<int>();

    private int m_Index;
    [SerializeField] private List<Collider2D> m_BellList = new List<Collider2D>();
    [SerializeField] private Animator m_SuccessAni;
    [SerializeField] private GameObject m_Door;

    private bool m_isSuccess;

    // Start is called before the first frame update
    private void Start() {
        m_SolutionList.Add(6);
        m_SolutionList.Add(1);
        m_SolutionList.Add(2);
        m_SolutionList.Add(3);
        m_SolutionList.Add(4);
        m_SolutionList.Add(5);
        m_SolutionList.Add(0);

        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
        m_curSolutionList.Add(-1);
    }

    public void Set_Play_Bell(int _index) {
        if (m_isSuccess || Common.Shared.m_isPopupAni) return;

        // A correct bell is recorded and moves to the next position, and m_Index reaching 7 means
        // all seven matched. Once solved, the guard above returns first, so index 7 is never used
        // to read the lists.
        if (m_SolutionList[m_Index] == _index) {
            m_curSolutionList[m_Index] = _index;
            m_Index++;

            if (m_Index > 6) SolutionCheck();
        }
        else {
            // A wrong bell restarts from the first position without counting itself. For example,
            // after 6, 1, 6 the player must ring 6 again to begin.
            for (var i = 0; i < m_curSolutionList.Count; i++) m_curSolutionList[i] = -1;

            m_Index = 0;
        }
    }


    public void SolutionCheck() {
        StopAllCoroutines();
        var _isSuccess = true;
        if (_isSuccess) {
            m_isSuccess = true;

            for (var i = 0; i < m_BellList.Count; i++) m_BellList[i].enabled = false;

            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
            m_SuccessAni.enabled = true;
        }
    }

    private void Success() {
        m_isSuccess = true;
        m_SuccessAni.enabled = true;
    }

    public void SuccessAni_End() {
        Common.Shared.m_isPopupAni = false;

        m_Door.SetActive(true);
    }
}
