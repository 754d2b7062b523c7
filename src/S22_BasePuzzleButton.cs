/*
 * Cycles one slot of the four-slot lock through digits 0 to 9 on each accepted press and shows the
 * sprite the puzzle returns for the new digit. Presses are ignored while a popup animation runs or
 * once the puzzle is solved.
 */
using COMMON;
using UnityEngine;

public class S22_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S22_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private SpriteRenderer m_NumSprite;
    [SerializeField]
    private int m_SlotIndex;

    private int m_NumIndex;

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_BasePuzzle.Get_IsSuccess())
            return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

        // m_NumIndex starts at 0, so the first press shows 1, and a press at 9 wraps back to 0.
        m_NumIndex++;
        if (m_NumIndex > 9)
            m_NumIndex = 0;

        m_NumSprite.sprite = m_BasePuzzle.Get_NumSprite(m_SlotIndex, m_NumIndex);

        return true;
    }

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
