/*
 * Runs a two-step code lock: a six-digit code and then a four-digit code, typed on a number pad
 * whose buttons call Set_Num with their digit. Entered digits are kept in m_NumCountList, with -1
 * marking an empty slot, and the code is submitted automatically once the active puzzle's slots
 * are full. SolutionCheck joins the entered digits, compares them with m_Solution or m_Solution2,
 * and starts ErrorLoop or SuccessLoop. Both coroutines clear the input and fade an overlay while
 * Common.Shared.m_isPopupAni blocks further input. Solving the first code switches to the second;
 * solving the second calls m_SuccessFunc(0) and pops the Android back-button state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;

/// <summary>
/// 숫자 터치
/// 65단계
/// </summary>
public class S65_Popup_8 : UI_Popup_Base
{
    private const string m_Solution = "860804";
    private const string m_Solution2 = "7958";

    [SerializeField]
    private GameObject m_Puzzle_1_Obj;
    [SerializeField]
    private GameObject m_Puzzle_2_Obj;
    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    /// <summary>
    /// Next free slot in the six-digit display; m_NumListIndex2 does the same for the four-digit
    /// display.
    /// </summary>
    private int m_NumListIndex;
    private int m_NumListIndex2;
    [SerializeField]
    private List<UI2DSprite> m_NumList2 = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();
    [SerializeField]
    private GameObject m_ScreenNum;
    [SerializeField]
    private GameObject m_ScreenNum2;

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

    /// <summary>
    /// 1 while the six-digit code is active, 2 for the four-digit code; only SuccessLoop changes
    /// it.
    /// </summary>
    private int m_PuzzleIndex = 1;
    /// <summary>
    /// Entered digits, shared by both puzzles: six slots from Start, rebuilt to four when the first
    /// code is solved. It must be at least as long as the active display list, since the reset
    /// loops index it by that list's count.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private StringBuilder m_SolutionString = new StringBuilder();

    /// <summary>
    /// Shared by ErrorLoop and SuccessLoop; only one runs at a time because SolutionCheck sets
    /// m_isPopupAni, which blocks further checks until the running coroutine clears it.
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
        // Ignored after the final success or while an animation holds the shared flag.
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
        {
            return;
        }
        if (m_PuzzleIndex == 1)
        {
            // With all six slots full, further digits are ignored; filling the sixth slot submits
            // at once.
            if (m_NumListIndex + 1 <= 6)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
                m_NumList[m_NumListIndex].gameObject.SetActive(true);
                m_NumCountList[m_NumListIndex] = _index;
                m_NumListIndex++;

                if (m_NumListIndex == 6)
                {
                    Touch_NumPad_Enter();
                }
            }
        }
        else if (m_PuzzleIndex == 2)
        {
            if (m_NumListIndex2 + 1 <= 4)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
                m_NumList2[m_NumListIndex2].sprite2D = m_NumImageList[_index];
                m_NumList2[m_NumListIndex2].gameObject.SetActive(true);
                // Writes into the same m_NumCountList as the first puzzle, which by now holds four
                // slots.
                m_NumCountList[m_NumListIndex2] = _index;
                m_NumListIndex2++;

                if (m_NumListIndex2 == 4)
                {
                    Touch_NumPad_Enter();
                }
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
    /// <summary>
    /// Enter can be pressed early; the partial code is checked, fails and clears the input.
    /// </summary>
    public void Touch_NumPad_Enter()
    {
        SolutionCheck();
    }

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
        {
            return;
        }

        // Empty slots are skipped, so only typed digits form the string; e.g. digits 1, 2, 3 give
        // "123".
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }

        // Set before branching so input stays blocked during either animation.
        Common.Shared.m_isPopupAni = true;
        if ((m_PuzzleIndex == 1 && m_Solution.Equals(m_SolutionString.ToString()))
            || (m_PuzzleIndex == 2 && m_Solution2.Equals(m_SolutionString.ToString())))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            // Solving the first code leaves m_IsSuccess false; only the second code ends the
            // popup.
            if(m_PuzzleIndex == 1)
            {
            }
            else if (m_PuzzleIndex == 2)
            {
                m_IsSuccess = true;
            }
            m_ScreenOpen.SetActive(true);
            // Coroutines are started by name, so renaming ErrorLoop or SuccessLoop breaks these
            // calls without a compile error.
            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        // Input is cleared first, before the fade begins.
        if (m_PuzzleIndex == 1)
        {
            for (int i = 0; i < m_NumList.Count; i++)
            {
                m_NumList[i].gameObject.SetActive(false);
                m_NumCountList[i] = -1;
                m_NumListIndex = 0;
            }
        }
        else if (m_PuzzleIndex == 2)
        {
            for (int i = 0; i < m_NumList2.Count; i++)
            {
                m_NumList2[i].gameObject.SetActive(false);
                m_NumCountList[i] = -1;
                m_NumListIndex2 = 0;
            }
        }

        // Fades the error overlay from opaque to transparent over m_ErrorTime seconds, shaped by
        // m_AnimationCurve; each pass waits a frame before drawing, so the first sample is taken
        // at time 0.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_ScreenErrorList.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        // Reset so the next check starts a fresh fade.
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;
        m_ScreenError.gameObject.SetActive(false);

        Common.Shared.m_isPopupAni = false;
    }

    private IEnumerator SuccessLoop()
    {
        if (m_PuzzleIndex == 1)
        {
            for (int i = 0; i < m_NumList.Count; i++)
            {
                m_NumList[i].gameObject.SetActive(false);
                m_NumCountList[i] = -1;
                m_NumListIndex = 0;
            }
        }
        else if (m_PuzzleIndex == 2)
        {
            for (int i = 0; i < m_NumList2.Count; i++)
            {
                m_NumList2[i].gameObject.SetActive(false);
                m_NumCountList[i] = -1;
                m_NumListIndex2 = 0;
            }
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_ScreenOpenList.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;

        // After the first code, the puzzle and number display objects are swapped and the slot
        // list is rebuilt as four -1 entries for the second code.
        if (m_PuzzleIndex == 1)
        {
            m_Puzzle_1_Obj.SetActive(false);
            m_Puzzle_2_Obj.SetActive(true);

            m_ScreenNum.SetActive(false);
            m_ScreenNum2.SetActive(true);

            m_NumCountList.Clear();
            m_NumCountList.Add(-1);
            m_NumCountList.Add(-1);
            m_NumCountList.Add(-1);
            m_NumCountList.Add(-1);
        }

        yield return new WaitForSeconds(0.5f);

        // m_PuzzleIndex only changes after the half-second wait, so input stays blocked until then.
        Common.Shared.m_isPopupAni = false;
        if (m_PuzzleIndex == 1)
        {
            m_PuzzleIndex = 2;
        }
        else if (m_PuzzleIndex == 2)
        {
            // Final success reports 0 to the popup's success callback and pops its back-button
            // state.
            m_SuccessFunc(0);
            AndroidButton_Manager.GetInstance().PopState();
        }
    }
}
