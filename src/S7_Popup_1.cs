/*
 * A three-cut pad puzzle with five pads, each accepting a cut only while the nipper item is in
 * use. A cut swaps that pad's off sprite for its on sprite. The third cut runs SolutionCheck. The
 * right three pads show the open screen, report success and close the popup after a second. Any
 * other set fades the error screen and then shows game over. The shared m_isPopupAni lock keeps
 * guarded input out from the check until the ending finishes.
 */
using COMMON;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class S7_Popup_1 : UI_Popup_Base
{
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

    private float m_ErrorTime = 0.8f;
    private float m_ErrorTimer = 0.0f;

    /// <summary>
    /// Accepts a cut at zero-based _index (Touch_NumPad_1 to _5 send 0 to 4) while fewer than three
    /// cuts have been made. Nothing resets m_NumListIndex, so the third cut decides the outcome.
    /// </summary>
    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        if (m_NumListIndex + 1 <= 3)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

            m_ButtonOffList[_index].SetActive(false);
            m_ButtonOnList[_index].SetActive(true);

            m_NumListIndex++;

            if (m_NumListIndex == 3)
                SolutionCheck();
        }

    }

    public void Touch_NumPad_1()
    {
        // Each handler requires the nipper, shows its use sprite at the touch, then forwards its
        // pad index.
        if (Inventory.Shared.IsUsingItem("c1_s13_item_nipper"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(0);
        }
    }

    public void Touch_NumPad_2()
    {

        if (Inventory.Shared.IsUsingItem("c1_s13_item_nipper"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(1);
        }
    }

    public void Touch_NumPad_3()
    {

        if (Inventory.Shared.IsUsingItem("c1_s13_item_nipper"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(2);
        }
    }

    public void Touch_NumPad_4()
    {
        if (Inventory.Shared.IsUsingItem("c1_s13_item_nipper"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(3);
        }
    }

    public void Touch_NumPad_5()
    {
        if (Inventory.Shared.IsUsingItem("c1_s13_item_nipper"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Set_Num(4);
        }
    }

    private void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = false;

        // The answer is pads 1, 3 and 4 (indices 0, 2 and 3). With only three cuts allowed, each
        // must land on one of these.
        if (m_ButtonOnList[0].activeSelf && m_ButtonOnList[2].activeSelf && m_ButtonOnList[3].activeSelf)
        {
            isSuccess = true;
        }

        // The lock is set before branching, so guarded input is ignored during the success delay
        // or the fade.
        COMMON.Common.Shared.m_isPopupAni = true;

        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

            m_ScreenError.gameObject.SetActive(false);
            m_ScreenOpen.SetActive(true); 
            m_SuccessFunc(0);

            Invoke("SuccessEnd", 1.0f);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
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
    /// Fades the error sprite from opaque to clear white along m_AnimationCurve, sampled at
    /// elapsed/0.8 each frame before deltaTime is added. Once elapsed passes 0.8, the timers are
    /// reset, the sprite is reactivated, the lock is released and game over is shown.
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

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
        m_ScreenError.gameObject.SetActive(true);

        COMMON.Common.Shared.m_isPopupAni = false;

        InGame_GameOver.GetInstance().Show_GameOver();
    }

}
