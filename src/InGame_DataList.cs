/*
 * Holds per-stage item data for the scene. Start loads the current stage's combine and dismantle
 * rules from XmlManager, builds a name-to-index map over the inventory sprites and grants
 * stage-specific starting items. Other code then looks up item sprites by name and asks which item
 * two or more items combine into, or what an item dismantles into.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class InGame_DataList : MonoBehaviour
{
	private static InGame_DataList instance = null;

	private DataManager m_DataManager;
	private Inventory m_Inventory;
	private XmlManager m_XmlManager;

	[SerializeField] private List<Sprite> m_InvenItemList = new List<Sprite>();
	[SerializeField] private List<Sprite> m_ObservItemList = new List<Sprite>();
	/// <summary>
	/// Maps each inventory sprite's name to its index; m_ObservItemList is read with the same
	/// index, so both lists must be kept in the same order.
	/// </summary>
	private Dictionary<string, int> m_ItemIndexList = new Dictionary<string, int>();
	private List<ItemData.CombineData> combineData_list = new List<ItemData.CombineData>();
	private Dictionary<string, ItemData.DismantleData> dismantleData_dic = new Dictionary<string, ItemData.DismantleData>();

	void OnDestroy()
	{
		instance = null;
	}

	public static InGame_DataList GetInstance()
	{
		if (!instance)
		{
			instance = FindObjectOfType(typeof(InGame_DataList)) as InGame_DataList;
			if (!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}

	private void Start()
	{
		if (m_DataManager == null)
		{
			m_DataManager = DataManager.Shard;
		}
		if (m_Inventory == null)
		{
			m_Inventory = Inventory.Shared;
		}
		if (m_XmlManager == null)
		{
			m_XmlManager = XmlManager.GetInstance();
		}

		// LoadData reads m_XmlManager, so calling it before Start would hit a null reference.
		LoadData();

		for (int i = 0; i < m_InvenItemList.Count; i++)
		{
			// Dictionary.Add throws if two sprites share a name.
			m_ItemIndexList.Add(m_InvenItemList[i].name, i);
		}

		// Stages 19 and 62 begin with fixed items already in the inventory.
		if (InGameManager.CurStage == 19) {
			Inventory.Shared.Add_Item ("c2_s8_item_coin_0938");
			Inventory.Shared.Add_Item("c2_s8_item_coin_3273");
			Inventory.Shared.Add_Item("c2_s8_item_coin_5729");
			Inventory.Shared.Add_Item("c2_s8_item_coin_7279");
			Inventory.Shared.Add_Item("c2_s8_item_coin_9041");
			Inventory.Shared.Add_Item("c2_s8_item_coin");
		}
		if (InGameManager.CurStage == 62)
		{ 
			Inventory.Shared.Add_Item("c6_s9_item_web_fly1");
		}
	}

	public Sprite Get_InvenItem(string _itemName)
	{
		// An unknown name throws KeyNotFoundException.
		return m_InvenItemList[m_ItemIndexList[_itemName]];
	}

	public Sprite Get_ObservItem(string _itemName)
	{
		return m_ObservItemList[m_ItemIndexList[_itemName]];
	}

	public string GetCombineData_resultItem(params string[] itemNames)
	{
		// Returns the first rule, in load order, whose needItems string contains every given name
		// as a substring, provided at least two names were given. If needItems holds names A and
		// B, the call (A, B) matches, while (A) alone returns empty.
		for (int i = 0; i < combineData_list.Count; ++i)
		{
			int count = 0;
			string needItems = combineData_list[i].needItems;
			for (int j = 0; j < itemNames.Length; ++j)
			{
				if (needItems.Contains(itemNames[j]))
				{
					++count;
				}
			}

			if (itemNames.Length >= 2 && count == itemNames.Length)
			{
				return combineData_list[i].name;
			}
		}

		return string.Empty;
	}

	public bool IsExistDismantleData(string itemName)
    {
		return dismantleData_dic.ContainsKey(itemName);
    }

	public string GetDismantleData_resultItem(string itemName)
    {
		if (dismantleData_dic.ContainsKey(itemName))
        {
			return dismantleData_dic[itemName].data;
        }

		return string.Empty;
    }

	public void LoadData()
	{
		combineData_list.Clear();
		dismantleData_dic.Clear();

		StringBuilder insertPath = new StringBuilder();
		insertPath.Append("Stage_");
		insertPath.Append(InGameManager.CurStage.ToString());
		// Builds a path such as Stage_19/CombineData, then reads the Name and NeedItem fields of
		// each indexed entry.
		insertPath.Append("/CombineData");
		int combineDataCount = m_XmlManager.GetItemDataCount(insertPath.ToString());
		for (int i = 0; i < combineDataCount; ++i)
        {
			ItemData.CombineData combineData = new ItemData.CombineData();
			combineData.name = m_XmlManager.LoadItemDataByIndex(insertPath.ToString(), i, "Name");
			combineData.needItems = m_XmlManager.LoadItemDataByIndex(insertPath.ToString(), i, "NeedItem");
			combineData_list.Add(combineData);
        }

		// Clears and reuses the builder for the Stage_<CurStage>/DismantleData path; entries are
		// keyed by Name, so a repeated Name throws on Add.
		insertPath.Remove(0, insertPath.Length);
		insertPath.Append("Stage_");
		insertPath.Append(InGameManager.CurStage.ToString());
		insertPath.Append("/DismantleData");
		int dismantleDataCount = m_XmlManager.GetItemDataCount(insertPath.ToString());
		for (int i = 0; i < dismantleDataCount; ++i)
        {
			ItemData.DismantleData dismantleData = new ItemData.DismantleData();
			dismantleData.data = m_XmlManager.LoadItemDataByIndex(insertPath.ToString(), i, "ResultItem");
			dismantleData_dic.Add(m_XmlManager.LoadItemDataByIndex(insertPath.ToString(), i, "Name"), dismantleData);
        }
	}
}
