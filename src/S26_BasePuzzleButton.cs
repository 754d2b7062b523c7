/*
 * Lets one of the sequence buttons be pressed once per round. The first accepted press lights
 * m_ButtonOn, plays a sound and reports m_Index to the puzzle. The button stays lit and ignores
 * further presses until the puzzle's fail handling calls Reset. Input is refused during a popup
 * animation or after success.
 */
using COMMON;
using UnityEngine;

public class S26_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S26_BasePuzzle m_BasePuzzle;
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
        if (Common.Shared.m_isPopupAni || m_BasePuzzle.Get_IsSuccess())
            return false;

        // m_ButtonOn serves as the pressed-this-round flag, so each index enters the sequence at
        // most once per round.
        if (!m_ButtonOn.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
            m_ButtonOn.SetActive(true);
            m_BasePuzzle.Set_Button(m_Index);
        }
        return true;
    }

    public void Reset()
    {
        m_ButtonOn.SetActive(false);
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
