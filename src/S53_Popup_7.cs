/*
 * A rotation puzzle unlocked by the coin. Each button in m_ButtonList starts at a random
 * quarter-turn and each press turns it another -90 degrees about Z. The puzzle is solved when
 * every stored turn count is 0. The turn list is filled in Start in the same order as m_ButtonList
 * and is the only state SolutionCheck reads; each button's angle is derived from it. Success holds
 * the input lock for a second, then pops the button state and reports result 1.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S53_Popup_7 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_pendant;
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private GameObject m_ButtonListObj;
    [SerializeField]
    private GameObject m_GodHand;
    [SerializeField]
    private List<Transform> m_ButtonList = new List<Transform>();
    /// <summary>
    /// Each entry is a button's quarter-turn count, 0 to 3, in m_ButtonList order; the displayed Z
    /// angle is -90 times the count.
    /// </summary>
    private List<int> m_Button_Rotation_IndexList = new List<int>();

    private void Start()
    {
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            // The int overload of Random.Range excludes its upper bound, so each count is 0 to 3.
            m_Button_Rotation_IndexList.Add(Random.Range(0, 4));
            m_ButtonList[i].localEulerAngles = new Vector3(0, 0, -90 * m_Button_Rotation_IndexList[i]);
        }
    }

    /// <summary>
    /// Unlike the other handlers, this one has no success or lock guard. The coin reveals the
    /// pendant and the buttons, reports 0 and shows the god-hand object.
    /// </summary>
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("c5_s6_item_coin"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_pendant.SetActive(true);
            m_Cover.SetActive(false);
            m_ButtonListObj.SetActive(true);
            m_SuccessFunc(0);
            m_GodHand.SetActive(true);
        }
    }


    /// <summary>
    /// _index must be valid in both lists. The wrappers below pass 0 to 35, so m_ButtonList needs
    /// 36 entries.
    /// </summary>
    void Set_Button(int _index)
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e13);

        // The count wraps from 3 back to 0, so four presses bring a button back to where it was.
        m_Button_Rotation_IndexList[_index]++;
        if (m_Button_Rotation_IndexList[_index] > 3)
        {
            m_Button_Rotation_IndexList[_index] = 0;
        }
        m_ButtonList[_index].localEulerAngles = new Vector3(0, 0, -90 * m_Button_Rotation_IndexList[_index]);
        SolutionCheck();
    }

    /// <summary>
    /// Set_Button_r_c passes (r-1)*6 + (c-1); for example, Set_Button_3_2 passes 13.
    /// </summary>
    public void Set_Button_1_1(){Set_Button(0);}
    public void Set_Button_1_2(){Set_Button(1);}
    public void Set_Button_1_3(){Set_Button(2);}
    public void Set_Button_1_4(){Set_Button(3);}
    public void Set_Button_1_5(){Set_Button(4);}
    public void Set_Button_1_6(){Set_Button(5);}
    public void Set_Button_2_1(){Set_Button(6);}
    public void Set_Button_2_2(){Set_Button(7);}
    public void Set_Button_2_3(){Set_Button(8);}
    public void Set_Button_2_4(){Set_Button(9);}
    public void Set_Button_2_5(){Set_Button(10);}
    public void Set_Button_2_6(){Set_Button(11);}
    public void Set_Button_3_1(){Set_Button(12);}
    public void Set_Button_3_2(){Set_Button(13);}
    public void Set_Button_3_3(){Set_Button(14);}
    public void Set_Button_3_4(){Set_Button(15);}
    public void Set_Button_3_5(){Set_Button(16);}
    public void Set_Button_3_6(){Set_Button(17);}
    public void Set_Button_4_1(){Set_Button(18);}
    public void Set_Button_4_2(){Set_Button(19);}
    public void Set_Button_4_3(){Set_Button(20);}
    public void Set_Button_4_4(){Set_Button(21);}
    public void Set_Button_4_5(){Set_Button(22);}
    public void Set_Button_4_6(){Set_Button(23);}
    public void Set_Button_5_1(){Set_Button(24);}
    public void Set_Button_5_2(){Set_Button(25);}
    public void Set_Button_5_3(){Set_Button(26);}
    public void Set_Button_5_4(){Set_Button(27);}
    public void Set_Button_5_5(){Set_Button(28);}
    public void Set_Button_5_6(){Set_Button(29);}
    public void Set_Button_6_1(){Set_Button(30);}
    public void Set_Button_6_2(){Set_Button(31);}
    public void Set_Button_6_3(){Set_Button(32);}
    public void Set_Button_6_4(){Set_Button(33);}
    public void Set_Button_6_5(){Set_Button(34);}
    public void Set_Button_6_6(){Set_Button(35);}

    public void SolutionCheck()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        // With an empty turn list the loop never runs and the check succeeds.
        bool l_Success = true;

        for (int i = 0; i < m_Button_Rotation_IndexList.Count; i++)
        {
            if (m_Button_Rotation_IndexList[i] != 0)
            {
                l_Success = false;
                break;
            }
        }

        if (l_Success)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
            m_IsSuccess = true;
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }
    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(1);
    }

    /// <summary>
    /// Zeroes every count and angle, then runs the normal check. That check still does nothing if
    /// the lock is set or the puzzle is already solved.
    /// </summary>
    public override void GodHand()
    {
        for (int i = 0; i < m_Button_Rotation_IndexList.Count; i++)
        {
            m_Button_Rotation_IndexList[i] = 0;
            m_ButtonList[i].localEulerAngles = new Vector3(0, 0, 0);
        }

        SolutionCheck();
    }
}
