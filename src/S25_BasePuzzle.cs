/*
 * Runs a three-digit guessing lock. Buttons write digits into slots through Get_NumSprite without
 * any check, and a separate submit button calls SolutionCheck. A correct guess latches success,
 * shows m_Out, raises the popup flag and enables the success animator. A wrong guess hides all
 * hint objects, then lights one strike for each answer digit in its own slot and one ball for each
 * answer digit found in another slot.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S25_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Out;
    [SerializeField]
    private Animator m_SuccessAni;
    [SerializeField]
    private GameObject m_Door;

    private int m_curIndex;
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    [SerializeField]
    private List<S25_BasePuzzleButton> m_ButtonList = new List<S25_BasePuzzleButton>();
    private List<int> m_SuccessList = new List<int>();
    private List<int> m_curSuccessList = new List<int>();

    [SerializeField]
    private List<GameObject> m_StrikeList = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_BallList = new List<GameObject>();

    private bool m_isSuccess;

    private void Start()
    {
        m_SuccessList.Add(5);
        m_SuccessList.Add(3);
        m_SuccessList.Add(8);

        // Slots start at 0, the same digit each button starts at and returns to on Reset.
        m_curSuccessList.Add(0);
        m_curSuccessList.Add(0);
        m_curSuccessList.Add(0);
    }

    /// <summary>
    /// Only stores the digit and returns its sprite; the guess is judged when SolutionCheck runs.
    /// </summary>
    public Sprite Get_NumSprite(int _slotIndex, int _numIndex)
    {
        m_curSuccessList[_slotIndex] = _numIndex;
        
        return m_NumSpriteList[_numIndex];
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
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

            m_isSuccess = true;

            m_Out.SetActive(true);

            Common.Shared.m_isPopupAni = true;
            m_SuccessAni.enabled = true;
        }
        else
        {
            // Hints are hidden first so that lights from the previous guess do not stay on when
            // the new counts are lower.
            for (int i = 0; i < m_StrikeList.Count; i++)
            {
                m_StrikeList[i].SetActive(false);
            }
            for (int i = 0; i < m_BallList.Count; i++)
            {
                m_BallList[i].SetActive(false);
            }

            int total_strike_count = 0;
            int total_ball_count = 0;
            // Example: with answer 5,3,8, the guess 5,8,0 gives one strike (5 in slot 0) and one
            // ball (8 found in slot 1), lighting m_StrikeList[0] and m_BallList[0].
            for (int i = 0; i < m_SuccessList.Count; i++)
            {
                for (int j = 0; j < m_curSuccessList.Count; j++)
                {
                    if (m_SuccessList[i] == m_curSuccessList[j])
                    {
                        if (i == j)
                        {
                            m_StrikeList[total_strike_count].SetActive(true);
                            total_strike_count++;
                        }
                        else
                        {
                            m_BallList[total_ball_count].SetActive(true);
                            total_ball_count++;
                        }
                    }
                }
            }
        }
    }

    void FailEnd()
    {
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
