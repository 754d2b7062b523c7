/*
 * Makes a scene object act as one toggle of the base puzzle. Each accepted find flips its
 * m_ButtonOn indicator and reports the new state for slot m_Index to m_BasePuzzle.
 */
using UnityEngine;
using COMMON;

public class S28_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S28_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private int m_Index;

    [SerializeField]
    private GameObject m_ButtonOn;
    private Animator m_Ani;

    void Start()
    {
        m_Ani = GetComponent<Animator>();
    }

    /// <summary>
    /// The indicator's new active state is the value sent to the puzzle, so the two stay in step.
    /// Returns false without toggling while the shared lock is held or the puzzle is solved.
    /// </summary>
    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni || m_BasePuzzle.Get_IsSuccess() == true)
            return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        m_ButtonOn.SetActive(!m_ButtonOn.activeSelf);
        m_BasePuzzle.Set_Button(m_Index, m_ButtonOn.activeSelf);

        return true;
    }

    public void Push_Button()
    {

    }

    public void Release_Button()
    {

    }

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

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Release_Button();
        }
    }
}
