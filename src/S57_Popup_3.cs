/*
 * Rebuilds a figure from three inventory items, then takes a nine-press button code. Each
 * Use_Item_* handler consumes its matching held item, shows that part, reports 0, 1 or 2, and
 * calls Set_Check, which reveals the buttons once all three parts are shown. Button presses go
 * through Set_Button, which tracks progress through m_Solution; completing it sets m_IsSuccess,
 * hides the buttons, shows the cover and reports 3.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S57_Popup_3 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Head;

	[SerializeField]
	private GameObject m_Left;

	[SerializeField]
	private GameObject m_Right;

	[SerializeField]
	private GameObject m_ButtonList;

	[SerializeField]
	private GameObject m_Cover;

	/// <summary>
	/// Expected values in press order; each is a button number 1..9, not the zero-based index
	/// passed to Set_Button.
	/// </summary>
	private List<int> m_Solution = new List<int>();

	/// <summary>
	/// Count of consecutive correct presses so far.
	/// </summary>
	private int m_SolutionIndex;

	private void Start()
	{
		m_Solution.Add(2);
		m_Solution.Add(1);
		m_Solution.Add(3);
		m_Solution.Add(9);
		m_Solution.Add(5);
		m_Solution.Add(7);
		m_Solution.Add(6);
		m_Solution.Add(8);
		m_Solution.Add(4);
	}

	public void Use_Item_Head()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Only the held item named here is accepted; any other item leaves everything unchanged.
		if (Inventory.Shared.IsUsingItem("c6_s4_item_bot_1"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			m_Head.SetActive(true);
			m_SuccessFunc(0);
			Set_Check();
		}
	}

	public void Use_Item_Left()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (Inventory.Shared.IsUsingItem("c6_s4_item_bot_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			m_Left.SetActive(true);
			m_SuccessFunc(1);
			Set_Check();
		}
	}

	public void Use_Item_Right()
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (Inventory.Shared.IsUsingItem("c6_s4_item_bot_3"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			m_Right.SetActive(true);
			m_SuccessFunc(2);
			Set_Check();
		}
	}

	private void Set_Check()
	{
		if (m_Head.activeSelf && m_Left.activeSelf && m_Right.activeSelf)
		{
			m_ButtonList.SetActive(true);
		}
	}

	private void Set_Button(int _index)
	{
		if (base.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
		// A wrong press restarts progress but is rechecked as a first press: after 2,1 a press of
		// 2 fails the third value 3, resets to 0, then matches the first value 2, leaving progress
		// at 1.
		if (m_Solution[m_SolutionIndex] == _index + 1)
		{
			m_SolutionIndex++;
		}
		else
		{
			m_SolutionIndex = 0;
			if (m_Solution[m_SolutionIndex] == _index + 1)
			{
				m_SolutionIndex++;
			}
		}
		// Reached after the ninth consecutive correct value; m_IsSuccess then blocks all further
		// input.
		if (m_SolutionIndex == m_Solution.Count)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);
			m_IsSuccess = true;
			m_ButtonList.SetActive(false);
			m_Cover.SetActive(true);
			m_SuccessFunc(3);
		}
	}

	public void Set_Button_1()
	{
		Set_Button(0);
	}

	public void Set_Button_2()
	{
		Set_Button(1);
	}

	public void Set_Button_3()
	{
		Set_Button(2);
	}

	public void Set_Button_4()
	{
		Set_Button(3);
	}

	public void Set_Button_5()
	{
		Set_Button(4);
	}

	public void Set_Button_6()
	{
		Set_Button(5);
	}

	public void Set_Button_7()
	{
		Set_Button(6);
	}

	public void Set_Button_8()
	{
		Set_Button(7);
	}

	public void Set_Button_9()
	{
		Set_Button(8);
	}

	public void Get_Item()
	{
		m_SuccessFunc(4);
	}
}
