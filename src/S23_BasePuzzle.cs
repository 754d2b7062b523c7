/*
 * Runs a four-slot code check with its own fixed answer and also disables m_Collider on success.
 * Each Get_NumSprite call stores the slot's digit, rechecks all slots and returns the digit's
 * sprite. A full match latches success, raises the popup flag and enables the success animator;
 * SuccessAni_End lowers the flag and shows the door.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S23_BasePuzzle : MonoBehaviour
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

    private void Start()
    {
        m_SuccessList.Add(5);
        m_SuccessList.Add(2);
        m_SuccessList.Add(9);
        m_SuccessList.Add(3);

        // -1 never equals an answer digit, so a slot no button has touched always fails the check.
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
    }

    public Sprite Get_NumSprite(int _slotIndex, int _numIndex)
    {
        m_curSuccessList[_slotIndex] = _numIndex;

        SolutionCheck();
        return m_NumSpriteList[_numIndex];
    }

    public void SolutionCheck()
    {
        bool is_success = true;
        // Example: the entry 5,2,9,3 matches; 5,2,9,-1 fails at the last slot and stops the loop.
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

            // The collider is switched off before the success animation starts.
            m_Collider.enabled = false;

            Common.Shared.m_isPopupAni = true;
            m_SuccessAni.enabled = true;
        }
        else
        {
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
