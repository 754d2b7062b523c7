/*
 * Holds a four-slot code lock. Each button report rewrites one slot and rechecks the whole entry
 * against a fixed answer. A full match plays a sound, latches success, raises the shared popup
 * flag and enables the success animator. SuccessAni_End lowers the flag and shows the door.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S22_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private Animator m_SuccessAni;
    [SerializeField]
    private GameObject m_Door;

    private int m_curIndex;
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    private List<int> m_SuccessList = new List<int>();
    private List<int> m_curSuccessList = new List<int>();

    private bool m_isSuccess;

    private void Start()
    {
        m_SuccessList.Add(2);
        m_SuccessList.Add(7);
        m_SuccessList.Add(3);
        m_SuccessList.Add(5);

        // Slots start at -1, which equals no answer digit, so success needs every slot to have
        // been set.
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
        m_curSuccessList.Add(-1);
    }

    public Sprite Get_NumSprite(int _slotIndex, int _numIndex)
    {
        // The slot index must be 0 to 3, and _numIndex also indexes m_NumSpriteList, so that list
        // needs a sprite for every digit sent.
        m_curSuccessList[_slotIndex] = _numIndex;

        SolutionCheck();
        return m_NumSpriteList[_numIndex];
    }

    public void SolutionCheck()
    {
        bool is_success = true;
        // Example: the entry 2,7,3,-1 fails at i = 3 and the loop stops there; 2,7,3,5 passes all
        // four slots.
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
