/*
 * Four digit wheels. Each tap advances one wheel through 0 to 9 and wraps back to 0, and the code
 * is checked after every tap. When the wheels read the fixed string, input is blocked and success
 * is reported after a one-second delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using COMMON;

public class S36_Popup_3 : UI_Popup_Base
{
    /// <summary>
    /// Compared as text with the four wheel digits joined in order.
    /// </summary>
    private const string m_Solution = "1573";

    [SerializeField] private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField] private List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// Current digit of each wheel; Start adds four zeros, so every wheel begins at 0.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    private void Start()
    {
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

        // Here _index is a wheel position from 0 to 3, not a digit; a wheel showing 9 wraps to 0
        // on its next tap.
        m_NumCountList[_index]++;

        if (m_NumCountList[_index] > 9)
            m_NumCountList[_index] = 0;

        // Sprite entry n shows digit n, so the list needs ten entries.
        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];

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

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        m_SolutionString.Remove(0, m_SolutionString.Length);

        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            m_IsSuccess = true;
            // Blocks further taps during the one-second wait; SuccessEnd clears the flag.
            Common.Shared.m_isPopupAni = true;

            Invoke("SuccessEnd", 1f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc.Invoke(0);
    }
}
