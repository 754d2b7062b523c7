/*
 * Runs an order puzzle over five slots. Each slot's button may be pressed once, and the puzzle
 * stores the press number, 1 to 5, in that slot. Half a second after the fifth press, Invoke runs
 * the check. A match latches success, disables m_Collider, raises the popup flag and enables the
 * success animator. A mismatch resets every button to sprite 0, clears all slots to -1 and
 * restarts the count.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S24_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private Animator m_SuccessAni;
    [SerializeField]
    private GameObject m_Door;
    [SerializeField]
    private Collider2D m_Collider;

    private int m_curIndex;
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    private List<int> m_SuccessList = new List<int>();
    private List<int> m_curSuccessList = new List<int>();

    private bool m_isSuccess;

    [SerializeField]
    private List<S24_BasePuzzleButton> m_S24_BasePuzzleButtonList = new List<S24_BasePuzzleButton>();

    private void Start()
    {
        // Example: pressing slots 2, 3, 0, 4, 1 in that order stores 3,5,1,2,4, which matches.
        m_SuccessList.Add(3);
        m_SuccessList.Add(5);
        m_SuccessList.Add(1);
        m_SuccessList.Add(2);
        m_SuccessList.Add(4);

        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
    }

    public Sprite Get_NumSprite(int _slotIndex)
    {
        // The count rises before it is stored, so the first press records 1 and uses sprite 1.
        // m_NumSpriteList needs entries 0 to 5, and the reset uses entry 0 as the empty sprite.
        m_curIndex++;
        m_curSuccessList[_slotIndex] = m_curIndex;

        if (m_curIndex >= 5)
        {
            // The check is delayed half a second rather than run at once.
            Invoke("SolutionCheck", 0.5f);
        }

        return m_NumSpriteList[m_curIndex];
    }

    public void SolutionCheck()
    {
        bool is_success = true;
        for (int i = 0; i < m_SuccessList.Count; i++)
        {
            if (m_SuccessList[i] != m_curSuccessList[i])
            {
                is_success = false;
                break;
            }
        }

        if (is_success)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

            m_isSuccess = true;

            m_Collider.enabled = false;

            Common.Shared.m_isPopupAni = true;
            m_SuccessAni.enabled = true;
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

            for (int i = 0; i < m_S24_BasePuzzleButtonList.Count; i++)
            {
                m_S24_BasePuzzleButtonList[i].Reset(m_NumSpriteList[0]);
            }

            for (int i = 0; i < m_curSuccessList.Count; i++)
            {
                m_curSuccessList[i] = -1;
            }

            m_curIndex = 0;

            Common.Shared.m_isPopupAni = false;
        }
    }

    public void SuccessAni_End()
    {
        Common.Shared.m_isPopupAni = false;
        m_Door.SetActive(true);
    }

    public bool Get_IsSuccess()
    {
        return m_isSuccess;
    }
}
