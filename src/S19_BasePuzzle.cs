/*
 * Checks a four-digit combination, 1 9 5 3, entered through four number buttons. Each press goes
 * through Get_NumSprite, which stores the digit for that slot, runs SolutionCheck again and
 * returns the digit's sprite for the button to show. A match sets the shared popup flag and starts
 * the success animator, and SuccessAni_End clears the flag and shows the door.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S19_BasePuzzle : MonoBehaviour {
    [SerializeField] private Animator m_SuccessAni;
    [SerializeField] private GameObject m_Door;
    [SerializeField] private List<Sprite> m_NumSpriteList = new List<Sprite>();
    private List<int> m_SuccessList = new List<int>();
    private List<int> m_curSuccessList = new List<int>();
    private int m_curIndex;
    private bool m_isSuccess;

    // Start is called before the first frame update
    private void Start() {
        m_SuccessList.Add(1);
        m_SuccessList.Add(9);
        m_SuccessList.Add(5);
        m_SuccessList.Add(3);

        // Every slot starts at -1, which matches no digit, so all four buttons must be pressed at
        // least once before the check can pass.
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
    }

    public Sprite Get_NumSprite(int _slotIndex, int _numIndex) {
        m_curSuccessList[_slotIndex] = _numIndex;

        SolutionCheck();
        return m_NumSpriteList[_numIndex];
    }

    public void SolutionCheck() {
        var _isSuccess = true;
        for (var i = 0; i < m_SuccessList.Count; i++) {
            if (m_SuccessList[i] != m_curSuccessList[i]) {
                _isSuccess = false;
                break;
            }
        }

        if (_isSuccess) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
            Common.Shared.m_isPopupAni = true;
            m_SuccessAni.enabled = true;
        }
        else {
            Common.Shared.m_isPopupAni = false;
        }
    }

    public void SuccessAni_End() {
        Common.Shared.m_isPopupAni = false;

        m_Door.SetActive(true);
    }
}
