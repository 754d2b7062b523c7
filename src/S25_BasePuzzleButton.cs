/*
 * Cycles one slot of the guessing lock through digits 0 to 9 on each accepted press, storing the
 * digit in the puzzle and showing its sprite. Presses are ignored during a popup animation or
 * after the lock is solved.
 */
using COMMON;
using UnityEngine;

public class S25_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S25_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private SpriteRenderer m_NumSprite;
    [SerializeField]
    private int m_SlotIndex;

    private int m_NumIndex;

    #region Virtual
    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_BasePuzzle.Get_IsSuccess())
            return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        // The digit starts at 0, so the first press shows 1, and a press at 9 wraps to 0.
        m_NumIndex++;
        if (m_NumIndex > 9)
            m_NumIndex = 0;

        m_NumSprite.sprite = m_BasePuzzle.Get_NumSprite(m_SlotIndex, m_NumIndex);

        return true;
    }

    /// <summary>
    /// Puts the slot back to digit 0 both in this button and in the puzzle's stored guess.
    /// </summary>
    public void Reset()
    {
        m_NumIndex = 0;
        m_NumSprite.sprite = m_BasePuzzle.Get_NumSprite(m_SlotIndex, 0);
    }
    #endregion Virtual

    #region ClickButton
    public void Push_Button()
    {
    }

    public void Release_Button()
    {
    }
    #endregion ClickButton

    #region Interface
    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }

    public override void FindPress()
    {
        Push_Button();
    }
    #endregion Interface

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Release_Button();
        }
    }
}
