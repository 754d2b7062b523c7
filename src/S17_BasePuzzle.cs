/*
 * Opens a door once button 2 is pressed nineteen times in a row. Each Set_Button_N call raises its
 * own counter and zeroes the other three, so pressing any other button restarts the count.
 * Reaching the count runs SolutionCheck, which swaps the closed art for the open art, sets the
 * shared popup flag and starts the success animator. SuccessAni_End later clears the flag and
 * shows the door.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S17_BasePuzzle : MonoBehaviour {
    [SerializeField] private Animator m_SuccessAni;
    [SerializeField] private GameObject m_Door;
    [SerializeField] private GameObject m_Close;
    [SerializeField] private GameObject m_Open;
    private List<int> m_ButtonCountList = new List<int>();

    private int m_curIndex;
    private bool m_isSuccess;

    // Start is called before the first frame update
    private void Start() {
        // Adds one counter per button. The Set_Button methods index slots 0 to 3, so these four
        // entries must exist before any press.
        m_ButtonCountList.Add(0);
        m_ButtonCountList.Add(0);
        m_ButtonCountList.Add(0);
        m_ButtonCountList.Add(0);
    }

    public void Set_Button_1() {
        // Presses are dropped once the puzzle is solved or while the shared popup flag is set, and
        // the counters stay as they were.
        if (m_isSuccess || Common.Shared.m_isPopupAni) return;
        m_ButtonCountList[0]++;
        m_ButtonCountList[1] = 0;
        m_ButtonCountList[2] = 0;
        m_ButtonCountList[3] = 0;
    }

    public void Set_Button_2() {
        if (m_isSuccess || Common.Shared.m_isPopupAni) return;
        m_ButtonCountList[0] = 0;
        m_ButtonCountList[1]++;
        m_ButtonCountList[2] = 0;
        m_ButtonCountList[3] = 0;

        // Only the nineteenth consecutive press of button 2 solves it; presses after that are
        // ignored.
        if (m_ButtonCountList[1] == 19) {
            SolutionCheck();
        }
    }

    public void Set_Button_3() {
        if (m_isSuccess || Common.Shared.m_isPopupAni) return;
        m_ButtonCountList[0] = 0;
        m_ButtonCountList[1] = 0;
        m_ButtonCountList[2]++;
        m_ButtonCountList[3] = 0;
    }

    public void Set_Button_4() {
        if (m_isSuccess || Common.Shared.m_isPopupAni) return;
        m_ButtonCountList[0] = 0;
        m_ButtonCountList[1] = 0;
        m_ButtonCountList[2] = 0;
        m_ButtonCountList[3]++;
    }

    public void SolutionCheck() {
        var _isSuccess = true;

        if (_isSuccess) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

            m_Close.SetActive(false);
            m_Open.SetActive(true);

            m_isSuccess = true;
            Common.Shared.m_isPopupAni = true;
            m_SuccessAni.enabled = true;
        }
    }

    public void SuccessAni_End() {
        Common.Shared.m_isPopupAni = false;

        m_Door.SetActive(true);
    }
}
