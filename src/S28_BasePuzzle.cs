/*
 * Tracks a nine-slot on/off pattern and starts a success animation once the player's toggles match
 * a fixed target. Buttons call Set_Button with their slot and new state, and each call rewrites
 * one slot of m_curSolutionList and reruns SolutionCheck. On a match m_isSuccess latches true.
 * That blocks further Set_Button calls, and buttons read it back through Get_IsSuccess.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S28_BasePuzzle : MonoBehaviour
{
    private int m_Index;

    [SerializeField]
    private Animator m_SuccessAni;
    [SerializeField]
    private GameObject m_Door;

    private bool m_isSuccess;

    /// <summary>
    /// Target pattern, filled in Start. It must stay the same length as m_curSolutionList, because
    /// SolutionCheck indexes both lists with the same i.
    /// </summary>
    private List<bool> m_SolutionList = new List<bool>();
    private List<bool> m_curSolutionList = new List<bool>();

    void Start()
    {
        m_SolutionList.Add(false);
        m_SolutionList.Add(false);
        m_SolutionList.Add(false);
        m_SolutionList.Add(true);
        m_SolutionList.Add(true);
        m_SolutionList.Add(false);
        m_SolutionList.Add(true);
        m_SolutionList.Add(true);
        m_SolutionList.Add(true);

        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
        m_curSolutionList.Add(false);
    }

    /// <summary>
    /// Ignored once solved or while the shared popup-animation lock is held. _index must be 0 to 8.
    /// </summary>
    public void Set_Button(int _index, bool _isOn)
    {
        if (m_isSuccess || Common.Shared.m_isPopupAni)
            return;

        m_curSolutionList[_index] = _isOn;

        SolutionCheck();
    }

    public void SolutionCheck()
    {
        StopAllCoroutines();

        bool _isOk = true;
        for (int i = 0; i < m_SolutionList.Count; i++)
        {
            if (m_SolutionList[i] != m_curSolutionList[i])
            {
                _isOk = false;
            }
        }

        if (_isOk)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
            m_isSuccess = true;

            // Enabling the animator starts the success animation.
            m_SuccessAni.enabled = true;
        }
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
