/*
 * Runs a six-slot keypad whose code is matched as text. Set_Num fills the slots, shows digit
 * sprites and calls Enter once the sixth slot is filled, and Del clears the last filled slot.
 * SolutionCheck joins the filled digits and compares them with m_Solution. A match shows the open
 * screen and runs SuccessLoop; a miss shows the error screen and runs ErrorLoop. Each coroutine
 * clears the slots, fades one sprite over m_ErrorTime seconds and releases m_isPopupAni, and
 * success then waits half a second, reports index 0 and pops the button manager state.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S64_Popup_1 : UI_Popup_Base
{
    /// <summary>
    /// Compared as text, and each digit appends exactly one character, so six slots build six
    /// characters: entries 1, 2, 1, 0, 1, 3 build "121013".
    /// </summary>
    private const string m_Solution = "121013";

    private int m_NumListIndex;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// Start adds six -1 (empty) entries, one per slot, and the handlers index this list.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    [SerializeField]
    private GameObject m_ScreenNum;

    [SerializeField]
    private GameObject m_ScreenError;

    [SerializeField]
    private UI2DSprite m_ScreenErrorList;

    [SerializeField]
    private GameObject m_ScreenOpen;

    [SerializeField]
    private UI2DSprite m_ScreenOpenList;

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private StringBuilder m_SolutionString = new StringBuilder();

    /// <summary>
    /// Elapsed fade time shared by both coroutines; each resets it to 0 at its end.
    /// </summary>
    private float m_ErrorTimer;

    private float m_ErrorTime = 1.66f;

    private void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        // Digits are ignored once all six slots are filled.
        if (m_NumListIndex + 1 <= 6)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            // Indexed directly by digit, so the sprite list needs ten sprites in 0-to-9 order.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;
            if (m_NumListIndex == 6)
            {
                // The sixth digit starts the check automatically, and the lock that SolutionCheck
                // sets stops further digits until the fade ends.
                Touch_NumPad_Enter();
            }
        }
    }

    public void Touch_NumPad_1() => Set_Num(1);
    public void Touch_NumPad_2() => Set_Num(2);
    public void Touch_NumPad_3() => Set_Num(3);
    public void Touch_NumPad_4() => Set_Num(4);
    public void Touch_NumPad_5() => Set_Num(5);
    public void Touch_NumPad_6() => Set_Num(6);
    public void Touch_NumPad_7() => Set_Num(7);
    public void Touch_NumPad_8() => Set_Num(8);
    public void Touch_NumPad_9() => Set_Num(9);
    public void Touch_NumPad_0() => Set_Num(0);

    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        if (m_NumListIndex - 1 >= 0)
        {
            m_NumListIndex--;
            m_NumList[m_NumListIndex].gameObject.SetActive(false);
            m_NumCountList[m_NumListIndex] = -1;
        }
    }

    public void Touch_NumPad_Enter() => SolutionCheck();

    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        // Skips empty (-1) slots, so checking early with fewer digits builds a shorter string that
        // cannot match.
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }
        // Set before branching, so no input or second check can run during either fade.
        COMMON.Common.Shared.m_isPopupAni = true;
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true;
            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            StartCoroutine(SuccessLoop());
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine(ErrorLoop());
        }
    }

    private IEnumerator ErrorLoop()
    {
        // m_NumList.Count is also used to index m_NumCountList, so m_NumList must not hold more
        // than six entries.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            // Unlike a list of sprites, only the single error sprite fades here: its alpha is 1
            // minus the curve value at elapsed time divided by m_ErrorTime.
            m_ScreenErrorList.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;
        m_ScreenError.gameObject.SetActive(false);
        COMMON.Common.Shared.m_isPopupAni = false;
    }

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
            m_ScreenOpenList.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;
        COMMON.Common.Shared.m_isPopupAni = false;
        // The lock is cleared before the pause, but m_IsSuccess keeps rejecting input during it.
        yield return new WaitForSeconds(0.5f);
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
