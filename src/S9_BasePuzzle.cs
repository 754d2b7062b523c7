/*
 * An ordered four-button puzzle. Start shuffles the indices 0 to 3 onto the buttons, and the
 * buttons must be pressed in index order. Check_Solution tracks the next expected index in
 * m_curIndex. A wrong press turns every button off and restarts from 0. Once all four buttons are
 * on, it disables their colliders and enables the success animator.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S9_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private List<S9_BasePuzzleButton> m_ButtonList = new List<S9_BasePuzzleButton>();
    [SerializeField]
    private Animator m_SuccessAni = null;

    private int m_curIndex = 0;

    private void Start()
    {
        var indexList = new List<int>();
        indexList.Add(0);
        indexList.Add(1);
        indexList.Add(2);
        indexList.Add(3);

        // Draws without replacement from the shrinking list, so each button gets a distinct index
        // in random order.
        int pick = Random.Range(0, indexList.Count);
        m_ButtonList[0].Set_Index(indexList[pick]);
        indexList.RemoveAt(pick);

        pick = Random.Range(0, indexList.Count);
        m_ButtonList[1].Set_Index(indexList[pick]);
        indexList.RemoveAt(pick);

        pick = Random.Range(0, indexList.Count);
        m_ButtonList[2].Set_Index(indexList[pick]);
        indexList.RemoveAt(pick);

        pick = Random.Range(0, indexList.Count);
        m_ButtonList[3].Set_Index(indexList[pick]);
        indexList.RemoveAt(pick);
    }

    public void Check_Solution(int _Button_index)
    {
        // The pressing button is already lit when this runs, so a wrong press also turns that
        // button back off.
        if(m_curIndex != _Button_index)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

            m_curIndex = 0;

            for (int i = 0; i < m_ButtonList.Count; i++)
            {
                m_ButtonList[i].Set_ButtonOff();
            }

            return;
        }

        m_curIndex++;

        bool isSuccess = true;
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            if(!m_ButtonList[i].Get_IsButtonOn())
            {
                isSuccess = false;
                break;
            }
        }

        if(isSuccess)
        {
            for (int i = 0; i < m_ButtonList.Count; i++)
            {
                m_ButtonList[i].GetComponent<Collider2D>().enabled = false;
            }

            m_SuccessAni.enabled = true;
        }
    }
}
