/*
 * Sends m_Index to the door-toggle puzzle on every accepted press and plays two sounds. There is
 * no limit on repeats and no check for success. m_ButtonOn is hidden while the button is pressed,
 * starting in FindPress, and shown again at any left mouse release seen in Update.
 */
using COMMON;
using UnityEngine;

public class S27_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S27_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private int m_Index;
    [SerializeField]
    private GameObject m_ButtonOn;

    private Animator m_Ani;

    private void Start()
    {
        m_Ani = GetComponent<Animator>();
    }
    #region Virtual
    protected override bool IsCanFind()
    {
        // Only the shared popup flag blocks presses, so input stops during the half-second before
        // SuccessEnd runs.
        if (Common.Shared.m_isPopupAni)
            return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

        m_BasePuzzle.Set_Open(m_Index);
        return true;
    }
    #endregion Virtual

    #region ClickButton
    public void Push_Button()
    {
        m_ButtonOn.SetActive(false);
    }

    public void Release_Button()
    {
        m_ButtonOn.SetActive(true);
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
