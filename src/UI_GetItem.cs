/*
 * Shows acquired items and adds them to the Inventory, driving Show and Hide triggers on the
 * attached Animator. A close collider is enabled 0.3 seconds after an item is received.
 * Set_Get_ItemEnd ends the display and lifts the TouchController no-touch block 0.33 seconds
 * later. m_isInven routes that end call: inventory mode steps through a queued name list one item
 * per call, and otherwise the display is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using COMMON;

public class UI_GetItem : MonoBehaviour
{
    [SerializeField] private UI2DSprite m_Image;
    [SerializeField] private SkeletonAnimation m_SpineItemGet_InvenButton;

    [SerializeField] BoxCollider2D m_Collider;
    [SerializeField] BoxCollider2D m_CloseCollider;

    Animator m_Animator;
    [SerializeField] private Inventory m_Inventory;

    bool m_isInven = false;
    int m_itemNameListIndex = 0;
    List<string> m_itemNameList = new List<string>();

    private static UI_GetItem instance = null;
    public static UI_GetItem GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(UI_GetItem)) as UI_GetItem;

            if (null == instance)
                Debug.LogError("Singleton Error");
        }

        return instance;
    }

    // Use this for initialization
    void Start()
    {
        // The Animator is fetched in Start, so the End methods rely on Start having run.
        m_Animator = GetComponent<Animator>();
    }

    public void Set_Get_Item(string _itemName)
    {
        m_isInven = false;

        m_Inventory.Add_Item(_itemName);

        Invoke("Enable_CloseCollider", 0.3f);
    }

    void Enable_CloseCollider()
    {
        m_CloseCollider.enabled = true;
    }

    void Disable_Collider()
    {
        TouchController.GetInstance().IsNoTouch = false;
    }

    public void Set_Get_ItemEnd()
    {
        if (m_isInven)
        {
            Set_Get_InvenItemEnd();
        }
        else
        {
            m_Animator.SetTrigger("Hide");
            m_Collider.enabled = false;
            m_CloseCollider.enabled = false;
        }

        // This runs in both branches, so the touch block set by Set_Get_SecretItem is lifted 0.33
        // seconds after any end call.
        Invoke("Disable_Collider", 0.33f);
    }

    public void Set_Get_InvenItem(string _itemName)
    {
        m_isInven = true;

        m_Inventory.Add_Item(_itemName);

        Invoke("Enable_CloseCollider", 0.3f);
    }

    public void Set_Get_InvenItem(List<string> _itemNameList)
    {
        // Clear empties the previously held list before the field is pointed at the caller's list.
        m_itemNameList.Clear();
        m_itemNameListIndex = 0;

        m_itemNameList = _itemNameList;

        m_isInven = true;

        // Adds every name at once and leaves the index at Count. The Clear on exhaustion then also
        // empties the caller's list, so a following Set_Get_InvenItemEnd takes the hide branch.
        while (true)
        {
            if (m_itemNameList.Count > 0 && m_itemNameListIndex <= (m_itemNameList.Count - 1))
            {
                m_Inventory.Add_Item(m_itemNameList[m_itemNameListIndex]);
                m_itemNameListIndex++;
            }
            else
            {
                m_itemNameList.Clear();
                break;
            }
        }
    }

    public void Set_Get_InvenItemEnd()
    {
        if (m_itemNameList.Count > 0 && m_itemNameListIndex <= (m_itemNameList.Count - 1))
        {
            // Shows the next queued item at its texture size, adds it, advances the index, and
            // re-arms the close collider after 0.3 seconds; an empty or exhausted list hides the
            // display instead.
            m_Image.sprite2D = InGame_DataList.GetInstance().Get_ObservItem(m_itemNameList[m_itemNameListIndex]);
            m_Image.width = (int)m_Image.sprite2D.textureRect.width;
            m_Image.height = (int)m_Image.sprite2D.textureRect.height;
            m_Animator.SetTrigger("Show");
            m_Inventory.Add_Item(m_itemNameList[m_itemNameListIndex]);

            m_itemNameListIndex++;
            m_CloseCollider.enabled = false;
            Invoke("Enable_CloseCollider", 0.3f);
        }
        else
        {
            m_Animator.SetTrigger("Hide");
            m_Collider.enabled = false;
            m_CloseCollider.enabled = false;

            m_itemNameList.Clear();
        }
    }

    public void Set_Get_SecretItem(string _itemName, int _secrectIndex)
    {
        // Blocks touch input until Disable_Collider runs from Set_Get_ItemEnd.
        TouchController.GetInstance().IsNoTouch = true;

        Invoke("Enable_CloseCollider", 0.3f);
    }

    public void Set_Get_SecretItemEnd()
    {
    }
}
