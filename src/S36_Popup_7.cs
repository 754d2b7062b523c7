/*
 * Three battery slots, each filled by using its matching battery item, which is consumed. Filling
 * a slot shows its battery object and disables that slot's collider. Once all three battery
 * objects are active, a sound starts, its index is stored, and success 0 is reported. Taking a
 * battery out re-enables its slot's collider, stops the stored sound and reports 1, so batteries
 * can be removed and refilled repeatedly.
 */
using UnityEngine;
using COMMON;

public class S36_Popup_7 : UI_Popup_Base
{
    [SerializeField] private Obj_Item m_Battery_1;
    [SerializeField] private Collider2D m_Battery_1_Collider;

    [SerializeField] private Obj_Item m_Battery_2;
    [SerializeField] private Collider2D m_Battery_2_Collider;

    [SerializeField] private Obj_Item m_Battery_3;
    [SerializeField] private Collider2D m_Battery_3_Collider;

    /// <summary>
    /// Index of the sound started when all three batteries are in; the Get_Battery methods pass it
    /// to stop that sound. It stays 0 until all three are first placed.
    /// </summary>
    private int m_SoundIndex = 0;

    public void Use_Battery_1()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_battery_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // Activation happens before the check below, which reads activeSelf, so this battery
            // already counts as placed.
            m_Battery_1.gameObject.SetActive(true);
            m_Battery_1_Collider.enabled = false;
            m_Battery_1.Reset_Item();

            // Whichever battery is placed last, in any order, triggers completion; Use_Battery_2
            // and Use_Battery_3 repeat this same check.
            if (m_Battery_1.gameObject.activeSelf && m_Battery_2.gameObject.activeSelf && m_Battery_3.gameObject.activeSelf)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s2_01);
                m_SoundIndex = SoundManager.GetInstance().Get_SE_Index();
                m_SuccessFunc.Invoke(0);
            }
        }
    }

    /// <summary>
    /// Only the slot's collider, the sound and the report change here; the battery object itself is
    /// not touched by this method.
    /// </summary>
    public void Get_Battery_1()
    {
        m_Battery_1_Collider.enabled = true;

        // Uses the index stored at completion; if all three were never in, the value is still 0.
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(m_SoundIndex);

        m_SuccessFunc.Invoke(1);
    }

    public void Use_Battery_2()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_battery_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Battery_2.gameObject.SetActive(true);
            m_Battery_2_Collider.enabled = false;
            m_Battery_2.Reset_Item();

            // Same completion test as for battery 1, run after this battery is activated.
            if (m_Battery_1.gameObject.activeSelf && m_Battery_2.gameObject.activeSelf && m_Battery_3.gameObject.activeSelf)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s2_01);
                m_SoundIndex = SoundManager.GetInstance().Get_SE_Index();
                m_SuccessFunc.Invoke(0);
            }
        }
    }

    public void Get_Battery_2()
    {
        m_Battery_2_Collider.enabled = true;

        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(m_SoundIndex);

        m_SuccessFunc.Invoke(1);
    }

    public void Use_Battery_3()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c3_s8_item_battery_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Battery_3.gameObject.SetActive(true);
            m_Battery_3_Collider.enabled = false;
            m_Battery_3.Reset_Item();

            // Same completion test, run after battery 3 is activated.
            if (m_Battery_1.gameObject.activeSelf && m_Battery_2.gameObject.activeSelf && m_Battery_3.gameObject.activeSelf)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s2_01);
                m_SoundIndex = SoundManager.GetInstance().Get_SE_Index();
                m_SuccessFunc.Invoke(0);
            }
        }
    }

    public void Get_Battery_3()
    {
        m_Battery_3_Collider.enabled = true;

        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(m_SoundIndex);

        m_SuccessFunc.Invoke(1);
    }
}
