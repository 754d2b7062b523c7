/*
 * Runs a stop-the-timer puzzle shown as two digits: whole seconds and tenths. Set_Start restarts
 * Loop, which updates m_curTime every 0.1 s of real time and resets everything once it passes 10.
 * SolutionCheck stops the timer and succeeds only when m_curTime is in [3, 3.1). In both cases it
 * sets the shared popup flag and calls Success or Fail half a second later. Fail zeroes the timer
 * and restores the start button, while SuccessAni_End releases the flag and shows the door.
 */
using System.Collections;
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S20_BasePuzzle : MonoBehaviour {
    [SerializeField] private S20_BasePuzzleButton m_S20_BasePuzzleButton;
    private float m_curTime;
    [SerializeField] private Animator m_SuccessAni;
    [SerializeField] private GameObject m_Door;
    [SerializeField] private List<Sprite> m_NumSpriteList = new List<Sprite>();
    [SerializeField] private List<SpriteRenderer> m_NumList = new List<SpriteRenderer>();
    private bool m_isSuccess;
    private float m_Time = 3;

    // Start is called before the first frame update
    private void Start() {
        // The display starts at 3.0 even though m_curTime starts at 0.
        m_NumList[0].sprite = m_NumSpriteList[3];
        m_NumList[1].sprite = m_NumSpriteList[0];
    }

    public void Set_Start() {
        if (m_isSuccess || Common.Shared.m_isPopupAni) return;

        StopAllCoroutines();
        StartCoroutine("Loop");
    }

    private IEnumerator Loop() {
        var _WaitForSecondsRealtime = new WaitForSecondsRealtime(0.1f);

        while (m_curTime <= 10) {
            yield return _WaitForSecondsRealtime;

            m_curTime += 1 * Time.deltaTime;

            // The first digit is whole seconds modulo 10 and the second is tenths. At 3.07,
            // (int)3.07 % 10 = 3 and (int)30.7 % 10 = 0.
            m_NumList[0].sprite = m_NumSpriteList[(int)m_curTime % 10];
            m_NumList[1].sprite = m_NumSpriteList[(int)(m_curTime * 10) % 10];
        }

        if (m_curTime >= 10) {
            m_curTime = 0;
            m_NumList[0].sprite = m_NumSpriteList[0];
            m_NumList[1].sprite = m_NumSpriteList[0];
            m_S20_BasePuzzleButton.Reset();
        }
    }

    public void SolutionCheck() {
        StopAllCoroutines();

        var _isSuccess = false;
        // For example, 3.05 passes and snaps the display to 3.0, while 3.12 or 2.99 fails.
        if (m_curTime >= 3 && m_curTime < 3.1f) {
            m_curTime = 3;
            m_NumList[0].sprite = m_NumSpriteList[3];
            m_NumList[1].sprite = m_NumSpriteList[0];
            _isSuccess = true;
        }

        if (_isSuccess) {
            Common.Shared.m_isPopupAni = true;
            Invoke("Success", 0.5f);
        }
        else {
            Common.Shared.m_isPopupAni = true;
            Invoke("Fail", 0.5f);
        }
    }

    private void Success() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

        m_isSuccess = true;
        m_SuccessAni.enabled = true;
    }

    private void Fail() {
        m_curTime = 0;
        m_NumList[0].sprite = m_NumSpriteList[0];
        m_NumList[1].sprite = m_NumSpriteList[0];
        m_S20_BasePuzzleButton.Reset();

        Common.Shared.m_isPopupAni = false;
    }

    public void SuccessAni_End() {
        Common.Shared.m_isPopupAni = false;

        m_Door.SetActive(true);
    }
}
