/*
 * A three-cut pad puzzle in a popup. Each of the seven pads reacts only while the knife item is in
 * use, and an accepted cut swaps that pad's off sprite for its on sprite. The third cut runs
 * SolutionCheck. A match shows the open screen, reports success through the base callback and
 * closes the popup a second later. A miss fades the error screen and then shows game over. The
 * shared m_isPopupAni lock keeps guarded input out from the check until either ending finishes.
 */
using COMMON;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class S14_Popup_5 : UI_Popup_Base
{
    /// <summary>
    /// Counts accepted cuts from 0 to 3. Nothing here resets it, so the third cut decides the
    /// outcome.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField]
    private List<GameObject> m_ButtonOffList = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ButtonOnList = new List<GameObject>();
    [SerializeField]
    private UI2DSprite m_ScreenError = null;
    [SerializeField]
    private GameObject m_ScreenOpen = null;
    [SerializeField]
    private AnimationCurve m_AnimationCurve = null;

    /// <summary>
    /// Sets the fade length in seconds, and the elapsed time inside it. ErrorLoop restores both to
    /// 0.8 and 0 after the fade.
    /// </summary>
    private float m_ErrorTime = 0.8f;
    private float m_ErrorTimer = 0.0f;

    /// <summary>
    /// Accepts a cut on the pad at _index (0 to 6, sent by Touch_NumPad_1 to _7) while fewer than
    /// three cuts have been made. The third accepted cut calls SolutionCheck at once.
    /// </summary>
    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        if (m_NumListIndex + 1 <= 3)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);

            m_ButtonOffList[_index].SetActive(false);
            m_ButtonOnList[_index].SetActive(true);

            m_NumListIndex++;

            if (m_NumListIndex == 3)
                SolutionCheck();
        }

    }

    public void Touch_NumPad_1()
    {
        // Every pad handler first checks for the knife item, then shows the item's use sprite at
        // the touch, then passes its zero-based pad index to Set_Num.
        if(Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(0);
        }
    }

    public void Touch_NumPad_2()
    {
        if (Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(1);
        }
    }

    public void Touch_NumPad_3()
    {
        if (Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(2);
        }
    }

    public void Touch_NumPad_4()
    {
        if (Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(3);
        }
    }

    public void Touch_NumPad_5()
    {
        if (Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(4);
        }
    }

    public void Touch_NumPad_6()
    {
        if (Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(5);
        }
    }

    public void Touch_NumPad_7()
    {
        if(Inventory.Shared.IsUsingItem("c1_s14_item_knife2"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(6);
        }
    }
    
    private void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = false;

        // The answer is pads 2, 4 and 7 lit (indices 1, 3 and 6). With only three cuts allowed,
        // each cut must land on one of these.
        if(m_ButtonOnList[1].activeSelf && m_ButtonOnList[3].activeSelf && m_ButtonOnList[6].activeSelf)
        {
            isSuccess = true;
        }

        // The lock is set before branching, so Set_Num and this check ignore touches during the
        // success delay or the error fade.
        COMMON.Common.Shared.m_isPopupAni = true;

        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);

            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true);
            m_SuccessFunc(0);

            // SuccessEnd is invoked by name, so renaming that method also requires changing this
            // string.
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
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_e03);

        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
    }

    /// <summary>
    /// Fades the error sprite from opaque to clear white over m_ErrorTime, shaped by
    /// m_AnimationCurve. The curve is sampled at the elapsed fraction: at 0.4 s of 0.8 it reads
    /// Evaluate(0.5). Each frame uses the time before that frame's deltaTime is added.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenError.color = Color.Lerp(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f),
                                             m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 0.8f;
        m_ErrorTimer = 0.0f;

        // After the fade, the error sprite is reactivated, the lock is released and game over is
        // shown, so a wrong set of cuts ends the attempt.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
        m_ScreenError.gameObject.SetActive(true);

        COMMON.Common.Shared.m_isPopupAni = false;

        InGame_GameOver.GetInstance().Show_GameOver();
    }

}
