/*
 * Handles a popup with two brightness arrows and three toggle switches. The arrows step the
 * monitor sprite's alpha by 0.05 and report to m_SuccessFunc after every press: 1 while alpha is
 * above 0.5 and 0 while it is at or below 0.5. Each switch keeps its On and Off objects opposite
 * and flips them on every press, and no shown code reads those switch states.
 */
using COMMON;
using UnityEngine;

public class S63_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private UI2DSprite m_Moniter;

    [SerializeField]
    private GameObject m_Switch_1_On;

    [SerializeField]
    private GameObject m_Switch_1_Off;

    [SerializeField]
    private GameObject m_Switch_2_On;

    [SerializeField]
    private GameObject m_Switch_2_Off;

    [SerializeField]
    private GameObject m_Switch_3_On;

    [SerializeField]
    private GameObject m_Switch_3_Off;

    public void Arrow_Up()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        // Each press moves alpha by 0.05 within 0 to 1, so about ten presses from zero cross 0.5.
        m_Moniter.color = new Color(m_Moniter.color.r, m_Moniter.color.g, m_Moniter.color.b, Mathf.Clamp01(m_Moniter.color.a + 0.05f));
        // This check runs on every Up press, so index 1 is reported again on each press while
        // alpha stays above 0.5, not only when it first crosses.
        if (m_Moniter.color.a > 0.5f)
        {
            m_SuccessFunc(1);
        }
    }

    public void Arrow_Down()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        m_Moniter.color = new Color(m_Moniter.color.r, m_Moniter.color.g, m_Moniter.color.b, Mathf.Clamp01(m_Moniter.color.a - 0.05f));
        // Mirrors Arrow_Up, so index 0 is reported on each press at or below 0.5. Starting from
        // 0.55, one press lowers alpha to 0.5 and reports 0.
        if (m_Moniter.color.a <= 0.5f)
        {
            m_SuccessFunc(0);
        }
    }

    public void Set_Switch_1()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        // The On object's own active flag is the switch state, and the Off object is always set to
        // its opposite.
        if (m_Switch_1_On.activeSelf)
        {
            m_Switch_1_On.SetActive(false);
            m_Switch_1_Off.SetActive(true);
        }
        else
        {
            m_Switch_1_On.SetActive(true);
            m_Switch_1_Off.SetActive(false);
        }
    }

    public void Set_Switch_2()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        if (m_Switch_2_On.activeSelf)
        {
            m_Switch_2_On.SetActive(false);
            m_Switch_2_Off.SetActive(true);
        }
        else
        {
            m_Switch_2_On.SetActive(true);
            m_Switch_2_Off.SetActive(false);
        }
    }

    public void Set_Switch_3()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
        if (m_Switch_3_On.activeSelf)
        {
            m_Switch_3_On.SetActive(false);
            m_Switch_3_Off.SetActive(true);
        }
        else
        {
            m_Switch_3_On.SetActive(true);
            m_Switch_3_Off.SetActive(false);
        }
    }

    public void Button_Sound() => SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
}
