/*
 * Four digit wheels form a combination lock: each touch handler advances one wheel through 0–9 via
 * Set_Num, and SolutionCheck concatenates the wheel values and compares them with m_Solution,
 * scheduling SuccessEnd one second after a match.
 */
using System.Collections.Generic;

using UnityEngine;
using COMMON;
using System.Text;

public class S52_Popup_2 : UI_Popup_Base
{
    const string m_Solution = "6479";

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();
    /// <summary>
    /// Current digit of each wheel, indexed like m_NumList.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private StringBuilder m_SolutionString = new StringBuilder();

    // Use this for initialization
    void Start()
    {
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    /// <summary>
    /// Advances one wheel, wrapping 9 back to 0; the digit doubles as the index into
    /// m_NumImageList, which therefore needs ten sprites in digit order.
    /// </summary>
    void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        m_NumCountList[_index]++;

        if (m_NumCountList[_index] > 9)
        {
            m_NumCountList[_index] = 0;
        }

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
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // Clears the reused buffer so each check builds a fresh four-character string.
        m_SolutionString.Remove(0, m_SolutionString.Length);

        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }

        // With the wheels at 6, 4, 7 and 9 the buffer reads "6479" and matches.
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

            m_IsSuccess = true;

            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1f);
        }
    }

    /// <summary>
    /// Releases the shared input lock set on success, then calls PopState and reports through
    /// m_SuccessFunc.
    /// </summary>
    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

        COMMON.Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(0);
    }
}
