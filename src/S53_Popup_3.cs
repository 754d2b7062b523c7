/*
 * Drives an oven popup where a beaker item is placed inside, the cover is closed, and a fire fade
 * turns the placed beaker into its heated version. m_BeakerOffList and m_BeakerOnList are parallel
 * lists of unheated and heated beakers that share indices. Set_Beaker works only while the oven-on
 * object is active. The cover methods toggle colliders and report 0 or 1 through m_SuccessFunc.
 * Closing the cover with a placed beaker starts FireLoop, which holds the shared m_isPopupAni lock
 * while it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using COMMON;
using Common = COMMON.Common;

public class S53_Popup_3 : UI_Popup_Base 
{
    [SerializeField] private GameObject m_OvenOn;
    [SerializeField] private GameObject m_CoverClose;
    [SerializeField] private GameObject m_CoverOpen;
    [SerializeField] private Collider2D m_Beaker_Area;
    [SerializeField] private UI2DSprite m_Fire;
    [SerializeField] private AnimationCurve m_AnimationCurve;
    [SerializeField] private List<Obj_Item> m_BeakerOffList = new List<Obj_Item>();
    [SerializeField] private List<Obj_Item> m_BeakerOnList = new List<Obj_Item>();

    /// <summary>
    /// Fade length in seconds and elapsed time for FireLoop; both return to these values when a run
    /// ends.
    /// </summary>
    private float m_ErrorTime = 1.66f;
    private float m_ErrorTimer = 0.0f;

    private void OnEnable()
    {
        // Searches the scene by name each time the popup is enabled, and can only turn the oven
        // on, never off.
        GameObject fire = GameObject.Find("Fire");
        if (fire != null && fire.activeSelf)
            m_OvenOn.SetActive(true);
         
    }

    /// <summary>
    /// Places the unheated beaker that matches the item in use. The checks are exclusive, so at
    /// most one beaker appears per call. Nothing happens while solved, animating or with the oven
    /// off, and an item that matches none stays in the inventory.
    /// </summary>
    public void Set_Beaker()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (!m_OvenOn.activeSelf)
            return;

        bool IsOK = false;

        if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_moon2"))
        {
            m_BeakerOffList[0].gameObject.SetActive(true);
            m_BeakerOffList[0].enabled = false;
            m_BeakerOffList[0].Reset_Item();
            IsOK = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_sun2"))
        {
            m_BeakerOffList[1].gameObject.SetActive(true);
            m_BeakerOffList[1].enabled = false;
            m_BeakerOffList[1].Reset_Item();
            IsOK = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker1_tree2"))
        {
            m_BeakerOffList[2].gameObject.SetActive(true);
            m_BeakerOffList[2].enabled = false;
            m_BeakerOffList[2].Reset_Item();
            IsOK = true;
        }
        else if (Inventory.Shared.IsUsingItem("c5_s6_item_beaker2_black_1"))
        {
            m_BeakerOffList[3].gameObject.SetActive(true);
            m_BeakerOffList[3].enabled = false;
            m_BeakerOffList[3].Reset_Item();
            IsOK = true;
        }

        if (IsOK)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
        }
    }

    /// <summary>
    /// Hides both versions of every beaker; m_BeakerOnList must be at least as long as
    /// m_BeakerOffList.
    /// </summary>
    public void Get_Beaker()
    {
        for (int i = 0; i < m_BeakerOffList.Count; i++)
        {
            m_BeakerOffList[i].gameObject.SetActive(false);
            m_BeakerOnList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gated only by the animation lock, not by m_IsSuccess.
    /// </summary>
    public void Set_Cover_Open()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        m_CoverClose.SetActive(false);
        m_CoverOpen.SetActive(true);
        m_Beaker_Area.enabled = true;

        // Beakers can be touched only while the cover is open; closing it turns these colliders
        // off again.
        for (int i = 0; i < m_BeakerOffList.Count; i++)
        {
            m_BeakerOffList[i].GetComponent<Collider2D>().enabled = true;
            m_BeakerOnList[i].GetComponent<Collider2D>().enabled = true;
        }

        m_SuccessFunc(0);
    }

    public void Set_Cover_Close()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        m_CoverClose.SetActive(true);
        m_CoverOpen.SetActive(false);
        m_Beaker_Area.enabled = false;

        for (int i = 0; i < m_BeakerOffList.Count; i++)
        {
            m_BeakerOffList[i].GetComponent<Collider2D>().enabled = false;
            m_BeakerOnList[i].GetComponent<Collider2D>().enabled = false;
        }

        m_SuccessFunc(1);

        // The fire starts only when the oven is on and at least one unheated beaker is shown.
        if (m_OvenOn.activeSelf)
        {
            if (m_BeakerOffList[0].gameObject.activeSelf || m_BeakerOffList[1].gameObject.activeSelf || m_BeakerOffList[2].gameObject.activeSelf || m_BeakerOffList[3].gameObject.activeSelf)
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
                StartCoroutine("FireLoop");
            }            
        }
    }

    IEnumerator FireLoop()
    {
        Common.Shared.m_isPopupAni = true;
        m_Fire.gameObject.SetActive(true);

        // Alpha follows the curve at elapsed/length; for example, at 0.83 s the curve is read at
        // 0.5, and Color.Lerp clamps the result to 0..1.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_Fire.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        // Resetting the timer lets the next close run the full fade; otherwise the loop would end
        // at once.
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;

        m_Fire.color = new Color(1, 1, 1, 0);
        m_Fire.gameObject.SetActive(false);

        // Only the first placed beaker in list order is swapped for its heated version.
        if (m_BeakerOffList[0].gameObject.activeSelf)
        {
            m_BeakerOffList[0].gameObject.SetActive(false);
            m_BeakerOnList[0].gameObject.SetActive(true);
        }
        else if (m_BeakerOffList[1].gameObject.activeSelf)
        {
            m_BeakerOffList[1].gameObject.SetActive(false);
            m_BeakerOnList[1].gameObject.SetActive(true);
        }
        else if (m_BeakerOffList[2].gameObject.activeSelf)
        {
            m_BeakerOffList[2].gameObject.SetActive(false);
            m_BeakerOnList[2].gameObject.SetActive(true);
        }
        else if (m_BeakerOffList[3].gameObject.activeSelf)
        {
            m_BeakerOffList[3].gameObject.SetActive(false);
            m_BeakerOnList[3].gameObject.SetActive(true);
        }

        Common.Shared.m_isPopupAni = false;
    }

    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;

        AndroidButton_Manager.GetInstance().PopState();
        m_SuccessFunc(0);
    }
}
