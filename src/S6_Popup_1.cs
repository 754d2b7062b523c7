/*
 * A four-key code pad where order does not matter. Twelve keys send codes 1 to 12. Each new key
 * lights its sprite and is stored, and repeats of a stored key are ignored. After the fourth
 * distinct key, SolutionCheck counts how many answer codes were entered. All four shows the open
 * screen, reports success and closes the popup after a second. A miss clears the entry, fades the
 * error screen and releases the lock so a new code can be typed.
 */
using COMMON;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class S6_Popup_1 : UI_Popup_Base
{
    private int m_NumListIndex = 0;

    [SerializeField]
    private List<GameObject> m_ButtonOnList = new List<GameObject>();
    [SerializeField]
    private UI2DSprite m_ScreenError = null;
    [SerializeField]
    private GameObject m_ScreenOpen = null;
    [SerializeField]
    private AnimationCurve m_AnimationCurve = null;

    /// <summary>
    /// Stores entered codes in input order, with -1 marking an empty slot. No key sends -1, so
    /// empty slots never match a key or an answer.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    /// <summary>
    /// The answer set, filled in Start as 1, 2, 3 and 5.
    /// </summary>
    private List<int> m_Solution = new List<int>();

    private float m_ErrorTime = 0.8f;
    private float m_ErrorTimer = 0.0f;

    private void Start()
    {
        m_Solution.Add(1);
        m_Solution.Add(2);
        m_Solution.Add(3);
        m_Solution.Add(5);

        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        // Rejects a key already stored, so the stored codes are always distinct.
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] == _index)
                return;
        }

        if (m_NumListIndex + 1 <= 4)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

            // m_ButtonOnList is indexed by code minus one, so code 12 lights element 11.
            m_ButtonOnList[_index-1].SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;

            m_NumListIndex++;

            if (m_NumListIndex == 4)
                SolutionCheck();
        }

    }

    public void Touch_NumPad_1()
    {

        Set_Num(1);

    }

    public void Touch_NumPad_2()
    {

        Set_Num(2);

    }

    public void Touch_NumPad_3()
    {

        Set_Num(3);

    }

    public void Touch_NumPad_4()
    {

        Set_Num(4);

    }

    public void Touch_NumPad_5()
    {

        Set_Num(5);

    }

    public void Touch_NumPad_6()
    {

        Set_Num(6);

    }

    public void Touch_NumPad_7()
    {

        Set_Num(7);

    }

    public void Touch_NumPad_8()
    {

        Set_Num(8);

    }

    public void Touch_NumPad_9()
    {

        Set_Num(9);

    }

    /// <summary>
    /// Key 0 sends code 11, the star key sends 10 and Touch_NumPad_Shop sends 12, so keys 1 to 9
    /// keep their own digits.
    /// </summary>
    public void Touch_NumPad_0()
    {

        Set_Num(11);

    }

    public void Touch_NumPad_Star()
    {

        Set_Num(10);

    }

    public void Touch_NumPad_Shop()
    {

        Set_Num(12);

    }

    private void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = true;
        int numCount = 0;

        for (int i = 0; i < m_Solution.Count; i++)
        {
            for (int j = 0; j < m_NumCountList.Count; j++)
            {
                if(m_Solution[i] == m_NumCountList[j])
                {
                    numCount++;
                    break;
                }
            }
        }

        // Because the four entries are distinct, a count of four means the entry is exactly the
        // answer set in any order. For example, 5, 3, 1, 2 passes, while 1, 2, 3, 4 counts three
        // and fails.
        if (numCount < 4)
            isSuccess = false;

        COMMON.Common.Shared.m_isPopupAni = true;

        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true); 
            m_SuccessFunc(0);

            Invoke("SuccessEnd", 1.0f);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_ScreenError.gameObject.SetActive(true);

            StartCoroutine("ErrorLoop");
        }
    }

    private void SuccessEnd()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }

    /// <summary>
    /// Clears the lit keys, the stored codes and the index before the fade starts. It ends by
    /// releasing the lock with no game-over, so input resumes once the fade is done.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        for (int i = 0; i < m_ButtonOnList.Count; i++)
        {
            m_ButtonOnList[i].SetActive(false);
        }
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            m_NumCountList[i] = -1;
        }
        m_NumListIndex = 0;

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // The curve is sampled at the elapsed fraction of 0.8 s before each frame's deltaTime
            // is added, so the first frame uses Evaluate(0).
            m_ScreenError.color = Color.Lerp(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f),
                                             m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 0.8f;
        m_ErrorTimer = 0.0f;
        m_ScreenError.gameObject.SetActive(true);

        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
