/*
 * Runs a four-slot combination lock. Each touch handler advances one slot's sprite index, and
 * after every advance the four indices are compared with a fixed code. On a match the open screen
 * is shown and the success callback runs. One second later SuccessEnd clears the shared animation
 * flag and pops the popup state.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;
using ManagerScene;

public class S10_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_ScreenOpen;

    /// <summary>
    /// Target sprite index per slot, filled in Start. SolutionCheck compares it position by
    /// position with m_NumListIndex, so both lists need four entries.
    /// </summary>
    List<int> m_Solution = new List<int>();
    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    List<int> m_NumListIndex = new List<int>();

    private void Start()
    {
        m_Solution.Add(7);
        m_Solution.Add(2);
        m_Solution.Add(3);
        m_Solution.Add(9);

        m_NumListIndex.Add(0);
        m_NumListIndex.Add(0);
        m_NumListIndex.Add(0);
        m_NumListIndex.Add(0);
    }

    void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

        // Each slot cycles through indices 0 to 11 and wraps, so m_NumSpriteList needs at least 12
        // sprites. Reaching 7 from the starting 0 takes seven touches.
        m_NumListIndex[_index]++;

        if (m_NumListIndex[_index] >= 12)
        {
            m_NumListIndex[_index] = 0;
        }

        m_NumList[_index].sprite2D = m_NumSpriteList[m_NumListIndex[_index]];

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

    public void Touch_NumPad_4()
    {
        Set_Num(3);
    }

    void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        bool isSolution = true;
        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_NumListIndex[i])
            {
                isSolution = false;
                break;
            }
        }

        if (isSolution)
        {
            // Setting the shared flag and m_IsSuccess here makes Set_Num ignore further touches;
            // the flag is cleared again in SuccessEnd after one second.
            Common.Shared.m_isPopupAni = true;
            m_IsSuccess = true;
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            m_ScreenOpen.SetActive(true);
            m_SuccessFunc(0);
            Invoke("SuccessEnd", 1f);
        }
    }

    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }
}
