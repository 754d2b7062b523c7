/*
 * Four-slot colour lock in which each touch cycles one slot through five colour states, and the
 * states are compared with the fixed solution after every touch. On a match the m_ScreenOpen
 * sprites are shown, and SuccessLoop fades them out along m_AnimationCurve while the shared lock
 * is held. SuccessEnd then releases the lock and reports success. Disabling the popup resets every
 * slot to state 0 and sprite 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S29_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private float m_ErrorTimer;

    /// <summary>
    /// Target state for each slot. Each value lies in 0 to 4 to match the wrap in Set_Num.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    [SerializeField]
    private List<UI2DSprite> m_ColorList = new List<UI2DSprite>();
    /// <summary>
    /// Indexed by slot state, so it needs at least five sprites.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_ColorSpriteList = new List<Sprite>();
    [SerializeField]
    private List<UI2DSprite> m_ScreenOpen = new List<UI2DSprite>();

    private List<int> m_NumCountList = new List<int>();

    private float m_ErrorTime = 1.66f;

    void Start()
    {        
        m_Solution.Add(4);
        m_Solution.Add(2);
        m_Solution.Add(3);
        m_Solution.Add(1);

        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    /// <summary>
    /// Reopening the popup therefore starts with all slots at zero. m_IsSuccess is not changed
    /// here.
    /// </summary>
    void OnDisable()
    {
        m_NumCountList[0] = 0;
        m_NumCountList[1] = 0;
        m_NumCountList[2] = 0;
        m_NumCountList[3] = 0;

        for (int i = 0; i < m_ColorList.Count; i++)
        { 
            m_ColorList[i].sprite2D = m_ColorSpriteList[0];
        }
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;
        
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

        m_NumCountList[_index]++;
        // States run 0, 1, 2, 3, 4 and then wrap, so a slot at 4 returns to 0 on the next touch.
        if (m_NumCountList[_index] > 4)
            m_NumCountList[_index] = 0;

        m_ColorList[_index].sprite2D = m_ColorSpriteList[m_NumCountList[_index]];

        SolutionCheck();
    }

    public void Touch_NumPad_1() { Set_Num(0); }
    public void Touch_NumPad_2() { Set_Num(1); }
    public void Touch_NumPad_3() { Set_Num(2); }
    public void Touch_NumPad_4() { Set_Num(3); }

    public void SolutionCheck()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        bool _isSuccess = true;
        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_NumCountList[i])
            {                
                _isSuccess = false;
                break;
            }
        }

        if (_isSuccess) // 다 맞췄으면
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
            m_IsSuccess = true;

            for (int i = 0; i < m_ScreenOpen.Count; i++)
            {
                m_ScreenOpen[i].gameObject.SetActive(true);
            }            

            Common.Shared.m_isPopupAni = true;

            StartCoroutine("SuccessLoop");
        }
    }

    IEnumerator SuccessLoop()
    {
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_ScreenOpen.Count; i++)
            {
                // The curve is sampled at elapsed/1.66, from 0 up to at most 1, and its output
                // blends alpha from 1 toward 0.
                m_ScreenOpen[i].color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            }
            m_ErrorTimer += Time.deltaTime;
        }

        // Resetting the timer lets the fade run from the start if the coroutine is started again.
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;

        SuccessEnd();
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();

        m_SuccessFunc(0);
    }
}
