/*
 * Four-wheel combination lock whose wheels scroll by one digit per touch. Set_Num plays a sound,
 * records the wheel's start and end offsets and takes the shared m_isPopupAni lock. NumLoop
 * scrolls the wheel and releases the lock, and SolutionCheck then compares the four digits with
 * the solution. On a match m_IsSuccess latches, the m_Lock animator is enabled and the lock is
 * taken again. One second later SuccessEnd plays a sound, releases the lock, pops the
 * AndroidButton_Manager state and reports success with argument 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S31_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private Animator m_Lock;

    /// <summary>
    /// The wheel being scrolled. The lock keeps Set_Num from starting another wheel until NumLoop
    /// ends.
    /// </summary>
    private int m_Index;
    
    private List<int> m_Solution = new List<int>();
    [SerializeField]
    private List<Transform> m_NumList = new List<Transform>();
    private List<Vector3> m_curNumPosList = new List<Vector3>();
    private List<Vector3> m_nextNumPosList = new List<Vector3>();

    private List<int> m_NumCountList = new List<int>();

    void Start()
    {        
        m_Solution.Add(1);
        m_Solution.Add(4);
        m_Solution.Add(8);
        m_Solution.Add(5);

        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);

        m_curNumPosList.Add(Vector3.zero);
        m_curNumPosList.Add(Vector3.zero);
        m_curNumPosList.Add(Vector3.zero);
        m_curNumPosList.Add(Vector3.zero);
        m_nextNumPosList.Add(Vector3.zero);
        m_nextNumPosList.Add(Vector3.zero);
        m_nextNumPosList.Add(Vector3.zero);
        m_nextNumPosList.Add(Vector3.zero);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        m_Index = _index;
        // Offsets are 91.9 units per digit, so going from 4 to 5 moves from Y 367.6 to 459.5.
        m_curNumPosList[_index] = new Vector3(0, 91.9f * m_NumCountList[_index], 0);
        
        m_NumCountList[_index] ++;
        if (m_NumCountList[_index] > 9)
            m_NumCountList[_index] = 0;

        m_nextNumPosList[_index] = new Vector3(0, 91.9f * m_NumCountList[_index], 0);
        Common.Shared.m_isPopupAni = true;

        StartCoroutine("NumLoop");
    }

    IEnumerator NumLoop()
    {
        float _time = 0;

        // Wrapping from 9 to 0 scrolls forward to 919 rather than back down to 0. The wheel is
        // snapped to 0 after the scroll.
        if (m_NumCountList[m_Index] == 0)
        {
            m_nextNumPosList[m_Index] = new Vector3(0, 919, 0);
        }
        
        while (_time < 1)
        {
            yield return null;

            m_NumList[m_Index].localPosition = Vector3.Lerp(m_curNumPosList[m_Index], m_nextNumPosList[m_Index], _time);
            _time += 3.0f * Time.deltaTime;
        }

        if (m_NumCountList[m_Index] == 0)
        {
            m_NumList[m_Index].localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            m_NumList[m_Index].localPosition = m_nextNumPosList[m_Index];
        }

        // The lock must be cleared before SolutionCheck, which returns early while it is set.
        Common.Shared.m_isPopupAni = false;
        SolutionCheck();
    }

    public void Touch_NumPad_1() { Set_Num(0); }
    public void Touch_NumPad_2() { Set_Num(1); }
    public void Touch_NumPad_3() { Set_Num(2); }
    public void Touch_NumPad_4() { Set_Num(3); }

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

        if (_isSuccess) // 다 맞췄으면
        {
            m_IsSuccess = true;

            // Enabling the animator starts m_Lock's animation.
            m_Lock.enabled = true;

            Common.Shared.m_isPopupAni = true;

            Invoke("SuccessEnd", 1.0f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(0);
    }
}
