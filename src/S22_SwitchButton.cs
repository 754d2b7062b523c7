/*
 * Toggles the m_On object on each accepted press and plays a sound, as long as the linked lock is
 * unsolved and no popup animation is running. It reports nothing to the puzzle, so the toggle
 * never affects the lock's answer check. Its push and release handlers do nothing.
 */
using COMMON;
using UnityEngine;

public class S22_SwitchButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S22_BasePuzzle m_S22_BasePuzzle;
    [SerializeField]
    private GameObject m_On;

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_S22_BasePuzzle.Get_IsSuccess())
            return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        m_On.SetActive(!m_On.activeSelf);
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
