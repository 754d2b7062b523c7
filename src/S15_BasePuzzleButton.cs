/*
 * A touchable puzzle button that forwards a find to S15_BasePuzzle by its serialized m_Index (1 to
 * 4). It shows a pressed sprite while held: FindPress lights the sprite, and any release of the
 * left mouse button clears it.
 */
using UnityEngine;
using COMMON;

public class S15_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S15_BasePuzzle m_BasePuzzle = null;
    [SerializeField]
    private GameObject m_ButtonOn = null;
    [SerializeField]
    private int m_Index = 0;

    public void Set_Index(int _index)
    {
        m_Index = _index;
    }

    /// <summary>
    /// Refuses while the shared lock is set. Otherwise it plays the click and calls the matching
    /// Set_Button method. Any other index only plays the sound, and the method returns true either
    /// way.
    /// </summary>
    protected override bool IsCanFind()
    {
        if(Common.Shared.m_isPopupAni)
        {
            return false;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        if (m_Index == 1)
        {
            m_BasePuzzle.Set_Button_1();
        }
        else if(m_Index == 2)
        {
            m_BasePuzzle.Set_Button_2();
        }
        else if(m_Index == 3)
        {
            m_BasePuzzle.Set_Button_3();
        }
        else if(m_Index == 4)
        {
            m_BasePuzzle.Set_Button_4();
        }

        return true;
    }

    public void Push_Button()
    {
        m_ButtonOn.SetActive(true);
    }

    public void Release_Button()
    {
        m_ButtonOn.SetActive(false);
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

    private void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            Release_Button();
        }
    }
}
