/*
 * Forwards a found button to its puzzle and drives the pressed art. IsCanFind ignores finds while
 * the shared popup flag is set. Otherwise it calls the Set_Button method that matches m_Index (1
 * to 4), and any other index only plays the sound. FindPress shows the pressed art, and Update
 * hides it on any left-button release.
 */
using COMMON;
using UnityEngine;

public class S17_BasePuzzleButton : Obj_ExistHidedItem {
    [SerializeField] private S17_BasePuzzle m_BasePuzzle;
    [SerializeField] private GameObject m_ButtonOn;
    [SerializeField] private int m_Index;

    public void Set_Index(int _index) {
        m_Index = _index;
    }

    protected override bool IsCanFind() {
        if (Common.Shared.m_isPopupAni) return false;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

        if (m_Index == 1)
            m_BasePuzzle.Set_Button_1();
        else if (m_Index == 2)
            m_BasePuzzle.Set_Button_2();
        else if (m_Index == 3)
            m_BasePuzzle.Set_Button_3();
        else if (m_Index == 4) m_BasePuzzle.Set_Button_4();

        return true;
    }

    public void Push_Button() {
        m_ButtonOn.SetActive(true);
    }

    public void Release_Button() {
        m_ButtonOn.SetActive(false);
    }

    public override void Find() {
        if (IsCanFind()) ;
    }

    public override void FindPress() {
        Push_Button();
    }


    private void Update() {
        if (Input.GetMouseButtonUp(0)) Release_Button();
    }
}
