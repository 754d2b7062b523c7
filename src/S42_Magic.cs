/*
 * Records the order in which five potion items are poured and judges it after the fifth. Each
 * pour, taken through IsCanFind, consumes the item in use, shows its colour layer and writes a
 * code into the next slot of m_PourOrder: potion_1 writes 0, potion_5 writes 1, potion_3 writes 2,
 * potion_2 writes 3 and potion_4 writes 4. SuccessCheck then hides the colour layers and shows
 * m_Success only for the order 0, 1, 2, 3, 4, that is potions 1, 5, 3, 2, 4, and m_Fail otherwise.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S42_Magic : Obj_ExistHidedItem
{
	[SerializeField]
	private GameObject m_R;

	[SerializeField]
	private GameObject m_G;

	[SerializeField]
	private GameObject m_B;

	[SerializeField]
	private GameObject m_Y;

	[SerializeField]
	private GameObject m_P;

	[SerializeField]
	private GameObject m_Fail;

	[SerializeField]
	private GameObject m_Success;

	/// <summary>
	/// Next free slot in m_PourOrder, moved past the end once the check has run; it has no upper
	/// guard, so a sixth potion after five would index out of range.
	/// </summary>
	private int m_PourCount;

	/// <summary>
	/// Five slots, one per pour in sequence; -1 marks a slot not yet poured.
	/// </summary>
	private List<int> m_PourOrder = new List<int>();

	private void Start()
	{
		m_PourOrder.Add(-1);
		m_PourOrder.Add(-1);
		m_PourOrder.Add(-1);
		m_PourOrder.Add(-1);
		m_PourOrder.Add(-1);
	}

	protected override bool IsCanFind()
	{
		if (Common.Shared.m_isPopupAni)
		{
			return false;
		}
		// Only one potion is taken per tap, through the first matching branch; a tap with no
		// potion in use changes nothing but still returns true.
		if (Inventory.Shared.IsUsingItem("c4_s6_item_potion_1"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_R.SetActive(true);
			// Example: pouring potion_3 first writes 2 into slot 0, which already fails the check.
			m_PourOrder[m_PourCount] = 0;
			m_PourCount++;
		}
		else if (Inventory.Shared.IsUsingItem("c4_s6_item_potion_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_B.SetActive(true);
			m_PourOrder[m_PourCount] = 3;
			m_PourCount++;
		}
		else if (Inventory.Shared.IsUsingItem("c4_s6_item_potion_3"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_G.SetActive(true);
			m_PourOrder[m_PourCount] = 2;
			m_PourCount++;
		}
		else if (Inventory.Shared.IsUsingItem("c4_s6_item_potion_4"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_P.SetActive(true);
			m_PourOrder[m_PourCount] = 4;
			m_PourCount++;
		}
		else if (Inventory.Shared.IsUsingItem("c4_s6_item_potion_5"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Y.SetActive(true);
			m_PourOrder[m_PourCount] = 1;
			m_PourCount++;
		}
		// The check fires only once, as the fifth potion is poured, not earlier or later.
		if (m_PourCount == 5)
		{
			SuccessCheck();
			m_PourCount++;
		}
		return true;
	}

	public void SuccessCheck()
	{
		// The colour layers are hidden in both outcomes so only the result object stays visible;
		// both outcomes play the same sound.
		m_R.SetActive(false);
		m_G.SetActive(false);
		m_B.SetActive(false);
		m_Y.SetActive(false);
		m_P.SetActive(false);
		// All five slots are compared, so a single pour out of place gives m_Fail.
		if (m_PourOrder[0] == 0 && m_PourOrder[1] == 1 && m_PourOrder[2] == 2 && m_PourOrder[3] == 3 && m_PourOrder[4] == 4)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
			m_Success.SetActive(true);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
			m_Fail.SetActive(true);
		}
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
