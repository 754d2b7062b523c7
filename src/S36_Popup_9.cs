/*
 * A panel that combines a cover with a nine-digit keypad. Using the star driver item hides the
 * driver area and enables the cover collider; opening the cover shows the password keypad and
 * reports 0. Keypad input fills nine slots and is checked on the ninth digit or on Enter. An error
 * or open fade then plays while Common.Shared.m_isPopupAni blocks input, and a correct code
 * reports 1 after the fade and pops the back-button state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Text;
using COMMON;

public class S36_Popup_9 : UI_Popup_Base
{
    /// <summary>
    /// Compared as text with the filled slots joined in order; only all nine digits, exactly right,
    /// match.
    /// </summary>
    private const string m_Solution = "583271496";

    /// <summary>
    /// Next empty slot, from 0 through 9, equal to the count of digits entered.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField] private GameObject m_ScreenNum;
    [SerializeField] private GameObject m_ScreenError;
    [SerializeField] private GameObject m_ScreenOpen;

    [SerializeField] private GameObject m_DriverArea;

    [SerializeField] private Collider2D m_Cover_Collider;

    [SerializeField] private GameObject m_Password;

    [SerializeField] private AnimationCurve m_AnimationCurve;

    [SerializeField] private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField] private List<Sprite> m_NumImageList = new List<Sprite>();

    [SerializeField] private List<UI2DSprite> m_ScreenErrorList = new List<UI2DSprite>();
    [SerializeField] private List<UI2DSprite> m_ScreenOpenList = new List<UI2DSprite>();

    /// <summary>
    /// Start fills nine -1 entries, where -1 marks an empty slot; Set_Num writes m_NumList at the
    /// same indices 0 to 8, so that list needs at least nine entries.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    private float m_ErrorTimer = 0f;
    /// <summary>
    /// Fade length in seconds shared by both coroutines, with m_ErrorTimer counting up to it; each
    /// coroutine restores both values when it finishes.
    /// </summary>
    private float m_ErrorTime = 1.66f;

    private void Start()
    {
        for (int i = 0; i < 9; i++)
        {
            m_NumCountList.Add(-1);
        }
    }

    public void Use_Driver()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_botton_star1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_DriverArea.SetActive(false);

            // Open_Cover does not check that this ran; enabling the cover collider is the only
            // link between the two methods.
            m_Cover_Collider.enabled = true;
        }
    }

    public void Open_Cover()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

        m_Cover_Collider.gameObject.SetActive(false);
        m_Password.SetActive(true);

        // Reports the opened cover with 0; the solved keypad later reports 1 through the same
        // callback.
        m_SuccessFunc.Invoke(0);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        // Presses after the ninth digit are ignored.
        if (m_NumListIndex + 1 <= 9)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);

            // Digit minus one picks the sprite, so digit 1 maps to entry 0; digit 0 maps to the
            // last entry, 9.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[(_index + 9) % 10];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);

            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;

            // The ninth digit submits automatically.
            if (m_NumListIndex == 9)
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

        // Delete on an empty display does nothing; otherwise it empties the last filled slot.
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

        m_SolutionString.Remove(0, m_SolutionString.Length);

        // Empty slots are skipped, so with five digits entered the string has five characters and
        // cannot match the nine-character constant.
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        // Raised for both outcomes, and cleared only at the end of the coroutine started below.
        Common.Shared.m_isPopupAni = true;

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);

            m_IsSuccess = true;

            m_ScreenNum.SetActive(false);

            m_ScreenOpen.SetActive(true);

            StartCoroutine("SuccessLoop");
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e14);

            m_ScreenError.SetActive(true);

            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {
        // Every slot is cleared first, so after a wrong code the entry restarts at slot 0.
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
                // Alpha follows the curve at elapsed time over 1.66 s; at 0.415 s the curve is
                // evaluated at 0.25.
                m_ScreenErrorList[i].color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0f;

        m_ScreenError.SetActive(false);

        // Clearing the flag re-enables the keypad and the cover handlers for another attempt.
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

        // Waits half a second after the fade before reporting 1 and popping the back-button state.
        yield return new WaitForSeconds(0.5f);

        m_SuccessFunc.Invoke(1);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
