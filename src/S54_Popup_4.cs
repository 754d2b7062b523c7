/*
 * A four-digit combination lock. Each of the four touch handlers advances its own digit through 0
 * to 9 and back to 0, swaps that digit's sprite and rechecks the code. When the digits, read in
 * order, equal m_Solution, input locks for a second; then the cover opens and result 0 is
 * reported.
 */
using COMMON;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S54_Popup_4 : UI_Popup_Base
{
    private const string m_Solution = "5286";
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private GameObject m_CoverOpen;
    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();
    /// <summary>
    /// Start fills this with four zeros, so m_NumList needs four entries and m_NumImageList ten
    /// sprites indexed by digit.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private StringBuilder m_SolutionString = new StringBuilder();


    void Start()
    {
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    void Set_Num(int _index)
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

        // A digit of 9 becomes 10 and wraps to 0 on the next line.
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
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        // Empties the shared builder so each check starts from scratch.
        m_SolutionString.Remove(0, m_SolutionString.Length);

        // Digits are joined in index order; for example, counts [5,2,8,6] build the text "5286".
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
            m_IsSuccess = true;
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }
    void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
        Common.Shared.m_isPopupAni = false;
        m_Cover.SetActive(false);
        m_CoverOpen.SetActive(true);
        m_SuccessFunc(0);
    }
}
