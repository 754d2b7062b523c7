/*
 * Runs a four-dial code lock: each numpad button advances one dial from 0 up to 9 and back to 0,
 * swaps the dial's sprite, and rechecks the code. A match against m_Solution plays a sound and
 * locks popup input. One second later SuccessEnd plays a second sound, unlocks, pops the
 * back-button state and reports 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using COMMON;
using Common = COMMON.Common;

public class S53_Popup_2 : UI_Popup_Base 
{
    private const string m_Solution = "2035";
    [SerializeField] private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField] private List<Sprite> m_NumImageList = new List<Sprite>();
    /// <summary>
    /// Current digit per dial, all 0 after Start. m_NumImageList is indexed by these digits, so it
    /// needs sprites for 0 to 9.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private StringBuilder m_SolutionString = new StringBuilder();

	void Start ()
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

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);

        m_NumCountList[_index]++;

        if (m_NumCountList[_index] > 9)
            m_NumCountList[_index] = 0;

        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];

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

        // Clears the builder so each check compares only the current four digits; for example,
        // dials at 2, 0, 3, 5 build "2035".
        m_SolutionString.Remove(0, m_SolutionString.Length);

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
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
        Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(0);
    }
}
