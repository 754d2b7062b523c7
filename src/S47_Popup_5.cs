/*
 * Runs a four-digit keypad lock. Touch_NumPad_0-9 append a digit sprite through Set_Num, and
 * Touch_NumPad_Del removes the last digit. Touch_NumPad_Enter checks the code only while both
 * m_Gear and m_Battery are active. SolutionCheck compares the four typed digits with m_Solution
 * and, after one second, reports 0 for a match or 1 for a mismatch through m_SuccessFunc. Both
 * outcomes block input in the meantime and pop the Android button state.
 */
using COMMON;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S47_Popup_5 : UI_Popup_Base
{
    // 6, 5, 3, 9
    private const string m_Solution = "6539";

    [SerializeField]
    private GameObject m_Gear = null;

    [SerializeField]
    private GameObject m_Battery = null;

    /// <summary>
    /// Number of digits typed so far, from 0 to 4. It is also the slot that the next digit goes
    /// into.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField]
    private GameObject m_ScreenError = null;

    [SerializeField]
    private GameObject m_ScreenOpen = null;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    // Use this for initialization
    private void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void OnEnable()
    {
        // Reopening clears the typed digits and hides them, and hides the error screen.
        m_NumListIndex = 0;
        m_ScreenError.SetActive(false);
        // Unity calls OnEnable before Start, so the list holds eight entries after the first
        // activation and grows by four on each later one. Only the first four entries are ever
        // written.
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);

        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
        }
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        // Digits past the fourth are ignored until Del or a re-enable lowers m_NumListIndex.
        if (m_NumListIndex + 1 <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;
        }
    }

    public void Touch_NumPad_0()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_1()
    {
        Set_Num(1);
    }

    public void Touch_NumPad_2()
    {
        Set_Num(2);
    }

    public void Touch_NumPad_3()
    {
        Set_Num(3);
    }

    public void Touch_NumPad_4()
    {
        Set_Num(4);
    }

    public void Touch_NumPad_5()
    {
        Set_Num(5);
    }

    public void Touch_NumPad_6()
    {
        Set_Num(6);
    }

    public void Touch_NumPad_7()
    {
        Set_Num(7);
    }

    public void Touch_NumPad_8()
    {
        Set_Num(8);
    }

    public void Touch_NumPad_9()
    {
        Set_Num(9);
    }

    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        if (m_NumListIndex - 1 >= 0)
        {
            m_NumListIndex--;
            m_NumList[m_NumListIndex].gameObject.SetActive(false);
            // -1 marks an empty slot, which SolutionCheck skips.
            m_NumCountList[m_NumListIndex] = -1;
        }
    }

    public void Touch_NumPad_Enter()
    {
        // 배터리, 기어 모두 껐을 때만
        if (m_Gear.activeSelf == true && m_Battery.activeSelf == true)
        {
            SolutionCheck();
        }
    }

    public void SolutionCheck()
    {
        // 성공했으면 비활성
        if (m_IsSuccess || Common.Shared.m_isPopupAni == true)
            return;

        // Requires exactly four digits; with fewer, pressing Enter does nothing.
        if(m_NumListIndex == 4)
        {
            m_SolutionString.Remove(0, m_SolutionString.Length);
            for (int i = 0; i < m_NumCountList.Count; i++)
            {
                // The filter drops the -1 entries beyond the first four, e.g. typing 1,2,3,4 gives
                // entries 1,2,3,4,-1,-1,-1,-1 and the string 1234.
                if (m_NumCountList[i] >= 0)
                    m_SolutionString.Append(m_NumCountList[i]);
            }

            
            Common.Shared.m_isPopupAni = true;
            if (m_Solution.Equals(m_SolutionString.ToString()))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
                m_IsSuccess = true;
                m_ScreenOpen.SetActive(true);
                Invoke("SuccessEnd", 1.0f);
            }
            else
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
                m_ScreenError.SetActive(true);
                // Both endings clear the flag after one second. On failure m_IsSuccess stays false
                // and the typed digits remain, so Del can correct the code before it is entered
                // again.
                Invoke("FailEnd", 1.0f);
            }
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc.Invoke(0);
    }

    private void FailEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc.Invoke(1);
    }
}
