/*
 * Submits the current guess: an accepted press plays two sounds and runs the puzzle's
 * SolutionCheck, which either solves the lock or updates the strike and ball hints. m_ButtonOff
 * and m_ButtonOn swap to show the pressed look. The swap starts in FindPress and is undone by any
 * left mouse release seen in Update.
 */
using COMMON;
using UnityEngine;

public class S25_SuccessButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S25_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private GameObject m_ButtonOff;
    [SerializeField]
    private GameObject m_ButtonOn;

    #region Virtual
    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        // Once the lock is solved, further submits are refused, so the success path cannot run
        // twice.
        if (m_BasePuzzle.Get_IsSuccess())
            return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

        m_BasePuzzle.SolutionCheck();
        return true;
    }
    #endregion Virtual

    #region ClickButton
    public void Push_Button()
    {
        m_ButtonOff.SetActive(false);
        m_ButtonOn.SetActive(true);
    }

    public void Release_Button()
    {
        m_ButtonOff.SetActive(true);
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
