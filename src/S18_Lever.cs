/*
 * Pulls the slot machine. A find is ignored while the shared popup flag is set; otherwise it plays
 * a sound and asks the slot puzzle to spin. Play_Slot then sets that flag for the whole spin, so
 * further pulls are dropped until the reels stop. The lever art switches on press and back on any
 * left-button release.
 */
using COMMON;
using UnityEngine;

public class S18_Lever : Obj_ExistHidedItem {
    [SerializeField] private S18_SlotPuzzle m_BasePuzzle;
    [SerializeField] private GameObject m_ButtonOff;
    [SerializeField] private GameObject m_ButtonOn;

    protected override bool IsCanFind() {
        if (Common.Shared.m_isPopupAni) return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        m_BasePuzzle.Play_Slot();
        return true;
    }

    public void Push_Button() {
        if (Common.Shared.m_isPopupAni) {
            return;
        }

        m_ButtonOff.SetActive(false);
        m_ButtonOn.SetActive(true);
    }

    public void Release_Button() {
        m_ButtonOff.SetActive(true);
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
