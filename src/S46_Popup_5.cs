/*
 * Runs a three-dial lock whose positions are shown by activating GameObjects. Each Touch_NumPad_N
 * press advances one dial through Set_Num, which then calls SolutionCheck. The lock therefore
 * opens as soon as all three dials reach the target positions, with no separate confirm button. On
 * success the open screen appears, input is blocked, and SuccessEnd finishes one second later.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S46_Popup_5 : UI_Popup_Base
{
    // 7, 0, 4
    [SerializeField]
    private GameObject m_ScreenOpen = null;

    [SerializeField]
    List<GameObject> m_Num_1_List = new List<GameObject>();

    [SerializeField]
    List<GameObject> m_Num_2_List = new List<GameObject>();

    [SerializeField]
    List<GameObject> m_Num_3_List = new List<GameObject>();


    /// <summary>
    /// Dial positions, starting at -1 so that the first press of each dial selects position 0.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    
    // Use this for initialization
    private void Start ()
    {
        // 3개
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        m_NumCountList[_index]++;
        if(_index == 0)
        {
            // Dial 0 has positions 0-11, dial 1 has 0-4 and dial 2 has 0-8. Past the last
            // position, every object of that dial is hidden and position 0 is shown again.
            if(m_NumCountList[_index] > 11)
            {
                for(int i =0; i < m_Num_1_List.Count; i++)
                {
                    m_Num_1_List[i].SetActive(false);
                }

                m_NumCountList[_index] = 0;                
            }
            // Objects for earlier positions are not hidden here, so they stay active until a wrap
            // clears the dial.
            m_Num_1_List[m_NumCountList[_index]].SetActive(true);
        }
        else if(_index == 1)
        {
            if (m_NumCountList[_index] > 4)
            {
                for (int i = 0; i < m_Num_2_List.Count; i++)
                {
                    m_Num_2_List[i].SetActive(false);
                }

                m_NumCountList[_index] = 0;
            }
            m_Num_2_List[m_NumCountList[_index]].SetActive(true);
        }
        else if(_index == 2)
        {
            if (m_NumCountList[_index] > 8)
            {
                for (int i = 0; i < m_Num_3_List.Count; i++)
                {
                    m_Num_3_List[i].SetActive(false);
                }

                m_NumCountList[_index] = 0;                
            }
            m_Num_3_List[m_NumCountList[_index]].SetActive(true);
        }

        SolutionCheck();
    }

    public void Touch_NumPad_1()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_2()
    {
        Set_Num(1);
    }

    public void Touch_NumPad_3()
    {
        Set_Num(2);
    }

    private void SolutionCheck()
    {
        // 성공했으면 비활성
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        bool IsSolution = false;
        // Positions count presses from -1, e.g. dial 0 reaches 7 after eight presses, and dial 1
        // is at 0 after one press or after six.
        if (m_NumCountList[0] == 7 && m_NumCountList[1] == 0 && m_NumCountList[2] == 4)
        {
            IsSolution = true;
        }

        if (IsSolution)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true; // 성공했다
            m_ScreenOpen.SetActive(true);
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }
    
    private void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc.Invoke(0);
    }
}
