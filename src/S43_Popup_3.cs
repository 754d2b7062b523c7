/*
 * A four-dial number lock. Each numpad touch advances one dial by one, wrapping from 9 to 0,
 * updates its sprite and rechecks against "1035". On a match it sets m_IsSuccess, shows m_Open and
 * blocks input through the shared m_isPopupAni flag. One second later SuccessEnd clears the flag,
 * pops the button state and raises success 0.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// class : S43_Popup_3
/// Desc : 팝업창의 기능 구현 클래스
///        숫자버튼으로 정답 숫자를 맞추면 이벤트가 발동
/// </summary>
public class S43_Popup_3 : UI_Popup_Base
{
    private const string m_Solution = "1035";

    [SerializeField]
    private GameObject m_Open;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// Current digit of each dial, starting at 0 from Start and kept in 0 to 9. It indexes
    /// m_NumImageList, which therefore needs ten sprites.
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
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S12_snd_e43_02);
        m_NumCountList[_index]++;
        // Wrap-around: a dial at 9 increments to 10 and is reset to 0.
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

    /// <summary>
    /// Desc : 숫자가 모두 답과 일치하는지 체크
    /// </summary>
    public void SolutionCheck()
    {
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            // Dial digits are never negative here, so all four are appended; e.g. dials 1, 0, 3, 5
            // build "1035".
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s8_01);
            m_IsSuccess = true;
            m_Open.SetActive(true);
            COMMON.Common.Shared.m_isPopupAni = true;
            // m_isPopupAni stays true until SuccessEnd runs one second later, so Set_Num and
            // SolutionCheck ignore touches in between.
            Invoke("SuccessEnd", 1f);
        }
    }

    private void SuccessEnd()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc.Invoke(0);
    }
}
