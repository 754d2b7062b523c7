/*
 * Runs a three-reel slot machine. Play_Slot picks how many 0.8-unit steps each reel turns, stores
 * every symbol's start and end position, sets the shared popup flag and starts SlotLoop. SlotLoop
 * slides each reel one step at a time, advances that reel's symbol index modulo five, and snaps
 * stopped reels into their resting layout. When all step counts reach zero it clears the flag. All
 * ones reveals the item. All zeros hides symbol 3 of each reel, marks the puzzle solved and starts
 * the success animator half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S18_SlotPuzzle : MonoBehaviour {
    [SerializeField] private List<Transform> m_Slot_1 = new List<Transform>();
    [SerializeField] private List<Transform> m_Slot_2 = new List<Transform>();
    [SerializeField] private List<Transform> m_Slot_3 = new List<Transform>();

    /// <summary>
    /// Index of the symbol each reel rests on, 0 to 4. The reels start on 0, 1 and 2.
    /// </summary>
    private int m_Cur_Slot_1_Index;
    private int m_Cur_Slot_2_Index = 1;
    private int m_Cur_Slot_3_Index = 2;

    /// <summary>
    /// Play_Slot uses these first as a random offset and then as the number of steps each reel
    /// still has to turn. SlotLoop counts them down to exactly zero.
    /// </summary>
    private int m_Next_Slot_1_Index;
    private int m_Next_Slot_2_Index;
    private int m_Next_Slot_3_Index;

    [SerializeField] private GameObject m_Item;

    [SerializeField] private Animator m_SuccessAni;
    [SerializeField] private GameObject m_Door;
    [SerializeField] private Animator m_EffectAni;

    private bool m_isSuccees;

    /// <summary>
    /// Start and end positions for the step in progress, one entry per symbol.
    /// </summary>
    private List<Vector3> m_Slot_1_CurPos = new List<Vector3>();
    private List<Vector3> m_Slot_1_NextPos = new List<Vector3>();

    private List<Vector3> m_Slot_2_CurPos = new List<Vector3>();
    private List<Vector3> m_Slot_2_NextPos = new List<Vector3>();

    private List<Vector3> m_Slot_3_CurPos = new List<Vector3>();
    private List<Vector3> m_Slot_3_NextPos = new List<Vector3>();

    // Start is called before the first frame update
    private void Start() {
        // Fills placeholder entries only; Play_Slot overwrites every entry before SlotLoop reads
        // them. All six lists are sized from m_Slot_1.Count, so the other reels need at least that
        // many symbols.
        for (var i = 0; i < m_Slot_1.Count; i++) {
            m_Slot_1_CurPos.Add(Vector3.zero);
            m_Slot_2_CurPos.Add(Vector3.zero);
            m_Slot_3_CurPos.Add(Vector3.zero);

            m_Slot_1_NextPos.Add(Vector3.zero);
            m_Slot_2_NextPos.Add(Vector3.zero);
            m_Slot_3_NextPos.Add(Vector3.zero);
        }
    }


    public void Play_Slot() {
        // A solved machine no longer spins. During a spin, the lever's own check of the popup flag
        // blocks further pulls.
        if (m_isSuccees) return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

        Common.Shared.m_isPopupAni = true;

        m_EffectAni.SetTrigger("_Effect");


        // Random.Range(0, 3) yields 0, 1 or 2, so one spin in three takes this branch. Negating
        // the index and adding 10, 15 or 20 below makes each reel land on index 0. For example, a
        // reel on 3 gets -3 + 10 = 7 steps, and 3 + 7 = 10 wraps to 0. This branch therefore
        // always ends on the all-zero result.
        if (Random.Range(0, 3) == 0) {
            m_Next_Slot_1_Index = -m_Cur_Slot_1_Index;
            m_Next_Slot_2_Index = -m_Cur_Slot_2_Index;
            m_Next_Slot_3_Index = -m_Cur_Slot_3_Index;
        }
        else {
            // Otherwise each reel gets 0 to 4 extra steps (the upper bound is exclusive) and stops
            // on (current + extra) modulo 5. For example, reel 2 on 1 with extra 3 turns 18 steps
            // and lands on 4.
            m_Next_Slot_1_Index = Random.Range(0, 5);
            m_Next_Slot_2_Index = Random.Range(0, 5);
            m_Next_Slot_3_Index = Random.Range(0, 5);
        }


        for (var i = 0; i < m_Slot_1.Count; i++) {
            m_Slot_1_CurPos[i] = m_Slot_1[i].localPosition;
            m_Slot_2_CurPos[i] = m_Slot_2[i].localPosition;
            m_Slot_3_CurPos[i] = m_Slot_3[i].localPosition;
        }

        // Each step moves every symbol 0.8 down, which matches the gap between the resting heights
        // used in SlotLoop.
        for (var i = 0; i < m_Slot_1.Count; i++) {
            m_Slot_1_NextPos[i] = m_Slot_1_CurPos[i] + new Vector3(0, -0.8f, 0);
            m_Slot_2_NextPos[i] = m_Slot_2_CurPos[i] + new Vector3(0, -0.8f, 0);
            m_Slot_3_NextPos[i] = m_Slot_3_CurPos[i] + new Vector3(0, -0.8f, 0);
        }

        // The base offsets are multiples of five, so they leave the landing index unchanged. They
        // also give reel 1 fewer steps than reel 2, and reel 2 fewer than reel 3.
        m_Next_Slot_1_Index = 10 + m_Next_Slot_1_Index;
        m_Next_Slot_2_Index = 15 + m_Next_Slot_2_Index;
        m_Next_Slot_3_Index = 20 + m_Next_Slot_3_Index;

        // Stopping first means only one SlotLoop moves the reels at a time.
        StopAllCoroutines();
        StartCoroutine("SlotLoop");
    }

    /// <summary>
    /// Runs once per frame until every reel's step count is zero. The three per-reel blocks are
    /// identical except for the lists and counters they use.
    /// </summary>
    private IEnumerator SlotLoop() {
        float _time_1 = 0, _time_2 = 0, _time_3 = 0;

        while (true) {
            yield return null;

            if (m_Next_Slot_1_Index > 0) {
                var _isOut = false;
                for (int i = 0; i < m_Slot_1.Count; i++) {
                    // _time_1 is the fraction of the current step done, clamped at 1 so the lerp
                    // ends on the 0.8 drop.
                    _time_1 += 1 * Time.deltaTime;
                    if (_time_1 >= 1) _time_1 = 1;

                    m_Slot_1[i].localPosition = Vector3.Lerp(m_Slot_1_CurPos[i], m_Slot_1_NextPos[i], _time_1);
                }

                if (_time_1 >= 1) {
                    for (int i = 0; i < m_Slot_1.Count; i++) {
                        // A symbol pushed below -2 (from -1.714 down to -2.514) wraps to the top
                        // height 1.486. This keeps the five symbols on a loop spaced 0.8 apart.
                        if (m_Slot_1[i].localPosition.y < -2) m_Slot_1[i].localPosition = new Vector3(m_Slot_1[i].localPosition.x, 1.486f, 0);
                        m_Slot_1_CurPos[i] = m_Slot_1[i].localPosition;
                        m_Slot_1_NextPos[i] = m_Slot_1_CurPos[i] + new Vector3(0, -0.8f, 0);
                        _isOut = true;
                    }
                }

                // A finished step moves the resting index forward, wrapping 4 to 0, and uses up
                // one step. The sound marks the reel's last step.
                if (_isOut) {
                    m_Cur_Slot_1_Index++;
                    if (m_Cur_Slot_1_Index > 4) m_Cur_Slot_1_Index = 0;

                    m_Next_Slot_1_Index--;
                    _time_1 = 0;
                    if (m_Next_Slot_1_Index == 0) SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
            }

            // A stopped reel is re-snapped every frame. The current symbol goes to -0.114, and the
            // next indices (wrapping 4 to 0) go to 0.686, 1.486, -1.714 and -0.914. This puts the
            // reel on exact heights no matter where the lerp left it.
            if (m_Next_Slot_1_Index <= 0) {
                m_Slot_1[m_Cur_Slot_1_Index].localPosition = new Vector3(m_Slot_1[m_Cur_Slot_1_Index].localPosition.x, -0.114f, 0);
                var symbol = m_Cur_Slot_1_Index + 1;
                if (symbol > 4) symbol = 0;
                m_Slot_1[symbol].localPosition = new Vector3(m_Slot_1[symbol].localPosition.x, 0.686f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_1[symbol].localPosition = new Vector3(m_Slot_1[symbol].localPosition.x, 1.4860001f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_1[symbol].localPosition = new Vector3(m_Slot_1[symbol].localPosition.x, -1.714f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_1[symbol].localPosition = new Vector3(m_Slot_1[symbol].localPosition.x, -0.914f, 0);
            }

            if (m_Next_Slot_2_Index > 0) {
                var _isOut = false;
                for (int i = 0; i < m_Slot_2.Count; i++) {
                    _time_2 += 1 * Time.deltaTime;
                    if (_time_2 >= 1) _time_2 = 1;

                    m_Slot_2[i].localPosition = Vector3.Lerp(m_Slot_2_CurPos[i], m_Slot_2_NextPos[i], _time_2);
                }

                if (_time_2 >= 1) {
                    for (int i = 0; i < m_Slot_2.Count; i++) {
                        if (m_Slot_2[i].localPosition.y < -2) m_Slot_2[i].localPosition = new Vector3(m_Slot_2[i].localPosition.x, 1.486f, 0);
                        m_Slot_2_CurPos[i] = m_Slot_2[i].localPosition;
                        m_Slot_2_NextPos[i] = m_Slot_2_CurPos[i] + new Vector3(0, -0.8f, 0);
                        _isOut = true;
                    }
                }

                if (_isOut) {
                    m_Cur_Slot_2_Index++;
                    if (m_Cur_Slot_2_Index > 4) m_Cur_Slot_2_Index = 0;

                    m_Next_Slot_2_Index--;
                    _time_2 = 0;
                    if (m_Next_Slot_2_Index == 0) SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
            }

            if (m_Next_Slot_2_Index <= 0) {
                m_Slot_2[m_Cur_Slot_2_Index].localPosition = new Vector3(m_Slot_2[m_Cur_Slot_2_Index].localPosition.x, -0.114f, 0);
                var symbol = m_Cur_Slot_2_Index + 1;
                if (symbol > 4) symbol = 0;
                m_Slot_2[symbol].localPosition = new Vector3(m_Slot_2[symbol].localPosition.x, 0.686f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_2[symbol].localPosition = new Vector3(m_Slot_2[symbol].localPosition.x, 1.4860001f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_2[symbol].localPosition = new Vector3(m_Slot_2[symbol].localPosition.x, -1.714f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_2[symbol].localPosition = new Vector3(m_Slot_2[symbol].localPosition.x, -0.914f, 0);
            }

            if (m_Next_Slot_3_Index > 0) {
                var _isOut = false;
                for (int i = 0; i < m_Slot_3.Count; i++) {
                    _time_3 += 1 * Time.deltaTime;
                    if (_time_3 >= 1) _time_3 = 1;

                    m_Slot_3[i].localPosition = Vector3.Lerp(m_Slot_3_CurPos[i], m_Slot_3_NextPos[i], _time_3);
                }

                if (_time_3 >= 1) {
                    for (int i = 0; i < m_Slot_3.Count; i++) {
                        if (m_Slot_3[i].localPosition.y < -2) m_Slot_3[i].localPosition = new Vector3(m_Slot_3[i].localPosition.x, 1.486f, 0);
                        m_Slot_3_CurPos[i] = m_Slot_3[i].localPosition;
                        m_Slot_3_NextPos[i] = m_Slot_3_CurPos[i] + new Vector3(0, -0.8f, 0);
                        _isOut = true;
                    }
                }

                if (_isOut) {
                    m_Cur_Slot_3_Index++;
                    if (m_Cur_Slot_3_Index > 4) m_Cur_Slot_3_Index = 0;

                    m_Next_Slot_3_Index--;
                    _time_3 = 0;
                    if (m_Next_Slot_3_Index == 0) SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
                }
            }

            if (m_Next_Slot_3_Index <= 0) {
                m_Slot_3[m_Cur_Slot_3_Index].localPosition = new Vector3(m_Slot_3[m_Cur_Slot_3_Index].localPosition.x, -0.114f, 0);
                var symbol = m_Cur_Slot_3_Index + 1;
                if (symbol > 4) symbol = 0;
                m_Slot_3[symbol].localPosition = new Vector3(m_Slot_3[symbol].localPosition.x, 0.686f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_3[symbol].localPosition = new Vector3(m_Slot_3[symbol].localPosition.x, 1.4860001f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_3[symbol].localPosition = new Vector3(m_Slot_3[symbol].localPosition.x, -1.714f, 0);

                symbol++;
                if (symbol > 4) symbol = 0;
                m_Slot_3[symbol].localPosition = new Vector3(m_Slot_3[symbol].localPosition.x, -0.914f, 0);
            }

            // Counts start positive and drop by one, so all three reach zero exactly. The loop
            // ends only after the last reel stops.
            if (m_Next_Slot_1_Index == 0 && m_Next_Slot_2_Index == 0 && m_Next_Slot_3_Index == 0) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

                break;
            }
        }

        // The flag is released before the outcome check; the all-zero branch sets it again until
        // SuccessAni_End.
        Common.Shared.m_isPopupAni = false;

        // All reels on index 1 reveals the item without marking the puzzle solved, so the lever
        // still works afterwards.
        if (m_Cur_Slot_1_Index == 1 && m_Cur_Slot_2_Index == 1 && m_Cur_Slot_3_Index == 1) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_Item.SetActive(true);
        }
        else if (m_Cur_Slot_1_Index == 0 && m_Cur_Slot_2_Index == 0 && m_Cur_Slot_3_Index == 0) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
            // On the all-zero result, symbol 3 of each reel is hidden before ClearOpen enables the
            // success animator half a second later.
            m_Slot_1[3].gameObject.SetActive(false);
            m_Slot_2[3].gameObject.SetActive(false);
            m_Slot_3[3].gameObject.SetActive(false);

            Common.Shared.m_isPopupAni = true;
            m_isSuccees = true;
            Invoke("ClearOpen", 0.5f);
        }
    }

    private void ClearOpen() {
        m_SuccessAni.enabled = true;
    }

    /// <summary>
    /// Clears the flag set on the all-zero result and shows the door.
    /// </summary>
    public void SuccessAni_End() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        Common.Shared.m_isPopupAni = false;

        m_Door.SetActive(true);
    }
}
