/*
 * Removes four soil layers with the shovel item, one per IsCanFind call while the shovel is in
 * use. Each layer's soil object is hidden and its dust object shown. After the fourth layer the
 * hidden item's collider is enabled so the item can be picked.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// class : S43_Soil
/// Desc : 삽으로 흙을 모두 파내면 숨겨진 아이템이 나타나는 클래스
/// </summary>
public class S43_Soil : Obj_ExistHidedItem
{
    [SerializeField]
    private Collider2D m_Item;

    /// <summary>
    /// Number of layers removed, from 0 to 4. It indexes m_SoilList and m_DustList, so each needs
    /// four entries.
    /// </summary>
    private int m_Count = 0;

    [SerializeField]
    private List<GameObject> m_SoilList = new List<GameObject>();

    [SerializeField]
    private List<GameObject> m_DustList = new List<GameObject>();

    /// <summary>
    /// Desc : 발견 가능한지 체크
    /// </summary>
    protected override bool IsCanFind()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return false;
        }
        if (m_Count < 4 && Inventory.Shared.IsUsingItem("c4_s7_item_shovel"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);
            m_SoilList[m_Count].SetActive(false);
            m_DustList[m_Count].SetActive(true);
            m_Count++;
            if (m_Count == 4)
            {
                m_Item.enabled = true;
            }
        }
        // Returns true even when nothing was dug. It returns false only while a popup animation is
        // running.
        return true;
    }

    public void Push_Button()
    {

    }

    public void Release_Button()
    {

    }

    public override void Find()
    {
        if (IsCanFind())
        {

        }
    }

    public override void FindPress()
    {
        Push_Button();
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Release_Button();
        }
    }
}
