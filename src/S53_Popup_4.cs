/*
 * Advances a pot through three stages using items: the sun beaker shows stage 0 when no stage is
 * shown, the moon beaker turns stage 0 into stage 1, and the tree beaker turns stage 1 into stage
 * 2 and disables _collider2d so the pot takes no more items. Any step plays a sound and shows the
 * used item's sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;
using Common = COMMON.Common;

public class S53_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private Collider2D
        _collider2d;
    [SerializeField] private List<GameObject> m_PotList = new List<GameObject>();

    public void Use_Item()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        bool IsOK = false;
        
        if (!m_PotList[0].activeSelf && !m_PotList[1].activeSelf && !m_PotList[2].activeSelf && Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_sun3"))
        {
            m_PotList[0].SetActive(true);
            IsOK = true;
        }

        if (m_PotList[0].activeSelf && Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_moon3"))
        {
            m_PotList[0].SetActive(false);
            m_PotList[1].SetActive(true);
            IsOK = true;
        }

        if (m_PotList[1].activeSelf && Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_tree3"))
        {
            _collider2d.enabled = false;
            m_PotList[1].SetActive(false);
            m_PotList[2].SetActive(true);
            IsOK = true;
        }

        if (IsOK)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
        }
    }
}
