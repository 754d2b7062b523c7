/*
 * Lets one slot of the order puzzle be pressed once per round. The first accepted press shows
 * m_ButtonOn, plays a sound and takes the press-order sprite from the puzzle. Later presses return
 * true with no effect until Reset, called after a failed round, hides m_ButtonOn and restores the
 * empty sprite.
 */
using COMMON;
using UnityEngine;

public class S24_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S24_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private SpriteRenderer m_NumSprite;
    [SerializeField]
    private GameObject m_ButtonOn;
    [SerializeField]
    private int m_SlotIndex;

    #region Virtual
    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_BasePuzzle.Get_IsSuccess())
            return false;

        // m_ButtonOn doubles as the pressed-this-round flag, so a slot can never record two press
        // numbers in one round.
        if (!m_ButtonOn.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
            m_ButtonOn.SetActive(true);
            m_NumSprite.sprite = m_BasePuzzle.Get_NumSprite(m_SlotIndex);
        }
        return true;
    }

    public void Reset(Sprite _EmptySprite)
    {
        m_ButtonOn.SetActive(false);
        m_NumSprite.sprite = _EmptySprite;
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
