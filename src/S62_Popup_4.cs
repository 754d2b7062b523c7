/*
 * Runs a four-digit keypad puzzle. Set_Num fills up to four slots, keeping each digit in
 * m_NumCountList and showing its sprite, and Del clears the last filled slot. Enter joins the
 * filled digits and compares the result with m_Solution. A match switches to the open screen and
 * runs SuccessLoop; a miss shows the error screen and runs ErrorLoop. Both coroutines clear the
 * slots, fade their sprites over m_ErrorTime seconds, then clear Common.Shared.m_isPopupAni, which
 * blocks every input handler while set, and success also sets m_IsSuccess so no later input is
 * taken.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S62_Popup_4 : UI_Popup_Base
{
    private const string m_Solution = "5749";

    /// <summary>
    /// Next slot to fill, from 0 to 4; it also equals the number of filled slots.
    /// </summary>
    private int m_NumListIndex;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// One entry per slot, with -1 meaning empty. Start adds the four entries, so the handlers that
    /// index this list depend on Start having run first.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    [SerializeField]
    private GameObject m_ScreenNum;

    [SerializeField]
    private GameObject m_ScreenError;

    [SerializeField]
    private List<UI2DSprite> m_ScreenErrorList = new List<UI2DSprite>();

    [SerializeField]
    private GameObject m_ScreenOpen;

    [SerializeField]
    private List<UI2DSprite> m_ScreenOpenList = new List<UI2DSprite>();

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private StringBuilder m_SolutionString = new StringBuilder();

    /// <summary>
    /// Elapsed fade time, shared by ErrorLoop and SuccessLoop; each one resets it to 0 when it
    /// finishes, so the next fade starts from the beginning.
    /// </summary>
    private float m_ErrorTimer;

    private float m_ErrorTime = 1.66f;

    private void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
        {
            return;
        }
        // Input is accepted only while fewer than four slots are filled; a fifth digit is ignored
        // and plays no sound.
        if (m_NumListIndex + 1 <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            // The sprite list is indexed directly by the digit value, so m_NumImageList needs ten
            // sprites in 0-to-9 order.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;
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
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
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
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
        {
            return;
        }
        // Empties the reused builder. Empty slots (-1) are skipped, so entering 5, 7, 4 and then
        // Enter builds "574", which is shorter than the solution and fails.
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }
        // The lock is set before either branch so that no input or second check can start during
        // the fade; each coroutine clears it at its end.
        Common.Shared.m_isPopupAni = true;
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
            m_IsSuccess = true;
            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            StartCoroutine(SuccessLoop());
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine(ErrorLoop());
        }
    }

    private IEnumerator ErrorLoop()
    {
        // Clears every slot and rewinds the index at once, so the next attempt starts again at the
        // first slot.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }
        while (m_ErrorTimer <= m_ErrorTime)
        {
            // Yields before the first colour update, so the fade begins on the next frame.
            yield return null;
            for (int j = 0; j < m_ScreenErrorList.Count; j++)
            {
                // Alpha moves from 1 toward 0 along the curve. For example, at m_ErrorTimer 0.83
                // the ratio is 0.5, and alpha becomes 1 minus the curve's value at 0.5, because
                // Color.Lerp clamps t to 0..1.
                m_ScreenErrorList[j].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;
        m_ScreenError.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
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
            for (int j = 0; j < m_ScreenOpenList.Count; j++)
            {
                m_ScreenOpenList[j].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;
        // The lock is cleared before the half-second pause, but m_IsSuccess still rejects input
        // during that wait.
        Common.Shared.m_isPopupAni = false;
        yield return new WaitForSeconds(0.5f);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
        // Reports index 0 to the base popup's callback, then pops a state from
        // AndroidButton_Manager.
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
