/*
 * Two code-entry popups, each a UI_Popup_Base subclass fed by numpad button callbacks. The first
 * collects up to four digits from 1 to 9, submits on the fourth digit or on Enter, and compares
 * them as text with a fixed code. The second lights up to 24 buttons as they are pressed and
 * checks the press order once all are lit. A wrong entry sets the shared
 * COMMON.Common.Shared.m_isPopupAni flag, fades an error graphic through an AnimationCurve,
 * discards the input and finally clears the flag. A right entry sets m_IsSuccess, shows the open
 * screen and ends by reporting step 0 through m_SuccessFunc and popping the back-button state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using PLAYER_INFO;
using UnityEngine;
// -------------------------------------------------------------------------------------------
// S14에서 사용되는 팝업 모아둠
// 팝업 종류
// 팝업1 : 숫자패드 4개짜리 해결 이벤트
// 팝업4 : 숫자패드 24개 해결 이벤트
// -------------------------------------------------------------------------------------------

// 팝업1 : 숫자패드 4개짜리 해결 이벤트
public class S14_Popup_1 : UI_Popup_Base
{
    /// <summary>
    /// Compared as a string with the entered digits joined in order, so only the exact sequence 1,
    /// 7, 2, 4 succeeds. A shorter entry builds a shorter string and fails.
    /// </summary>
    private const string m_Solution = "1724";
    /// <summary>
    /// Next free slot, from 0 to 4. It equals the number of digits entered so far.
    /// </summary>
    private int m_NumListIndex;

    [SerializeField]
    private GameObject m_ScreenNum;
    [SerializeField]
    private GameObject m_ScreenError;
    [SerializeField]
    private GameObject m_ScreenOpen;

    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer;
    /// <summary>
    /// Duration of both the error fade and the success fade. The two coroutines share m_ErrorTimer
    /// and reset both values after each run; SolutionCheck's guard keeps a second fade from
    /// starting while one runs.
    /// </summary>
    private float m_ErrorTime = 1.66f;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    [SerializeField]
    private List<UI2DSprite> m_ScreenErrorList = new List<UI2DSprite>();
    [SerializeField]
    private List<UI2DSprite> m_ScreenOpenList = new List<UI2DSprite>();

    /// <summary>
    /// Entered digit per slot, with -1 meaning empty. Start fills four slots to match the four
    /// entries in m_NumList.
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

    /// <summary>
    /// Digit buttons pass 1 to 9, and the sprite index is the digit minus one, so m_NumImageList
    /// starts with the image for 1. No button enters a 0.
    /// </summary>
    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        // 현재 입력된 숫자가 4자리보다 적으면 실행
        if (m_NumListIndex + 1 <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s8_01);
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index - 1];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;

            // The fourth digit submits at once, so Enter is needed only to submit fewer digits.
            if (m_NumListIndex == 4)
                Touch_NumPad_Enter();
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

    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        // Removes only the last digit entered. With no digits entered it does nothing.
        if (m_NumListIndex - 1 >= 0)
        {
            m_NumListIndex--;
            m_NumList[m_NumListIndex].gameObject.SetActive(false);
            m_NumCountList[m_NumListIndex] = -1;
        }
    }

    public void Touch_NumPad_Enter()
    {
        SolutionCheck();
    }

    // 해결 확인
    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        // Clears the builder so repeated checks don't carry over digits from earlier attempts.
        m_SolutionString.Remove(0, m_SolutionString.Length);

        // 입력한 숫자 체크
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            // Empty slots are skipped. Example: entries 1, 7, 2 followed by Enter build "172",
            // which differs from "1724" and fails.
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        // Set before either branch, so input stays blocked until ErrorLoop or SuccessLoop clears
        // it.
        COMMON.Common.Shared.m_isPopupAni = true;

        // 해결
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true;
            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            StartCoroutine("SuccessLoop");
        }
        // 비해결
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    private System.Collections.IEnumerator ErrorLoop()
    {
        // The entry is cleared before the fade starts, so the digit display is already empty while
        // the error shows.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_ScreenErrorList.Count; i++)
            {
                m_ScreenErrorList[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }
            m_ErrorTimer += Time.deltaTime;
        }

        // Restores the timer pair so the next fade starts from zero with the full duration.
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        m_ScreenError.gameObject.SetActive(false);
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    private System.Collections.IEnumerator SuccessLoop()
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
                m_ScreenOpenList[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        COMMON.Common.Shared.m_isPopupAni = false;

        // The flag is cleared before this half-second wait, but m_IsSuccess already keeps the pads
        // inert. The step is reported only after the wait.
        yield return new WaitForSeconds(0.5f);
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s41_01);

        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}

// 팝업4 : 숫자패드 24개 해결 이벤트
public class S14_Popup_4 : UI_Popup_Base
{
    /// <summary>
    /// Required press order, filled in Start with 0 to 23, so the buttons must be pressed from pad
    /// 1 to pad 24 in ascending order.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    [SerializeField]
    private UI2DSprite m_ScreenError;
    [SerializeField]
    private GameObject m_ScreenOpen;

    /// <summary>
    /// Number of buttons pressed this round. It is also the slot in m_NumCountList that the next
    /// press fills.
    /// </summary>
    private int m_countIndex;

    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer;
    private float m_ErrorTime = 1.66f;

    [SerializeField]
    private List<GameObject> m_NumList = new List<GameObject>();
    /// <summary>
    /// Button index recorded at each press position, with -1 for a position not yet filled.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private void Start()
    {
        // Both lists get 24 entries. m_NumList must also hold 24 objects, since Set_Num indexes it
        // by button and ErrorLoop pairs its entries with m_NumCountList.
        for (int i = 0; i < 24; i++)
        {
            m_Solution.Add(i);
            m_NumCountList.Add(-1);
        }
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        // A lit button ignores further taps, so each button is recorded at most once per round,
        // and 24 recorded presses mean all 24 are lit.
        if (m_NumList[_index].activeSelf)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_e13);
        m_NumCountList[m_countIndex] = _index;
        m_countIndex++;
        m_NumList[_index].SetActive(true);

        // The order is checked only once the last button is lit, so a wrong first press is not
        // reported until all 24 are pressed. Example: pressing pad 2 first records 1 in slot 0,
        // which later mismatches the required 0.
        if (m_countIndex >= 24)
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

    public void Touch_NumPad_7()
    {
        Set_Num(6);
    }

    public void Touch_NumPad_8()
    {
        Set_Num(7);
    }

    public void Touch_NumPad_9()
    {
        Set_Num(8);
    }

    public void Touch_NumPad_10()
    {
        Set_Num(9);
    }

    public void Touch_NumPad_11()
    {
        Set_Num(10);
    }

    public void Touch_NumPad_12()
    {
        Set_Num(11);
    }

    public void Touch_NumPad_13()
    {
        Set_Num(12);
    }

    public void Touch_NumPad_14()
    {
        Set_Num(13);
    }

    public void Touch_NumPad_15()
    {
        Set_Num(14);
    }

    public void Touch_NumPad_16()
    {
        Set_Num(15);
    }

    public void Touch_NumPad_17()
    {
        Set_Num(16);
    }

    public void Touch_NumPad_18()
    {
        Set_Num(17);
    }

    public void Touch_NumPad_19()
    {
        Set_Num(18);
    }

    public void Touch_NumPad_20()
    {
        Set_Num(19);
    }

    public void Touch_NumPad_21()
    {
        Set_Num(20);
    }

    public void Touch_NumPad_22()
    {
        Set_Num(21);
    }

    public void Touch_NumPad_23()
    {
        Set_Num(22);
    }

    public void Touch_NumPad_24()
    {
        Set_Num(23);
    }

    // 해결 버튼이 없음
    // 등록된 순서 숫자만큼 비밀번호를 입력해야 해결됨
    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = true;

        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_NumCountList[i])
            {
                isSuccess = false;
                break;
            }
        }

        // Set for both outcomes. SuccessEnd or ErrorLoop clears it.
        COMMON.Common.Shared.m_isPopupAni = true;

        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true;
            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true);
            Invoke("SuccessEnd", 1.0f);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14); // 에러
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    // 비해결 에러 코루틴
    private System.Collections.IEnumerator ErrorLoop()
    {
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;

        // After the fade every button goes dark and the recorded order is forgotten, so the round
        // restarts from pad 1.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].SetActive(false);
            m_NumCountList[i] = -1;
        }

        m_countIndex = 0;
        // The error sprite is made opaque again so the next failure's fade starts from full
        // visibility.
        m_ScreenError.color = new Color(1f, 1f, 1f, 1f);
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Pops the back-button state before reporting step 0, the reverse of the order the S13 popups
    /// use.
    /// </summary>
    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_e14);
        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(0);
    }
}
