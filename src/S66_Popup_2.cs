/*
 * Runs a single 17-entry code lock on a 36-key pad, where the digit keys and the letter keys each
 * call Set_Num with an index from 0 to 35. Entered indices go into m_NumCountList, with -1 for
 * empty, and their sprites go into m_NumList. The seventeenth entry submits automatically, Del
 * removes the last entry, and Enter submits early. SolutionCheck compares the joined indices with
 * m_Solution and then starts ErrorLoop to clear the input or SuccessLoop to finish.
 * Common.Shared.m_isPopupAni blocks input while either fade runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;

/// <summary>
/// 숫자 터치
/// 66단계
/// </summary>
public class S66_Popup_2 : UI_Popup_Base
{
    /// <summary>
    /// Compared with the entered indices written in decimal and joined without separators, so an
    /// index of 10 or more adds two characters.
    /// </summary>
    private const string m_Solution = "1425203427151816181319282015173424";

    [SerializeField]
    private GameObject m_NumObj;
    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    /// <summary>
    /// Number of entries made so far and the next slot to fill; ranges from 0 to 17.
    /// </summary>
    private int m_NumListIndex;

    /// <summary>
    /// Looked up by key index, so it needs a sprite for each of the 36 indices.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();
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

    /// <summary>
    /// Seventeen slots from Start, one per entry; -1 marks an empty slot and is skipped when the
    /// code is built.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private StringBuilder m_SolutionString = new StringBuilder();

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
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);

        m_NumCountList.Add(-1);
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
        {
            return;
        }
        // A full entry of 17 ignores further keys; reaching 17 submits immediately.
        if (m_NumListIndex + 1 <= 17)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;

            if (m_NumListIndex == 17)
            {
                Touch_NumPad_Enter();
            }
        }
    }

    /// <summary>
    /// Key index is one below the label: 1 sends 0, 9 sends 8, and the 0 key sends 9.
    /// </summary>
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
    public void Touch_NumPad_0()
    {
        Set_Num(9);
    }
    /// <summary>
    /// Letter keys continue from 10 in keyboard row order, Q through M, ending at 35.
    /// </summary>
    public void Touch_NumPad_Q()
    {
        Set_Num(10);
    }
    public void Touch_NumPad_W()
    {
        Set_Num(11);
    }
    public void Touch_NumPad_E()
    {
        Set_Num(12);
    }
    public void Touch_NumPad_R()
    {
        Set_Num(13);
    }
    public void Touch_NumPad_T()
    {
        Set_Num(14);
    }
    public void Touch_NumPad_Y()
    {
        Set_Num(15);
    }
    public void Touch_NumPad_U()
    {
        Set_Num(16);
    }
    public void Touch_NumPad_I()
    {
        Set_Num(17);
    }
    public void Touch_NumPad_O()
    {
        Set_Num(18);
    }
    public void Touch_NumPad_P()
    {
        Set_Num(19);
    }
    public void Touch_NumPad_A()
    {
        Set_Num(20);
    }
    public void Touch_NumPad_S()
    {
        Set_Num(21);
    }
    public void Touch_NumPad_D()
    {
        Set_Num(22);
    }
    public void Touch_NumPad_F()
    {
        Set_Num(23);
    }
    public void Touch_NumPad_G()
    {
        Set_Num(24);
    }
    public void Touch_NumPad_H()
    {
        Set_Num(25);
    }
    public void Touch_NumPad_J()
    {
        Set_Num(26);
    }
    public void Touch_NumPad_K()
    {
        Set_Num(27);
    }
    public void Touch_NumPad_L()
    {
        Set_Num(28);
    }
    public void Touch_NumPad_Z()
    {
        Set_Num(29);
    }
    public void Touch_NumPad_X()
    {
        Set_Num(30);
    }
    public void Touch_NumPad_C()
    {
        Set_Num(31);
    }
    public void Touch_NumPad_V()
    {
        Set_Num(32);
    }
    public void Touch_NumPad_B()
    {
        Set_Num(33);
    }
    public void Touch_NumPad_N()
    {
        Set_Num(34);
    }
    public void Touch_NumPad_M()
    {
        Set_Num(35);
    }

    /// <summary>
    /// Removes the last entry by hiding its sprite and marking its slot -1; the click sound plays
    /// even when there is nothing to delete.
    /// </summary>
    public void Touch_NumPad_Del()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
        {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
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
        {
            return;
        }

        m_SolutionString.Remove(0, m_SolutionString.Length);
        // Example: keys 2, Q and 1 give indices 1, 10 and 0, which join to "1100".
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }

        // Set before branching so no key, Del or Enter acts until the coroutine clears it.
        Common.Shared.m_isPopupAni = true;
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            // m_IsSuccess keeps all input blocked from here on.
            m_IsSuccess = true;
            m_ScreenOpen.SetActive(true);
            // Started by name, so the coroutine method names must stay as they are.
            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        // Every slot is cleared before the fade, so the next attempt starts from the first slot.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        // Fades the error overlay from alpha 1 to 0 over m_ErrorTime, shaped by m_AnimationCurve,
        // then resets the timer shared with SuccessLoop.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_ScreenErrorList.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;
        m_ScreenError.gameObject.SetActive(false);

        Common.Shared.m_isPopupAni = false;
    }

    private IEnumerator SuccessLoop()
    {
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_ScreenOpenList.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;
        // Clearing the flag does not reopen input, because m_IsSuccess is already true. After the
        // half-second pause, the popup reports success with 0 and pops its back-button state.
        Common.Shared.m_isPopupAni = false;

        yield return new WaitForSeconds(0.5f);
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
