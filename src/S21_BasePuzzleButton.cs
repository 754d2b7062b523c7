/*
 * Handles a press on one numbered button. When no popup animation is running, it plays a sound
 * chosen by its index, fires the button animator's _Play trigger, and reports the index to the
 * linked puzzle through Set_Play_Bell. The animator is fetched in Start, so IsCanFind needs Start
 * to have run first. Update calls the empty Release_Button on every left mouse release.
 */
using COMMON;
using UnityEngine;

public class S21_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S21_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private int m_Index;

    private Animator m_Ani;

    private void Start()
    {
        m_Ani = GetComponent<Animator>();
    }
    #region Virtual
    /// <summary>
    /// Returns false with no effect while the shared popup flag is set. Indexes 0 to 6 each pick
    /// one sound; any other index plays no sound but still triggers the animation and reports.
    /// </summary>
    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_Index == 0)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
        else if (m_Index == 1)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
        else if (m_Index == 2)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        else if (m_Index == 3)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
        else if (m_Index == 4)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
        else if (m_Index == 5)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
        else if (m_Index == 6)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        m_Ani.SetTrigger("_Play");

        m_BasePuzzle.Set_Play_Bell(m_Index);
        return true;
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
