/*
 * Manages the inventory popup: picking up, selecting, combining, dismantling, observing and
 * equipping items. Selection is tracked in three places that must agree: each slot's m_isSelect,
 * m_SelectItemList, and one highlight object per selected slot. Combine and dismantle fire a hide
 * animation and set _isAni and Common.Shared.m_isPopupAni to block other input. One second later
 * they empty the slots, compact them with Sort and pass the results to UI_GetItem. m_UseItem
 * points at the equipped slot, and the inventory button is made nearly transparent while an item
 * is equipped or a pickup animation shows.
 */
using COMMON;
using Spine.Unity;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Inventory : UI_Popup_Base
{
    /// <summary>
    /// The list order gives each slot its index and the order in which Sort fills slots.
    /// </summary>
    public List<Inven_Slot> m_SlotList = new List<Inven_Slot>();

    /// <summary>
    /// One highlight per simultaneous selection, so the count of this list caps how many slots can
    /// be selected at once.
    /// </summary>
    public List<GameObject> m_SelectEffectList = new List<GameObject>();
    public GameObject m_BG_ItemList;
    public GameObject m_Button_Use;
    public GameObject m_Button_Com;
    public GameObject m_Button_Dis;
    public GameObject m_Button_Obs;
    public GameObject m_Button_ObsOn;
    public GameObject m_BG_Observe;
    public SpriteRenderer m_BigSelectItem;

    /// <summary>
    /// Its UIButton colors are switched between alpha 1.0 and 0.01 so that the equipped or
    /// picked-up item image shows in place of the button.
    /// </summary>
    public UI2DSprite m_InvenButtonUI2DSprite;

    public GameObject m_UseItemAni;
    public SpriteRenderer m_UseItemImage;

    public Animator m_GetItemAni;
    public SpriteRenderer m_GetItemImage;

    public SkeletonAnimation m_Effect;

    /// <summary>
    /// The equipped slot, or null. Sort moves it with its item, and it is cleared when its slot is
    /// combined, dismantled or removed.
    /// </summary>
    private Inven_Slot m_UseItem = null;

    /// <summary>
    /// Index of the next free highlight, equal to the number of slots selected since the last
    /// AllUnselectItem.
    /// </summary>
    private int m_SelectEffectIndex = 0;

    [HideInInspector]
    public List<Inven_Slot> m_SelectItemList = new List<Inven_Slot>();

    private static Inventory m_Instance = null;
    public static Inventory Shared
    {
        get
        {
            return m_Instance;
        }
    }

    private StringBuilder m_Sb = new StringBuilder();
    void OnDestroy()
    {
    }

    void Awake()
    {
        m_Instance = this;
        // Gives each slot its index so that Inven_Slot.Select_Item can report it back to
        // SelectItem.
        for (int i = 0; i < m_SlotList.Count; i++)
        {
            m_SlotList[i].m_SlotIndex = i;
        }
    }

    public void Show_Inven()
    {
    }

    public override void Pop_Hide_Popup()
    {
        // Plays the popup sound and goes straight to Hide_Popup_End.
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Big_Popup);
        Hide_Popup_End();
    }

    public override void Show_Popup()
    {
        if (Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Big_Popup);
        // Clears any earlier selection before the panel shows, so the action buttons start hidden.
        AllUnselectItem();

        transform.GetChild(0).gameObject.SetActive(true);
        if(m_PopupAni == null) { //20181112 null check//
            m_PopupAni = GetComponent<Animator>();
        }
        if(m_PopupAni != null) {
            m_PopupAni.SetTrigger("Show");
        }
        AndroidButton_Manager.GetInstance().PushState(gameObject);
        RightTop_Menu.GetInstance().PuzzlePopup_InvenShow();
    }

    /// <summary>
    /// True from a combine or dismantle click until its End method runs; the click handlers ignore
    /// input while it is set.
    /// </summary>
    private bool _isAni = false;
    public override void Hide_Popup_End()
    {
        // Also clears both animation flags, so hiding the panel unblocks input even mid-animation.
        Common.Shared.m_isPopupAni = false;
        _isAni = false;
        transform.GetChild(0).gameObject.SetActive(false);
        RightTop_Menu.GetInstance().PuzzlePopup_InvenHide();

    }

    public void Add_Item(string _itemName)
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemGet);
        // Fills the first empty slot in list order; when no slot is empty, no slot changes.
        for (int i = 0; i < m_SlotList.Count; i++)
        {
            if (m_SlotList[i].Get_IsEmpty())
            {
                m_SlotList[i].Set_Item(_itemName);
                m_SlotList[i].GetComponent<Animator>().SetTrigger("_GetItem");
                break;
            }
        }

        // With the panel open, the slot's own animation plays and input is held for 2 seconds.
        // With it closed, the button is dimmed, the equipped icon hidden and the pickup animation
        // shown on the button for 1 second.
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            Common.Shared.m_isPopupAni = true;
            Invoke("GetItemAniEnd", 2);
        }
        else {
            Common.Shared.m_isPopupAni = true;
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().hover = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().pressed = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().disabledColor = new Color(1.0f, 1.0f, 1.0f, 0.01f);

            m_UseItemAni.SetActive(false);
            m_GetItemAni.gameObject.SetActive(true);
            m_GetItemAni.SetTrigger("_GetItem");
            m_GetItemImage.sprite = InGame_DataList.GetInstance().Get_InvenItem(_itemName);
            m_GetItemImage.name = _itemName;
            Invoke("GetItemAniEnd", 1.0f);
        }
    }

    private void GetItemAniEnd() {
        // An equipped item is still recorded by name, so the button stays dim and its icon is
        // shown again; otherwise the button returns to full opacity.
        if (!m_UseItemImage.name.Equals("Empty"))
        {
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().hover = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().pressed = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().disabledColor = new Color(1.0f, 1.0f, 1.0f, 0.01f);
            m_UseItemAni.SetActive(true);

        }
        else {
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().hover = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().pressed = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            m_InvenButtonUI2DSprite.GetComponent<UIButton>().disabledColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        m_GetItemAni.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
    }

    private bool m_isItemSelect = false;

    public void SelectItem(int _slotNum)
    {
        // Taps on empty slots are ignored.
        if (!m_SlotList[_slotNum].Get_IsEmpty())
        {
            SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
            // With two highlights, for example, selecting A and B sets the index to 2, and a tap
            // on a third slot gives 2 + 1 > 2, which clears every selection.
            if (m_SelectEffectIndex + 1 > m_SelectEffectList.Count)
            {
                AllUnselectItem();
            }
            else if (m_SlotList[_slotNum].m_isSelect)
            {
                AllUnselectItem();
            }
            else
            {
                m_SelectEffectList[m_SelectEffectIndex].SetActive(true);
                m_SlotList[_slotNum].m_isSelect = true;
                m_SelectEffectList[m_SelectEffectIndex].transform.position = m_SlotList[_slotNum].transform.position;

                Add_SelectedItem(m_SlotList[_slotNum]);
                m_isItemSelect = true;
                // Passes true because the slot was just appended, so the list need not be rebuilt
                // from the slot flags.
                Set_ButtonCheck(true);

                m_SelectEffectIndex++;
            }

        }

    }

    /// <summary>
    /// One selected item allows use, dismantle and observe; two or more allow only combine; none
    /// hides all four buttons.
    /// </summary>
    public void Set_ButtonCheck(bool _isSelectItemChecked = false)
    {
        if (!_isSelectItemChecked)
        {
            Get_SelectedItem();
        }
        if (m_SelectItemList.Count == 1)
        {
            m_Button_Use.SetActive(true);
            m_Button_Com.SetActive(false);
            m_Button_Dis.SetActive(true);
            m_Button_Obs.SetActive(true);
        }
        else if (m_SelectItemList.Count > 1)
        {
            m_Button_Use.SetActive(false);
            m_Button_Com.SetActive(true);
            m_Button_Dis.SetActive(false);
            m_Button_Obs.SetActive(false);
        }
        else
        {
            m_Button_Use.SetActive(false);
            m_Button_Com.SetActive(false);
            m_Button_Dis.SetActive(false);
            m_Button_Obs.SetActive(false);
        }
    }

    public void AllUnselectItem()
    {
        m_SelectItemList.Clear();
        m_SelectEffectIndex = 0;
        for (int i = 0; i < m_SelectEffectList.Count; i++)
        {
            m_SelectEffectList[i].SetActive(false);
        }
        for (int i = 0; i < m_SlotList.Count; i++)
        {
            m_SlotList[i].UnSelect_Item();
        }
        // Passing false rebuilds the list from slots that were all just unselected, so it stays
        // empty and every button is hidden.
        Set_ButtonCheck(false);
    }

    public void Set_SelectedItemEmpty()
    {
        // Clears only the list; slot flags and highlights are left as they are.
        m_SelectItemList.Clear();
    }

    /// <summary>
    /// Rebuilds the list in slot order, not in the order of the taps, so recipe lookups receive
    /// names sorted by slot position.
    /// </summary>
    public void Get_SelectedItem()
    {
        m_SelectItemList.Clear();
        for (int i = 0; i < m_SlotList.Count; i++)
        {
            if (m_SlotList[i].m_isSelect)
            {
                m_SelectItemList.Add(m_SlotList[i]);
            }
        }
    }

    public void Add_SelectedItem(Inven_Slot _selectedItem)
    {
        m_SelectItemList.Add(_selectedItem);
    }

    /// <summary>
    /// Kept in a field so that Set_CombineEnd, run one second later by Invoke, can hand it to
    /// UI_GetItem.
    /// </summary>
    private string resultItemName = null;
    public void Click_CombineButton()
    {
        if (_isAni || Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);

        Get_SelectedItem();

        string[] _itemNames = new string[m_SelectItemList.Count];
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            _itemNames[i] = m_SelectItemList[i].Get_ItemName();
        }
        resultItemName = InGame_DataList.GetInstance().GetCombineData_resultItem(_itemNames);
        // An empty result means no recipe matches; the selection is cleared and nothing is
        // consumed.
        if (resultItemName.Equals(string.Empty))
        {
            AllUnselectItem();
            return;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemCom);
        _isAni = true;

        // Only the first two selected slots receive the hide animation.
        m_SelectItemList[0].GetComponent<Animator>().SetTrigger("_HideItem");
        m_SelectItemList[1].GetComponent<Animator>().SetTrigger("_HideItem");
        Common.Shared.m_isPopupAni = true;
        Invoke("Set_CombineEnd", 1);
    }

    private void Set_CombineEnd()
    {
        Common.Shared.m_isPopupAni = false;
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            // A consumed equipped slot is unequipped first, so the button and icon return to
            // normal.
            if (m_UseItem == m_SelectItemList[i])
            {
                CancelUseItem();
                m_UseItem = null;
            }

            //20180713 ADD s3 예외처리//
            switch (InGameManager.CurStage)
            {
                // On stage 3 the cleanser survives as an ingredient, on stage 15 every selected
                // slot is emptied, and on other stages the s10_driver survives.
                case 3:
                    if (!m_SelectItemList[i].Get_ItemName().Equals("item_s3_cleanser"))
                    {
                        m_SelectItemList[i].Set_Empty();
                    }
                    break;
                //20180713 ADD s15 예외처리//
                case 15:
                    m_SelectItemList[i].Set_Empty();
                    break;
                default:
                    if (!m_SelectItemList[i].Get_ItemName().Equals("s10_driver"))
                    {
                        m_SelectItemList[i].Set_Empty();
                    }
                    break;
            }
        }
        Sort();
        UI_GetItem.GetInstance().Set_Get_InvenItem(resultItemName);
        _isAni = false;
    }

    /// <summary>
    /// Compacts items toward the front: each empty slot pulls in the next filled slot after it. For
    /// example, [A, Empty, Empty, B] becomes [A, B, Empty, Empty] at i = 1, and later empty slots
    /// find nothing more to pull.
    /// </summary>
    private void Sort()
    {
        for (int i = 0; i < m_SlotList.Count - 1; i++)
        {
            if (m_SlotList[i].Get_IsEmpty())
            {
                for (int j = i + 1; j < m_SlotList.Count; j++)
                {
                    if (!m_SlotList[j].Get_IsEmpty())
                    {
                        m_SlotList[i].Set_Item(m_SlotList[j].Get_ItemName());
                        m_SlotList[j].Set_Empty();
                        // The equipped item follows its name to the new slot.
                        if (m_UseItem == m_SlotList[j])
                        {
                            m_UseItem = m_SlotList[i];
                        }
                        break;
                    }
                }
            }
        }
        // Set_Item and Set_Empty clear the slot flags but not the highlights or the list, so a
        // full reset keeps the three selection records in step.
        AllUnselectItem();
    }

    private string[] resultItemNames;
    public void Click_DismantleButton()
    {
        if (_isAni || Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        Get_SelectedItem();

        // Only the first selected slot is dismantled.
        string _itemName = m_SelectItemList[0].Get_ItemName();
        if (InGame_DataList.GetInstance().IsExistDismantleData(_itemName))
        {
            // The data gives a comma-separated list, so "a,b" yields two items.
            resultItemNames = InGame_DataList.GetInstance().GetDismantleData_resultItem(_itemName).Split(',');
            if (resultItemNames.Length > 0)
            {
                SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemDis);
                _isAni = true;

                m_SelectItemList[0].GetComponent<Animator>().SetTrigger("_HideItem");
                Common.Shared.m_isPopupAni = true;
                Invoke("Set_DismantleEnd", 1);
            }
        }
        else
        {
            AllUnselectItem();
        }
    }

    private void Set_DismantleEnd()
    {
        Common.Shared.m_isPopupAni = false;
        // Everything that reads m_SelectItemList happens before Sort, because Sort clears that
        // list.
        if (m_UseItem == m_SelectItemList[0])
        {
            CancelUseItem();
            m_UseItem = null;
        }
        m_SelectItemList[0].Set_Empty();
        Sort();
        List<string> _getItemList = new List<string>();
        for (int i = 0; i < resultItemNames.Length; i++)
        {
            _getItemList.Add(resultItemNames[i]);
        }
        if (_getItemList.Count > 0)
        {
            UI_GetItem.GetInstance().Set_Get_InvenItem(_getItemList);
        }
        _isAni = false;
    }

    public bool IsExistUsingItem()
    {
        return m_UseItem == null ? false : true;
    }

    public bool IsUsingItem(string itemName)
    {
        if (IsExistUsingItem())
        {
            return m_UseItem.Get_ItemName().Equals(itemName);
        }

        return false;
    }

    public void RemoveUsingItem()
    {
        CancelUseItem();
        // m_UseItem is dereferenced here, so callers must first check IsExistUsingItem.
        m_UseItem.Set_Empty();
        m_UseItem = null;
        Sort();
    }

    public string Get_UsingItemName()
    {
        if (m_UseItem != null)
        {
            return m_UseItem.Get_ItemName();
        }
        return null;
    }

    public void UseItem(vv_Handler effectHandler)
    {
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            // Equips the first still-selected slot in the list and only then runs the handler,
            // because ShowEquipItem reads m_UseItem; with no selection nothing changes.
            if (m_SelectItemList[i].m_isSelect)
            {
                m_UseItem = m_SelectItemList[i];
                effectHandler();
                break;
            }
        }
    }

    public void Click_UseButton()
    {
        if (_isAni || Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        UseItem(new vv_Handler(ShowEquipItem));
        // Equipping also closes the popup through InGameManager.
        InGameManager.GetInstance().Popup_Close();
    }

    public void Click_ObserveButton() {
        if (_isAni || Common.Shared.m_isPopupAni) {
            return;
        }
        m_BG_ItemList.SetActive(false);
        m_BG_Observe.SetActive(true);
        // Shows the larger observe sprite of the first selected item, then clears the selection so
        // that the action buttons hide.
        m_BigSelectItem.sprite = InGame_DataList.GetInstance().Get_ObservItem(m_SelectItemList[0].Get_ItemName());
        m_Button_ObsOn.SetActive(true);
        AllUnselectItem();
    }

    public void Click_Hide_Observe() {
        m_BG_ItemList.SetActive(true);
        m_BG_Observe.SetActive(false);

        m_Button_ObsOn.SetActive(false);
    }

    void ShowEquipItem()
    {
        // Dims every button state to alpha 0.01 so that the equipped item image shows in its
        // place.
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f, 0.01f);
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().hover = new Color(1.0f, 1.0f, 1.0f, 0.01f);
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().pressed = new Color(1.0f, 1.0f, 1.0f, 0.01f);
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().disabledColor = new Color(1.0f, 1.0f, 1.0f, 0.01f);

        m_UseItemAni.SetActive(true);
        m_UseItemImage.sprite = InGame_DataList.GetInstance().Get_InvenItem(m_UseItem.Get_ItemName());
        // The image's name records the equipped item; GetItemAniEnd reads it to decide whether the
        // button stays dim.
        m_UseItemImage.name = m_UseItem.Get_ItemName();
    }

    void CancelUseItem()
    {
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().hover = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().pressed = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_InvenButtonUI2DSprite.GetComponent<UIButton>().disabledColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        m_UseItemAni.SetActive(false);
        // "Empty" marks that no item is equipped, which GetItemAniEnd checks when a pickup
        // animation ends.
        m_UseItemImage.name = "Empty";
    }

    public override void Popup_Close()
    {
        // The first close leaves the observe view and returns to the item list; only a close from
        // the list view closes the popup.
        if (m_BG_Observe.activeSelf)
        {
            Click_Hide_Observe();
        }
        else
        {
            base.Popup_Close();
        }
    }

}
