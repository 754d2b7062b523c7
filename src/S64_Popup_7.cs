/*
 * Puts an item gate in front of a five-digit keypad puzzle. Use_Item consumes the selected card
 * item, hides m_Cover, shows m_PuzzleObj and calls m_SuccessFunc(0). After that, the digit buttons
 * fill display slots through Set_Num. The fifth digit, or Enter, runs SolutionCheck, which
 * compares the joined digits with m_Solution, raises Common.Shared.m_isPopupAni and starts
 * ErrorLoop or SuccessLoop by name. Both coroutines clear the entry, fade an overlay and lower the
 * flag; SuccessLoop then calls m_SuccessFunc(1) and pops the AndroidButton_Manager state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using COMMON;

public class S64_Popup_7 : UI_Popup_Base
{
    private const string m_Solution = "59837";
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private GameObject m_PuzzleObj;
    private StringBuilder m_SolutionString = new StringBuilder();
    /// <summary>
    /// Index of the next free display slot, from 0 to 5; it also counts the digits entered so far.
    /// </summary>
    private int m_NumListIndex = 0;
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
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    /// <summary>
    /// Read with the digit value as the index, so entry d must hold the sprite for digit d.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    /// <summary>
    /// Holds one value per slot, with -1 meaning empty; Start creates the five entries, and key
    /// presses before that would index an empty list.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    /// <summary>
    /// Shared by both fades; only one fade runs at a time, because SolutionCheck is their only
    /// starter and it returns while the flag is set.
    /// </summary>
    private float m_ErrorTimer = 0.0f;
    private float m_ErrorTime = 1.66f;

    void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    public void Use_Item()
    {
        // Does nothing unless the currently selected item is the card.
        if (Inventory.Shared.IsUsingItem("c7_s1_item_card"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Cover.SetActive(false);
            m_PuzzleObj.SetActive(true);
            m_SuccessFunc(0);
        }
    }

    private void Set_Num(int _index)
    {
        // Ignores input after success or while any popup fade holds the shared flag.
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Only indices 0 to 4 are written, so a sixth digit is dropped.
        if (m_NumListIndex + 1 <= 5)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;
            // Reaching five digits submits without pressing Enter.
            if (m_NumListIndex == 5)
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
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Steps back one slot and marks it empty; with nothing entered, it does nothing.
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

        // Skips empty slots when joining, so a partial entry such as 5, 9, 8 becomes "598" and
        // fails against the five-digit solution.
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }
        // Raised before either branch, so all keypad input waits until the coroutine clears it.
        Common.Shared.m_isPopupAni = true;
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_IsSuccess = true;

            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        // Clears the entry before the fade starts.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }
        // Alpha follows m_AnimationCurve over 1.66 s; at 1.245 s elapsed the curve is read at
        // 0.75. The loop ends once the timer passes 1.66.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenErrorList.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0),
                m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }
        // The timer is reset so the next fade restarts from zero.
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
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

        // Fades the open-screen overlay with the same timing; m_ScreenOpen is not hidden
        // afterwards.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenOpenList.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0),
                m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        // m_IsSuccess keeps input blocked after the flag drops.
        Common.Shared.m_isPopupAni = false;

        yield return new WaitForSeconds(0.5f);
        // After a half-second pause, reports success with 1 and pops one AndroidButton_Manager
        // state.
        m_SuccessFunc(1);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
