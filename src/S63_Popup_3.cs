/*
 * Runs a four-digit keypad that checks itself. Set_Num fills the slots and calls SolutionCheck
 * when the fourth digit goes in, and Enter can also check earlier. A wrong code gives no feedback
 * and leaves the digits shown until Del removes them. A match locks input through m_IsSuccess and
 * m_isPopupAni, and one second later Invoke runs SuccessEnd, which releases the lock, reports 0
 * and pops the button manager state. OnEnable clears the slots each time the popup is shown.
 */
using COMMON;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S63_Popup_3 : UI_Popup_Base
{
    private const string m_Solution = "3852";

    private int m_NumListIndex;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    /// <summary>
    /// Adds one -1 (empty) entry for each of the four slots.
    /// </summary>
    private void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void OnEnable()
    {
        m_NumListIndex = 0;
        // On the first enable OnEnable runs before Start, so the list is still empty; this guard
        // avoids indexing it then. Later enables reset all four entries.
        if (m_NumCountList.Count > 0)
        {
            m_NumCountList[0] = -1;
            m_NumCountList[1] = -1;
            m_NumCountList[2] = -1;
            m_NumCountList[3] = -1;
        }
        // Slot sprites are hidden even on the first enable, so m_NumList must already hold four
        // entries from the inspector.
        m_NumList[0].gameObject.SetActive(false);
        m_NumList[1].gameObject.SetActive(false);
        m_NumList[2].gameObject.SetActive(false);
        m_NumList[3].gameObject.SetActive(false);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
        {
            return;
        }
        if (m_NumListIndex + 1 <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
            // Sprites here run 1 to 9 then 0, so digit 1 uses index 0 and digit 0 the last, index 9.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index == 0 ? 9 : _index - 1];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;
            // Filling the fourth slot starts the check automatically. A mismatch keeps the slots
            // filled, so further digits are ignored until Del frees a slot.
            if (m_NumListIndex == 4)
            {
                SolutionCheck();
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
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }
        // There is no mismatch branch: a wrong code plays no sound and leaves m_isPopupAni clear,
        // so Del and Enter keep working.
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            m_IsSuccess = true;
            Common.Shared.m_isPopupAni = true;
            // Invoke finds the method by its name string, so renaming SuccessEnd would stop this
            // call without a compile error.
            Invoke("SuccessEnd", 1f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
        // The lock is released before the callback runs; m_IsSuccess still blocks any further
        // keypad input.
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
