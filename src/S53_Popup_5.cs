/*
 * A two-pot mixing puzzle. The left and right handlers each mark which beaker the player is using
 * by activating one of three objects in that side's pot list. Once both sides hold something,
 * SolutionCheck pairs them: a moon on one side with a sun on the other succeeds. On success a
 * coroutine swaps both pots to their fourth object, fades it with m_AnimationCurve, opens the lid
 * and reports result 0 through m_SuccessFunc. Any other pair holds the shared
 * Common.Shared.m_isPopupAni input lock for a second and then pops the Android button state.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S53_Popup_5 : UI_Popup_Base
{
    /// <summary>
    /// m_ErrorTime is the fade length in seconds and m_ErrorTimer the time elapsed in it;
    /// SuccessLoop puts both back to their start values when the fade ends.
    /// </summary>
    private float m_ErrorTime = 1.66f;
    private float m_ErrorTimer = 0;
    [SerializeField]
    private GameObject m_Close;
    [SerializeField]
    private GameObject m_Open;
    [SerializeField]
    private List<GameObject> m_Pot_Left_List = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_Pot_Right_List = new List<GameObject>();
    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    /// <summary>
    /// Each enable hides every pot object on both sides, including index 3. The right list is
    /// indexed by the left list's count, so it must be at least as long.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < m_Pot_Left_List.Count; i++)
        {
            m_Pot_Left_List[i].SetActive(false);
            m_Pot_Right_List[i].SetActive(false);
        }
    }
    public void Use_Left_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        bool l_UseBool = false;

        // Index 3 is checked too, so a side that already shows any pot object ignores further item
        // use.
        if (m_Pot_Left_List[0].activeSelf || m_Pot_Left_List[1].activeSelf || m_Pot_Left_List[2].activeSelf || m_Pot_Left_List[3].activeSelf)
            return;

        // These are independent ifs, and none of them removes the item from the inventory.
        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_moon3"))
        {
            m_Pot_Left_List[0].SetActive(true);
            l_UseBool = true;
        }

        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_sun3"))
        {
            m_Pot_Left_List[1].SetActive(true);
            l_UseBool = true;
        }
        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_tree3"))
        {
            m_Pot_Left_List[2].SetActive(true);
            l_UseBool = true;
        }
        // The sound and the item-sprite call run only when one of the three beakers matched.
        if (l_UseBool)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(),true);
        }

        // SolutionCheck runs only when both sides hold one of the three beakers; for example a
        // left moon with an empty right pot does nothing yet.
        if (m_Pot_Left_List[0].activeSelf || m_Pot_Left_List[1].activeSelf || m_Pot_Left_List[2].activeSelf)
        {
            if (m_Pot_Right_List[0].activeSelf || m_Pot_Right_List[1].activeSelf || m_Pot_Right_List[2].activeSelf)
            {
                SolutionCheck();
            }
        }
    }
    public void Use_Right_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        bool l_UseBool = false;

        // Mirror of the left-side guard: a right pot that already shows anything, including index
        // 3, takes no more items.
        if (m_Pot_Right_List[0].activeSelf || m_Pot_Right_List[1].activeSelf || m_Pot_Right_List[2].activeSelf || m_Pot_Right_List[3].activeSelf)
            return;

        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_moon3"))
        {
            m_Pot_Right_List[0].SetActive(true);
            l_UseBool = true;
        }

        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_sun3"))
        {
            m_Pot_Right_List[1].SetActive(true);
            l_UseBool = true;
        }
        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_tree3"))
        {
            m_Pot_Right_List[2].SetActive(true);
            l_UseBool = true;
        }

        if (l_UseBool)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
        }

        // Same both-sides test as in Use_Left_Item, so SolutionCheck runs whichever side is filled
        // last.
        if (m_Pot_Left_List[0].activeSelf || m_Pot_Left_List[1].activeSelf || m_Pot_Left_List[2].activeSelf)
        {
            if (m_Pot_Right_List[0].activeSelf || m_Pot_Right_List[1].activeSelf || m_Pot_Right_List[2].activeSelf)
            {
                SolutionCheck();
            }
        }
    }

    public void SolutionCheck()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        bool l_Success = false;

        // Only a crosswise moon/sun pair passes. A left sun [1] with a right moon [0] succeeds,
        // while moon with moon or any pair with a tree fails.
        if ((m_Pot_Left_List[0].activeSelf && m_Pot_Right_List[1].activeSelf)
            || (m_Pot_Left_List[1].activeSelf && m_Pot_Right_List[0].activeSelf))
        {
            l_Success = true;
        }

        if (l_Success)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_IsSuccess = true;
            StartCoroutine("SuccessLoop");
        }
        else
        {
            // On failure the lock blocks all three entry points until FailEnd clears it a second
            // later.
            Common.Shared.m_isPopupAni = true;
            Invoke("FailEnd", 1.0f);
        }
    }
    void FailEnd()
    {
        Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }
    /// <summary>
    /// Hides the six beaker objects, shows both index-3 objects and fades them out, then shows the
    /// open lid. It holds the lock from start to SuccessEnd.
    /// </summary>
    IEnumerator SuccessLoop()
    {
        Common.Shared.m_isPopupAni = true;
        m_Pot_Left_List[0].SetActive(false);
        m_Pot_Left_List[1].SetActive(false);
        m_Pot_Left_List[2].SetActive(false);
        m_Pot_Right_List[0].SetActive(false);
        m_Pot_Right_List[1].SetActive(false);
        m_Pot_Right_List[2].SetActive(false);
        m_Pot_Left_List[3].SetActive(true);
        m_Pot_Right_List[3].SetActive(true);

        // The first yield comes before the first colour update. Alpha is 1 lerped toward 0 by the
        // curve at elapsed/1.66; with a linear curve, 0.83 s would give alpha 0.5.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_Pot_Left_List[3].GetComponent<UI2DSprite>().color
                = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_Pot_Right_List[3].GetComponent<UI2DSprite>().color
                = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        // The timer is reset so a later run starts from zero, and both sprites go back to opaque
        // white.
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        m_Pot_Left_List[3].GetComponent<UI2DSprite>().color = new Color(1, 1, 1, 1);
        m_Pot_Right_List[3].GetComponent<UI2DSprite>().color = new Color(1, 1, 1, 1);

        m_Close.SetActive(false);
        m_Open.SetActive(true);
        // The lock stays set for one more second, until SuccessEnd releases it and reports result
        // 0.
        Common.Shared.m_isPopupAni = true;
        Invoke("SuccessEnd", 1.0f);
    }

    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
    }

    /// <summary>
    /// Reports result 1 without any guard.
    /// </summary>
    public void Get_Item()
    {
        m_SuccessFunc(1);
    }
}
