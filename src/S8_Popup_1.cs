/*
 * A five-row, three-column toggle grid that must match a fixed light pattern. Start builds
 * m_Solution and an all-off m_Cur_Solution. Each touch handler flips one cell through Set_Num,
 * which mirrors the cell on its sprite and re-checks the whole grid. There is no failure outcome:
 * a wrong grid simply waits for more toggles. A match shows the open screen, reports success,
 * marks the popup solved and closes it after a second.
 */
using COMMON;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class S8_Popup_1 : UI_Popup_Base
{
    private int m_NumListIndex = 0;
    /// <summary>
    /// Holds the target pattern as five rows of three flags. Touch_NumPad_r_c names row r and
    /// column c, counting from 1.
    /// </summary>
    private List<List<bool>> m_Solution = new List<List<bool>>();
    /// <summary>
    /// Holds the current grid in the same shape, all false until toggled.
    /// </summary>
    private List<List<bool>> m_Cur_Solution = new List<List<bool>>();

    [SerializeField]
    private List<GameObject> m_ButtonOnList = new List<GameObject>();
    [SerializeField]
    private UI2DSprite m_ScreenError = null;
    [SerializeField]
    private GameObject m_ScreenOpen = null;

    private void Start()
    {
        // Rows 1, 3 and 5 require all three cells on, while rows 2 and 4 require only their first
        // cell. So eleven cells must be lit and the other four must stay off.
        var SolutionList_1 = new List<bool>();
        SolutionList_1.Add(true);
        SolutionList_1.Add(true);
        SolutionList_1.Add(true);

        m_Solution.Add(SolutionList_1);

        var SolutionList_2 = new List<bool>();
        SolutionList_2.Add(true);
        SolutionList_2.Add(false);
        SolutionList_2.Add(false);

        m_Solution.Add(SolutionList_2);

        var SolutionList_3 = new List<bool>();
        SolutionList_3.Add(true);
        SolutionList_3.Add(true);
        SolutionList_3.Add(true);

        m_Solution.Add(SolutionList_3);

        var SolutionList_4 = new List<bool>();
        SolutionList_4.Add(true);
        SolutionList_4.Add(false);
        SolutionList_4.Add(false);

        m_Solution.Add(SolutionList_4);

        var SolutionList_5 = new List<bool>();
        SolutionList_5.Add(true);
        SolutionList_5.Add(true);
        SolutionList_5.Add(true);

        m_Solution.Add(SolutionList_5);


        var Cur_SolutionList_1 = new List<bool>();
        Cur_SolutionList_1.Add(false);
        Cur_SolutionList_1.Add(false);
        Cur_SolutionList_1.Add(false);

        m_Cur_Solution.Add(Cur_SolutionList_1);

        var Cur_SolutionList_2 = new List<bool>();
        Cur_SolutionList_2.Add(false);
        Cur_SolutionList_2.Add(false);
        Cur_SolutionList_2.Add(false);

        m_Cur_Solution.Add(Cur_SolutionList_2);

        var Cur_SolutionList_3 = new List<bool>();
        Cur_SolutionList_3.Add(false);
        Cur_SolutionList_3.Add(false);
        Cur_SolutionList_3.Add(false);

        m_Cur_Solution.Add(Cur_SolutionList_3);

        var Cur_SolutionList_4 = new List<bool>();
        Cur_SolutionList_4.Add(false);
        Cur_SolutionList_4.Add(false);
        Cur_SolutionList_4.Add(false);

        m_Cur_Solution.Add(Cur_SolutionList_4);

        var Cur_SolutionList_5 = new List<bool>();
        Cur_SolutionList_5.Add(false);
        Cur_SolutionList_5.Add(false);
        Cur_SolutionList_5.Add(false);

        m_Cur_Solution.Add(Cur_SolutionList_5);
    }

    /// <summary>
    /// Flips cell (_index_X, _index_Y) and shows it on sprite 3 * row + column. For example,
    /// Touch_NumPad_4_2 calls Set_Num(3, 1) and drives sprite 10, so m_ButtonOnList needs fifteen
    /// entries in row-major order.
    /// </summary>
    private void Set_Num(int _index_X, int _index_Y)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

        m_Cur_Solution[_index_X][_index_Y] = !m_Cur_Solution[_index_X][_index_Y];

        if (m_Cur_Solution[_index_X][_index_Y])
        {
            m_ButtonOnList[(3 * _index_X) + _index_Y].SetActive(true);
        }
        else
        {
            m_ButtonOnList[(3 * _index_X) + _index_Y].SetActive(false);
        }

        // The grid is checked after every toggle, so the puzzle solves the moment the last needed
        // cell changes, with no confirm step.
        SolutionCheck();
        
    }

    public void Touch_NumPad_1_1()
    {

        Set_Num(0, 0);

    }

    public void Touch_NumPad_1_2()
    {

        Set_Num(0, 1);

    }

    public void Touch_NumPad_1_3()
    {

        Set_Num(0, 2);

    }

    public void Touch_NumPad_2_1()
    {

        Set_Num(1, 0);

    }

    public void Touch_NumPad_2_2()
    {

        Set_Num(1, 1);

    }

    public void Touch_NumPad_2_3()
    {

        Set_Num(1, 2);

    }

    public void Touch_NumPad_3_1()
    {

        Set_Num(2, 0);

    }

    public void Touch_NumPad_3_2()
    {

        Set_Num(2, 1);

    }

    public void Touch_NumPad_3_3()
    {

        Set_Num(2, 2);

    }

    public void Touch_NumPad_4_1()
    {

        Set_Num(3, 0);

    }

    public void Touch_NumPad_4_2()
    {

        Set_Num(3, 1);

    }

    public void Touch_NumPad_4_3()
    {

        Set_Num(3, 2);

    }

    public void Touch_NumPad_5_1()
    {

        Set_Num(4, 0);

    }

    public void Touch_NumPad_5_2()
    {

        Set_Num(4, 1);

    }

    public void Touch_NumPad_5_3()
    {

        Set_Num(4, 2);

    }



    private void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = true;

        // Compares every cell, so off cells count too: all eleven pattern cells lit plus one extra
        // cell still fails. The inner break only leaves the current row; the isSuccess test below
        // ends the outer loop.
        for (int i = 0; i < m_Solution.Count; i++)
        {
            for (int j = 0; j < m_Solution[i].Count; j++)
            {
                if (m_Solution[i][j] != m_Cur_Solution[i][j])
                {
                    isSuccess = false;
                    break;
                }
            }
            if (!isSuccess)
                break;
        }

        if(isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

            COMMON.Common.Shared.m_isPopupAni = true;

            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true);
            m_SuccessFunc(0);
            // Setting m_IsSuccess makes Set_Num and SolutionCheck ignore all later touches, so the
            // solved grid stays as it is.
            m_IsSuccess = true;

            Invoke("SuccessEnd", 1.0f);
        }
        
    }

    private void SuccessEnd()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }
}
