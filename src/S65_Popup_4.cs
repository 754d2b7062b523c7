/*
 * Runs a fifteen-step button sequence puzzle. Four buttons pass the values 0 to 3 to Set_Num,
 * which compares each press with the next entry of m_NumCountList. A correct press lights the
 * matching m_SuccessList object and advances m_NumCountIndex; after the fifteenth, SolutionCheck
 * marks the popup solved and SuccessEnd runs one second later to hide m_Cover and show m_Item. A
 * wrong press goes to FailCheck, which places m_Fail over the failed step, fades it in ErrorLoop
 * and then restarts the sequence from the first step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using COMMON;

public class S65_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private GameObject m_Item;
    [SerializeField]
    private List<GameObject> m_SuccessList = new List<GameObject>();
    /// <summary>
    /// Expected value for each step, filled by Start; m_SuccessList needs at least as many entries,
    /// since it is indexed by the same step counter.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private int m_NumCountIndex = 0;
    [SerializeField]
    private UI2DSprite m_Fail;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer = 0.0f;
    private float m_ErrorTime = 1.66f;

    void Start()
    {
        // Values are one below the button number, so the sequence begins with buttons 2, 3, 3, 2.
        m_NumCountList.Add(1);
        m_NumCountList.Add(2);
        m_NumCountList.Add(2);
        m_NumCountList.Add(1);

        m_NumCountList.Add(1);
        m_NumCountList.Add(0);
        m_NumCountList.Add(1);
        m_NumCountList.Add(1);

        m_NumCountList.Add(2);
        m_NumCountList.Add(2);
        m_NumCountList.Add(3);
        m_NumCountList.Add(2);

        m_NumCountList.Add(2);
        m_NumCountList.Add(1);
        m_NumCountList.Add(1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;
        // This sound plays on every accepted press, right or wrong.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
        if (m_NumCountList[m_NumCountIndex] == _index)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            m_SuccessList[m_NumCountIndex].SetActive(true);
            m_NumCountIndex++;
            // Called after every correct press, but it acts only once all fifteen steps are done.
            SolutionCheck();
        }
        else
        {
            FailCheck();
        }
    }

    public void Touch_NumPad_1()
    {
        // Each button passes a value one below its own number.
        Set_Num(0);
    }

    public void Touch_NumPad_2()
    {
        Set_Num(1);
    }

    public void Touch_NumPad_3()
    {
        Set_Num(2);
    }

    public void Touch_NumPad_4()
    {
        Set_Num(3);
    }

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (m_NumCountIndex == m_NumCountList.Count)
        {
            bool isOpen = true;
            // Blocks input until SuccessEnd lowers the flag one second later; m_IsSuccess keeps
            // blocking after that.
            Common.Shared.m_isPopupAni = true;
            if (isOpen)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
                m_IsSuccess = true;
                Invoke("SuccessEnd", 1.0f);
            }
        }
    }

    public void FailCheck()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
        Common.Shared.m_isPopupAni = true;
        m_Fail.gameObject.SetActive(true);
        // m_NumCountIndex still points at the step that failed, so the marker lands on that step's
        // position.
        m_Fail.transform.localPosition = m_SuccessList[m_NumCountIndex].transform.localPosition;
        StartCoroutine("ErrorLoop");
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
        Common.Shared.m_isPopupAni = false;
        m_Cover.SetActive(false);
        m_Item.SetActive(true);
    }

    private IEnumerator ErrorLoop()
    {
        // Lit steps stay visible during the fade and are hidden only after it ends.
        m_NumCountIndex = 0;

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // Fades the fail marker from opaque to transparent over 1.66 s through
            // m_AnimationCurve.
            m_Fail.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0),
                m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        m_Fail.gameObject.SetActive(false);
        for (int i = 0; i < m_SuccessList.Count; i++)
        {
            m_SuccessList[i].SetActive(false);
        }
        // The sequence restarts from step 0 once the flag drops.
        m_NumCountIndex = 0;
        Common.Shared.m_isPopupAni = false;
    }
}
