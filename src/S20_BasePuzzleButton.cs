/*
 * Switches between starting and stopping the timer puzzle. While the start art is active, a find
 * swaps to the stop art and starts the timer; otherwise it asks the puzzle to check the stopped
 * time. Finds are ignored while the shared popup flag is set. The puzzle calls Reset on failure or
 * timeout to show the start art again.
 */
using COMMON;
using UnityEngine;

public class S20_BasePuzzleButton : Obj_ExistHidedItem {
    [SerializeField] private S20_BasePuzzle m_BasePuzzle;
    [SerializeField] private GameObject m_Start;
    [SerializeField] private GameObject m_Stop;

    protected override bool IsCanFind() {
        if (Common.Shared.m_isPopupAni) return false;

        if (m_Start.activeSelf) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

            m_Start.SetActive(false);
            m_Stop.SetActive(true);

            m_BasePuzzle.Set_Start();
        }
        else {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

            m_BasePuzzle.SolutionCheck();
        }

        return true;
    }

    public void Reset() {
        m_Start.SetActive(true);
        m_Stop.SetActive(false);
    }

    public void Push_Button() {
    }

    public void Release_Button() {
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
