/*
 * Advances one slot's digit through 0 to 9 on each accepted press and shows the sprite the puzzle
 * returns. While the button is held, m_ButtonOn is shown. FindPress turns the pressed visual on,
 * and Update turns it off at any left mouse release.
 */
using COMMON;
using UnityEngine;

public class S23_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S23_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private SpriteRenderer m_NumSprite;
    [SerializeField]
    private GameObject m_ButtonOn;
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

        // The first press moves 0 to 1, and a press at 9 wraps to 0.
        m_NumIndex++;
        if (m_NumIndex > 9)
            m_NumIndex = 0;

        m_NumSprite.sprite = m_BasePuzzle.Get_NumSprite(m_SlotIndex, m_NumIndex);
        return true;
    }
    #endregion Virtual

    #region ClickButton
    public void Push_Button()
    {
        m_ButtonOn.SetActive(true);
    }

    public void Release_Button()
    {
        m_ButtonOn.SetActive(false);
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
