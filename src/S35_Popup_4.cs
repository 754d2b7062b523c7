/*
 * A six-digit keypad puzzle. Each digit press fills the next display slot, and the entered code is
 * checked against a fixed string when the sixth digit lands or when Enter is pressed. While the
 * check's feedback animation runs, Common.Shared.m_isPopupAni stays true; every input handler
 * tests that flag, so no presses are taken until the coroutine clears it. A wrong code clears the
 * slots and fades the error screen. A right code swaps to the open screen, fades it, then reports
 * success through m_SuccessFunc and pops the back-button state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Text;
using COMMON;

public class S35_Popup_4 : UI_Popup_Base
{
    /// <summary>
    /// Entered digits are compared with this as text, so only an exact six-character match
    /// succeeds.
    /// </summary>
    private const string m_Solution = "697956";

    /// <summary>
    /// Next slot to fill, from 0 through 6; it always equals the number of digits entered so far.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField] private GameObject m_ScreenNum;
    [SerializeField] private GameObject m_ScreenError;
    [SerializeField] private GameObject m_ScreenOpen;

    [SerializeField] private AnimationCurve m_AnimationCurve;

    [SerializeField] private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField] private List<Sprite> m_NumImageList = new List<Sprite>();

    [SerializeField] private List<UI2DSprite> m_ScreenErrorList = new List<UI2DSprite>();
    [SerializeField] private List<UI2DSprite> m_ScreenOpenList = new List<UI2DSprite>();

    /// <summary>
    /// Digit held by each slot, with -1 marking an empty slot; SolutionCheck skips the -1 entries
    /// when building the code.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    private float m_ErrorTimer = 0f;
    /// <summary>
    /// Length in seconds of the fade driven by ErrorLoop and SuccessLoop; both restore it and
    /// m_ErrorTimer when they finish, so the next fade starts from zero.
    /// </summary>
    private float m_ErrorTime = 1.66f;

    private void Start()
    {
        // Six entries must exist before any press, because Set_Num, Touch_NumPad_Del and both
        // coroutines index this list by slot.
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);

        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Presses after the sixth digit are ignored.
        if (m_NumListIndex + 1 <= 6)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

            // Sprites are indexed by digit minus one, so digit 1 uses entry 0; digit 0 uses the
            // last entry, 9.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[(_index + 9) % 10];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);

            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;

            // Filling the last slot submits at once, so a full code needs no Enter press.
            if (m_NumListIndex == 6)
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

    public void Touch_NumPad_0()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Delete on an empty display does nothing; otherwise it empties the most recently filled
        // slot and moves the index back to it.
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

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Builds the code from filled slots only; for example slots 6,9,7,-1,-1,-1 give "697",
        // which cannot equal the six-character constant, so an early Enter always fails.
        m_SolutionString.Remove(0, m_SolutionString.Length);

        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        // Set before either branch so input stays blocked until the coroutine started below clears
        // it.
        Common.Shared.m_isPopupAni = true;

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

            m_IsSuccess = true;

            m_ScreenNum.SetActive(false);

            m_ScreenOpen.SetActive(true);

            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

            m_ScreenError.SetActive(true);

            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {
        // Every slot is cleared before the fade, so after an error the whole code is entered again
        // from slot 0.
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
                // The curve is sampled at elapsed time divided by 1.66 s; at 0.83 s it is
                // evaluated at 0.5, and the curve's value there sets how far alpha has moved from
                // 1 toward 0.
                m_ScreenErrorList[i].color = Color.Lerp(new Color(1,1,1,1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;

        m_ScreenError.SetActive(false);

        // Releasing the flag here is what re-enables the keypad after a wrong code.
        Common.Shared.m_isPopupAni = false;
    }

    IEnumerator SuccessLoop()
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
                m_ScreenOpenList[i].color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;

        Common.Shared.m_isPopupAni = false;

        // Pauses half a second after the fade before success is reported and the back-button state
        // is popped.
        yield return new WaitForSeconds(0.5f);

        m_SuccessFunc.Invoke(0);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
