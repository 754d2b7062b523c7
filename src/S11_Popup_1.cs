/*
 * Runs a six-wheel combination lock in which each wheel shows four consecutive digits. A touch
 * turns one wheel by adding one to all four of its digits, redraws them, and then checks the
 * second digit of every wheel against a fixed six-digit code. A match plays a sound, shows the
 * open screen and blocks input through the shared animation flag. One second later SuccessEnd
 * clears the flag, pops the popup state and runs the success callback.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;
using ManagerScene;

public class S11_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_ScreenOpen;

    /// <summary>
    /// Expected second-row digit for each of the six wheels, in the same order as m_NumListIndex.
    /// </summary>
    List<int> m_Solution = new List<int>();
    [SerializeField]
    private List<UI2DSprite> m_NumList_1 = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_NumList_2 = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_NumList_3 = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_NumList_4 = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_NumList_5 = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_NumList_6 = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    /// <summary>
    /// One list of four digits per wheel. Each digit is drawn with the m_NumSpriteList entry at
    /// that digit, so the sprite list is indexed 0 to 9.
    /// </summary>
    List<List<int>> m_NumListIndex = new List<List<int>>();

    private void Start()
    {
        m_Solution.Add(2);
        m_Solution.Add(1);
        m_Solution.Add(7);
        m_Solution.Add(4);
        m_Solution.Add(5);
        m_Solution.Add(3);

        for (int i = 0; i < 6; i++)
        {
            // Every wheel starts at 9, 0, 1, 2, so the checked digit begins at 0; the first wheel
            // must be turned twice to reach its target of 2.
            List<int> wheelDigits = new List<int>();
            wheelDigits.Add(9);
            wheelDigits.Add(0);
            wheelDigits.Add(1);
            wheelDigits.Add(2);

            m_NumListIndex.Add(wheelDigits);
        }
    }

    void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        // All four digits of the wheel move together and wrap from 9 to 0, so 9, 0, 1, 2 becomes
        // 0, 1, 2, 3. The sprite list that gets redrawn is chosen by _index.
        for (int i = 0; i < 4; i++)
        {
            m_NumListIndex[_index][i]++;

            if (m_NumListIndex[_index][i] > 9)
            {
                m_NumListIndex[_index][i] = 0;
            }

            if (_index == 0)
            {
                m_NumList_1[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
            }
            else if (_index == 1)
            {
                m_NumList_2[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
            }
            else if (_index == 2)
            {
                m_NumList_3[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
            }
            else if (_index == 3)
            {
                m_NumList_4[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
            }
            else if (_index == 4)
            {
                m_NumList_5[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
            }
            else if (_index == 5)
            {
                m_NumList_6[i].sprite2D = m_NumSpriteList[m_NumListIndex[_index][i]];
            }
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

    public void Touch_NumPad_4()
    {
        Set_Num(3);
    }

    public void Touch_NumPad_5()
    {
        Set_Num(4);
    }

    public void Touch_NumPad_6()
    {
        Set_Num(5);
    }

    void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        bool isSolution = true;
        for (int i = 0; i < m_NumListIndex.Count; i++)
        {
            // Only element 1 of each wheel is compared; the other three digits are shown but never
            // checked.
            if (m_Solution[i] != m_NumListIndex[i][1])
            {
                isSolution = false;
                break;
            }
        }

        if (isSolution)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            Common.Shared.m_isPopupAni = true;
            m_IsSuccess = true;
            // On success the m_ScreenOpen object is shown.
            m_ScreenOpen.SetActive(true);

            // SuccessEnd runs after one second, while the flag set above keeps touches blocked.
            Invoke("SuccessEnd", 1f);
            
        }

    }

    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(0);
    }
}
