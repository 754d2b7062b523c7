/*
 * Four-wheel combination lock in which each touch advances one wheel's digit with a scrolling
 * animation, and the digits are compared with the fixed solution after the scroll ends. Set_Num
 * records the start and end offsets and takes the shared m_isPopupAni lock. NumLoop then animates
 * the wheel and releases the lock, and only after that does SolutionCheck run, because it returns
 * early while the lock is held. On success m_Lock is hidden, m_Open is shown, and SuccessEnd
 * follows one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S29_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lock;
    [SerializeField]
    private GameObject m_Open;

    /// <summary>
    /// The wheel being animated. Only one can move at a time, because the lock blocks Set_Num until
    /// NumLoop finishes.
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
        m_Solution.Add(5);
        m_Solution.Add(7);
        m_Solution.Add(2);
        m_Solution.Add(8);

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

        m_Index = _index;
        // Each digit step is 91.9 units of local Y, so digit 3 sits at 275.7 and stepping it
        // targets 367.6.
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
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        float _time = 0;

        // After 9 wraps to 0, the wheel scrolls on to 919 (ten steps) instead of back down to 0.
        // It then snaps to 0 when the scroll ends.
        if (m_NumCountList[m_Index] == 0)
        {
            m_nextNumPosList[m_Index] = new Vector3(0, 919, 0);
        }
        
        while (_time < 1)
        {
            yield return null;

            m_NumList[m_Index].localPosition = Vector3.Lerp(m_curNumPosList[m_Index], m_nextNumPosList[m_Index], _time);
            // At 3 per second the scroll takes about a third of a second. The lerp uses the time
            // from before this step, so the final position is set explicitly after the loop.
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
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true;

            m_Lock.SetActive(false);
            m_Open.SetActive(true);

            Common.Shared.m_isPopupAni = true;

            Invoke("SuccessEnd", 1.0f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(0);
    }
}
