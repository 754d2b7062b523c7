/*
 * A press button for S9_BasePuzzle that lights itself on a find and reports its shuffled index. A
 * lit button ignores further finds.
 */
using UnityEngine;
using COMMON;

public class S9_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S9_BasePuzzle m_BasePuzzle = null;
    [SerializeField]
    private GameObject m_ButtonOn = null;
    private int m_Index = 0;

    public void Set_Index(int _index)
    {
        m_Index = _index;
    }

    protected override bool IsCanFind()
    {
        if(m_ButtonOn.activeSelf)
        {
            return false;
        }
        // The button is lit before the check so the puzzle counts it as on. The click plays only
        // if the check did not switch every button off again.
        m_ButtonOn.SetActive(!m_ButtonOn.activeSelf);
        m_BasePuzzle.Check_Solution(m_Index);

        if(m_ButtonOn.activeSelf)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        return true;
    }

    public bool Get_IsButtonOn()
    {
        return m_ButtonOn.activeSelf;
    }

    public void Set_ButtonOff()
    {
        m_ButtonOn.SetActive(false);
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
