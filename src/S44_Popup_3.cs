/*
 * Keypad lock for four digits. Each press fills the next display slot, Del removes the last one,
 * and the fourth digit calls SolutionCheck automatically. SolutionCheck joins the entered digits,
 * sets the shared m_isPopupAni flag to block input, and starts SuccessLoop on "9273" or ErrorLoop
 * otherwise. Both loops clear the entry, fade their screen sprites over m_ErrorTime along
 * m_AnimationCurve, then release the flag. SuccessLoop then waits half a second, raises success 0
 * and pops the button state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// class : S44_Popup_3
/// Desc : 팝업창의 기능 구현 클래스
///        숫자버튼으로 번호를 입력해 정답을 맞추면 이벤트가 발동한다.
/// </summary>
public class S44_Popup_3 : UI_Popup_Base
{
    private const string m_Solution = "9273";

    /// <summary>
    /// Next free display slot, from 0 to 4; it equals the number of digits entered.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField]
    private GameObject m_ScreenNum;

    [SerializeField]
    private GameObject m_ScreenError;

    [SerializeField]
    private GameObject m_ScreenOpen;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    [SerializeField]
    private List<UI2DSprite> m_ScreenErrorList = new List<UI2DSprite>();

    [SerializeField]
    private List<UI2DSprite> m_ScreenOpenList = new List<UI2DSprite>();

    /// <summary>
    /// Fade length in seconds, used by both loops and restored to 1.66 at the end of each.
    /// </summary>
    private float m_ErrorTime = 1.66f;

    /// <summary>
    /// Elapsed fade time, shared by both loops and reset to 0 after each, so the next fade starts
    /// from full opacity.
    /// </summary>
    private float m_ErrorTimer = 0f;

    /// <summary>
    /// Entered digit per slot, -1 when empty; SolutionCheck skips -1 entries.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    private void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        // Once four digits are entered, further presses are ignored until Del or a check clears
        // the entry.
        if ((m_NumListIndex + 1) <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s8_01);
            // m_NumImageList is indexed by digit minus one for 1 to 9; digit 0 uses the last
            // entry, 9.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[(_index + 9) % 10];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;
            if (m_NumListIndex == 4)
            {
                Touch_NumPad_Enter();
            }
        }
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

    public void Touch_NumPad_0()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        // With no digits entered the index is 0, and Del does nothing.
        if ((m_NumListIndex - 1) >= 0)
        {
            m_NumListIndex--;
            m_NumList[m_NumListIndex].gameObject.SetActive(false);
            m_NumCountList[m_NumListIndex] = -1;
        }
    }

    /// <summary>
    /// Can run with fewer than four digits; e.g. "927" does not equal "9273" and goes to the error
    /// fade.
    /// </summary>
    public void Touch_NumPad_Enter()
    {
        SolutionCheck();
    }

    /// <summary>
    /// Desc : 모든 숫자가 답이 일치하는지 체크 - 정답을 맞추면 이벤트 발동
    /// </summary>
    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            // Only filled slots add a digit; e.g. 9, 2, 7, 3 build "9273".
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }
        // Set before either branch, so the keypad ignores input for the whole fade.
        COMMON.Common.Shared.m_isPopupAni = true;

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s41_01);
            m_IsSuccess = true;
            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_e13);
            m_ScreenError.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    /// <summary>
    /// Desc : 오답과 관련된 모든 내용들이 출력
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        for(int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        // Each frame alpha goes from 1 to 0 by the curve value at elapsed over total time; e.g.
        // about 0.83 s into 1.66 s, the curve is read at about 0.5.
        while(m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            for(int i = 0; i < m_ScreenErrorList.Count; i++)
            {
                m_ScreenErrorList[i].color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0),
                                             m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }

            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;
        m_ScreenError.SetActive(false);
        COMMON.Common.Shared.m_isPopupAni = false;
    }


    /// <summary>
    /// Desc : 정답과 관련된 모든 내용들을 출력
    /// </summary>
    private IEnumerator SuccessLoop()
    {
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            for (int i = 0; i < m_ScreenOpenList.Count; i++)
            {
                m_ScreenOpenList[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f),
                                             m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }

            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;
        COMMON.Common.Shared.m_isPopupAni = false;
        // The half-second pause happens after the input lock is released and before the success
        // event.
        yield return new WaitForSeconds(0.5f);
        m_SuccessFunc.Invoke(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
