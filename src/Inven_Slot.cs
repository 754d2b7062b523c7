/*
 * One inventory slot. Its state lives on its icon: the child icon's object name holds the item
 * name, or "Empty" when the slot is free, and its sprite comes from InGame_DataList. m_isSelect is
 * cleared whenever the slot is filled or emptied. Taps are forwarded to Inventory by index unless
 * a popup animation is running.
 */
using UnityEngine;
using COMMON;

public class Inven_Slot : MonoBehaviour
{
    [HideInInspector]
    public int m_SlotIndex;

    private UI2DSprite m_ItemIcon;

    public bool m_isSelect;

	// Use this for initialization
	void Start ()
    {
        Get_ItemIcon();
	}

    /// <summary>
    /// Looked up lazily so that calls arriving before Start still find the icon, at child 0 of
    /// child 0.
    /// </summary>
    private void Get_ItemIcon()
    {
        if (m_ItemIcon == null) //20181113 nullCheck// 
        {
            m_ItemIcon = transform.GetChild(0).GetChild(0).GetComponent<UI2DSprite>();
        }
    }

    public void Set_Item(string _itemName)
    {
        Get_ItemIcon();
        m_isSelect = false;
        m_ItemIcon.gameObject.SetActive(true);
        m_ItemIcon.sprite2D = InGame_DataList.GetInstance().Get_InvenItem(_itemName);
        m_ItemIcon.name = _itemName;
    }

    public bool Get_IsEmpty()
    {
        Get_ItemIcon(); // 20181113 nullCheck//
        // Emptiness is judged only by the icon object's name, so the name must stay in step with
        // Set_Item and Set_Empty.
        return m_ItemIcon.name.Equals("Empty");
    }

    public void Set_Empty()
    {
        Get_ItemIcon();
        m_isSelect = false;
        m_ItemIcon.gameObject.SetActive(false);
        m_ItemIcon.name = "Empty";
    }
    public void Select_Item()
    {
        if (Common.Shared.m_isPopupAni)
        {
            return;
        }

        Inventory.Shared.SelectItem(m_SlotIndex);
    }

    public void UnSelect_Item()
    {
        m_isSelect = false;
    }

    public string Get_ItemName()
    {
        Get_ItemIcon();
        return m_ItemIcon.name;
    }

}
