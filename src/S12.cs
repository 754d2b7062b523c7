/*
 * Drives a sequence puzzle made of six buttons and a chain. Start gives the buttons a random
 * order, and each button press reports its position in that order to Check_Solution. A correct
 * press lowers the chain one step, while a wrong press turns every button off and sends the chain
 * back to its start. ChainLoop animates each move over about one second while the shared animation
 * flag blocks presses, and when the sixth step finishes it enables the item box collider.
 */
using COMMON;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ManagerScene;

public class S12_BasePuzzle : MonoBehaviour
{
    [SerializeField]
    private Transform m_ChainTF;

    /// <summary>
    /// Chain positions used by ChainLoop: the rest position recorded in Start, and the start and
    /// end points of the current move.
    /// </summary>
    private Vector3 m_ChainStartPos = Vector3.zero;
    private Vector3 m_CurChainPos = Vector3.zero;
    private Vector3 m_NextChainPos = Vector3.zero;

    private bool m_isChainMove = false;
    private float m_MoveTime = 0f;

    [SerializeField]
    private Collider2D m_ItemBox;
    /// <summary>
    /// Number of buttons pressed in the right order so far; the button whose index equals this
    /// value is the next correct one.
    /// </summary>
    private int m_curIndex = 0;

    [SerializeField]
    private List<S12_BasePuzzleButton> m_ButtonList = new List<S12_BasePuzzleButton>();

    private void Start()
    {
        m_ChainStartPos = m_ChainTF.localPosition;
        m_CurChainPos = m_ChainTF.localPosition;
        m_NextChainPos = m_ChainTF.localPosition;

        List<int> StartIndexList = new List<int>();
        StartIndexList.Add(0);
        StartIndexList.Add(1);
        StartIndexList.Add(2);
        StartIndexList.Add(3);
        StartIndexList.Add(4);
        StartIndexList.Add(5);

        // Drawing without replacement gives the six buttons a random permutation of 0 to 5, so
        // each index belongs to exactly one button. m_ButtonList needs at least six entries.
        int pick = Random.Range(0, StartIndexList.Count);
        m_ButtonList[0].Set_Index(StartIndexList[pick]);
        StartIndexList.RemoveAt(pick);

        pick = Random.Range(0, StartIndexList.Count);
        m_ButtonList[1].Set_Index(StartIndexList[pick]);
        StartIndexList.RemoveAt(pick);

        pick = Random.Range(0, StartIndexList.Count);
        m_ButtonList[2].Set_Index(StartIndexList[pick]);
        StartIndexList.RemoveAt(pick);

        pick = Random.Range(0, StartIndexList.Count);
        m_ButtonList[3].Set_Index(StartIndexList[pick]);
        StartIndexList.RemoveAt(pick);

        pick = Random.Range(0, StartIndexList.Count);
        m_ButtonList[4].Set_Index(StartIndexList[pick]);
        StartIndexList.RemoveAt(pick);

        pick = Random.Range(0, StartIndexList.Count);
        m_ButtonList[5].Set_Index(StartIndexList[pick]);
        StartIndexList.RemoveAt(pick);

        StartCoroutine("ChainLoop");
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void Check_Solution(int _Button_index)
    {
        if(m_curIndex != _Button_index)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            for (int i = 0; i < m_ButtonList.Count; i++)
                m_ButtonList[i].Set_ButtonOff();

            // A wrong first press leaves the chain in place and the flag unset. After progress,
            // the chain returns from wherever it stands to the start position.
            if(m_curIndex > 0)
            {
                Common.Shared.m_isPopupAni = true;
                m_CurChainPos = m_ChainTF.localPosition;
                m_NextChainPos = m_ChainStartPos;
                m_isChainMove = true;
            }

            m_curIndex = 0;
        }
        else
        {
            m_curIndex += 1;
            Common.Shared.m_isPopupAni = true;
            m_CurChainPos = m_ChainTF.localPosition;
            // Each step lowers the chain by 0.355 local units from the start, so after the third
            // correct press the target is 1.065 below it.
            m_NextChainPos = m_ChainStartPos - new Vector3(0f, 0.355f * m_curIndex, 0f);
            m_isChainMove = true;
        }

        // All lights are on only after six correct presses in a row, because a wrong press clears
        // them; the button colliders are then disabled.
        bool isAllOn = true;
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            if (m_ButtonList[i].Get_IsButtonOn() == false)
            {
                isAllOn = false;
                break;
            }
        }

        if (isAllOn)
        {
            for (int i = 0; i < m_ButtonList.Count; i++)
            {
                m_ButtonList[i].GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    private IEnumerator ChainLoop()
    {
        while (true)
        {
            yield return null;

            if (m_isChainMove == false)
                continue;

            // m_MoveTime grows by elapsed seconds, so each move takes about one second and ends
            // once it reaches 1.
            m_ChainTF.localPosition = Vector3.Lerp(m_CurChainPos, m_NextChainPos, m_MoveTime);

            m_MoveTime += 1f * Time.deltaTime;

            if (m_MoveTime >= 1f)
            {
                m_isChainMove = false;
                m_MoveTime = 0f;

                // Only the move that completes all six steps enables the item box.
                if (m_curIndex == 6)
                    m_ItemBox.enabled = true;
                Common.Shared.m_isPopupAni = false;
            }
        }
    }
}

public class S12_BasePuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private S12_BasePuzzle m_BasePuzzle;
    [SerializeField]
    private SpriteRenderer m_ButtonOn;

    private int m_Index = 0;

    public void Set_Index(int _index)
    {
        m_Index = _index;
    }

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_ButtonOn.enabled)
            return false;

        // The light is switched on before Check_Solution, which turns it off again on a wrong
        // press. The check below therefore plays the sound only for a correct press.
        m_ButtonOn.enabled = !m_ButtonOn.enabled;

        m_BasePuzzle.Check_Solution(m_Index);

        if(m_ButtonOn.enabled)
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

        return true;
    }

    public bool Get_IsButtonOn()
    {
        return m_ButtonOn.enabled;
    }

    public void Set_ButtonOff()
    {
        m_ButtonOn.enabled = false;
    }

    /// <summary>
    /// IsCanFind does all the work here: it lights the button and reports the press to the puzzle.
    /// </summary>
    public override void Find()
    {
        if (!IsCanFind())
            return;
    }
}
