/*
 * A burner where three cheese items are placed one per call, each showing its own cheese object
 * and raising a count. The reported result is the count minus one, and the third cheese also
 * reveals m_Key. While the popup is enabled, a looping burner sound plays and the flame sprite
 * cycles.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class S56_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private UI2DSprite m_Fire;
    private int m_FireIndex;
    [SerializeField]
    private GameObject m_Key;
    private int m_CheeseCount;
    [SerializeField]
    private List<Sprite> m_FireSpriteList = new List<Sprite>();
    [SerializeField]
    private List<GameObject> m_CheeseList = new List<GameObject>();

    /// <summary>
    /// The burner sound and the flame animation start on each enable; the sound's index is stored
    /// as the loop index so OnDisable can stop that same sound. The flame cycles three sprites
    /// every 0.5 s, so each full cycle takes 1.5 s and m_FireSpriteList needs at least 3 entries.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine("Loop");
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);

        int l_LoopIndex = SoundManager.GetInstance().Get_SE_Index();
        SoundManager.GetInstance().Set_LoopIndex(l_LoopIndex);
    }

    /// <summary>
    /// Stops the looping sound by the index that OnEnable stored in SoundManager.
    /// </summary>
    private void OnDisable()
    {
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_LoopIndex());
    }

    IEnumerator Loop()
    {
        WaitForSeconds _WaitForSeconds = new WaitForSeconds(0.5f);
        while (true)
        {
            yield return _WaitForSeconds;
            // m_FireIndex is not reset on enable, so the cycle 0, 1, 2, 0 resumes wherever it left
            // off.
            m_Fire.sprite2D = m_FireSpriteList[m_FireIndex];
            m_FireIndex++;
            if (m_FireIndex > 2)
                m_FireIndex = 0;
        }
    }
    public void Use_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        // The else-if chain places at most one cheese per call.
        if(Inventory.Shared.IsUsingItem("c6_s3_item_cheese_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_CheeseList[0].SetActive(true);
            m_CheeseCount++;
        }
        else if(Inventory.Shared.IsUsingItem("c6_s3_item_cheese_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_CheeseList[1].SetActive(true);
            m_CheeseCount++;
        }
        else if (Inventory.Shared.IsUsingItem("c6_s3_item_cheese_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_CheeseList[2].SetActive(true);
            m_CheeseCount++;
        }


        // This runs even when no cheese matched. A touch with another item therefore re-reports
        // the current stage (a count of 2 calls m_SuccessFunc(1) again), and a count of 0 reports
        // nothing.
        if (m_CheeseCount == 1)
        {
            m_SuccessFunc(0);
        }
        else if (m_CheeseCount == 2)
        {
            m_SuccessFunc(1);
        }
        else if (m_CheeseCount == 3)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e08);
            m_SuccessFunc(2);
            m_Key.SetActive(true);
        }
    }
}
