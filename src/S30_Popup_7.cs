/*
 * Four-digit code panel in which each touch advances one digit from 0 to 9 and swaps its sprite.
 * After every touch the digits are joined into a string and compared with m_Solution. On a match
 * the success latch and the shared lock are set. SuccessLoop then hides the lock visuals and shows
 * the open ones, fades the open LED, and releases the lock. After a half-second wait it reports
 * success and pops the AndroidButton_Manager state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S30_Popup_7 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lock;
    [SerializeField]
    private GameObject m_Open;

    [SerializeField]
    private GameObject m_Led_Lock;
    [SerializeField]
    private UI2DSprite m_Led_Open;

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private const string m_Solution = "3677";
    /// <summary>
    /// Elapsed fade time. It is reset together with m_ErrorTime after the fade, so a later run
    /// starts at 0.
    /// </summary>
    private float m_ErrorTimer;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    /// <summary>
    /// Digit sprites indexed by digit value, so ten are needed.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    private List<int> m_NumCountList = new List<int>();

    private System.Text.StringBuilder m_SolutionString = new System.Text.StringBuilder();

    private float m_ErrorTime = 1.66f;

    void Start()
    {        
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        m_NumCountList[_index]++;
        if (m_NumCountList[_index] > 9)
            m_NumCountList[_index] = 0;

        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];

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
                
        // The builder is reused across checks, so it is emptied before each rebuild.
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
            {
                // Digits are appended in slot order, so counts 3, 6, 7, 7 build "3677" and pass
                // the comparison.
                m_SolutionString.Append(m_NumCountList[i]);
            }
        }

        // 다 맞췄으면
        if ( m_Solution.Equals(m_SolutionString.ToString()) )
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            m_IsSuccess = true;

            Common.Shared.m_isPopupAni = true;

            StartCoroutine("SuccessLoop");
        }
    }

    IEnumerator SuccessLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

        m_Led_Lock.SetActive(false);
        m_Led_Open.gameObject.SetActive(true);
        m_Lock.SetActive(false);
        m_Open.SetActive(true);

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // Alpha fades from 1 toward 0 along m_AnimationCurve, sampled at elapsed/1.66.
            m_Led_Open.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;

        // The lock is released before the half-second wait. m_IsSuccess stays true, so Set_Num and
        // SolutionCheck still refuse input.
        Common.Shared.m_isPopupAni = false;

        yield return new WaitForSeconds(0.5f);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        m_SuccessFunc(0);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
