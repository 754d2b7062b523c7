/*
 * Runs a toggle puzzle over five doors. Each button index flips a fixed subset of doors, firing
 * _Open or _Close on that door's animator and updating its stored state. After every press,
 * SolutionCheck tests whether all five doors are open. If they are, it raises the popup flag, and
 * half a second later SuccessEnd shows m_Door and clears the flag; otherwise m_Door is hidden. No
 * success is latched, so later presses can close doors and hide m_Door again.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S27_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Door;
    [SerializeField]
    private List<Animator> m_SuccessAni = new List<Animator>();

    private List<bool> m_IsDoorOpenList = new List<bool>();

    private void Start()
    {
        m_IsDoorOpenList.Add(false);
        m_IsDoorOpenList.Add(false);
        m_IsDoorOpenList.Add(false);
        m_IsDoorOpenList.Add(false);
        m_IsDoorOpenList.Add(false);
    }

    public void Set_Open(int _index)
    {
        if (Common.Shared.m_isPopupAni)
            return;

        // Doors flipped per index: 0 flips 0,1,2,3; 1 flips 0,2,4; 2 flips 1,3,4; 3 flips 0,1,2; 4
        // flips 0,1,4; 5 flips 0,2,3. Any other index flips nothing but still runs the check.
        if (_index == 0 || _index == 1 || _index == 3 || _index == 4 || _index == 5)
        {
            if (m_IsDoorOpenList[0])
            {
                m_SuccessAni[0].SetTrigger("_Close");
                m_IsDoorOpenList[0] = false;
            }
            else
            {
                m_SuccessAni[0].SetTrigger("_Open");
                m_IsDoorOpenList[0] = true;
            }
        }
        if (_index == 0 || _index == 2 || _index == 3 || _index == 4)
        {
            if (m_IsDoorOpenList[1])
            {
                m_SuccessAni[1].SetTrigger("_Close");
                m_IsDoorOpenList[1] = false;
            }
            else
            {
                m_SuccessAni[1].SetTrigger("_Open");
                m_IsDoorOpenList[1] = true;
            }
        }
        if (_index == 0 || _index == 1 || _index == 3 || _index == 5)
        {
            if (m_IsDoorOpenList[2])
            {
                m_SuccessAni[2].SetTrigger("_Close");
                m_IsDoorOpenList[2] = false;
            }
            else
            {
                m_SuccessAni[2].SetTrigger("_Open");
                m_IsDoorOpenList[2] = true;
            }
        }
        if (_index == 0 || _index == 2 || _index == 5)
        {
            if (m_IsDoorOpenList[3])
            {
                m_SuccessAni[3].SetTrigger("_Close");
                m_IsDoorOpenList[3] = false;
            }
            else
            {
                m_SuccessAni[3].SetTrigger("_Open");
                m_IsDoorOpenList[3] = true;
            }
        }
        if (_index == 1 || _index == 2 || _index == 4)
        {
            if (m_IsDoorOpenList[4])
            {
                m_SuccessAni[4].SetTrigger("_Close");
                m_IsDoorOpenList[4] = false;
            }
            else
            {
                m_SuccessAni[4].SetTrigger("_Open");
                m_IsDoorOpenList[4] = true;
            }
        }

        // Example: from all doors closed, pressing 2 opens doors 1, 3 and 4. Pressing 3 then opens
        // 0 and 2 and closes 1, so door 1 alone stays shut and the check fails.
        SolutionCheck();
    }

    public void SolutionCheck()
    {
        StopAllCoroutines();

        bool is_success = true;
        for (int i = 0; i < m_IsDoorOpenList.Count; i++)
        {
            if (m_IsDoorOpenList[i] == false)
            {
                is_success = false;
            }
        }

        if (is_success)
        {
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 0.5f);
        }
        else
        {
            m_Door.SetActive(false);
        }
    }

    void SuccessEnd()
    {
        m_Door.SetActive(true);
        Common.Shared.m_isPopupAni = false;
    }
}
