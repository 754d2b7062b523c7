/*
 * Puzzle popup in which five buttons are cut one at a time with the nipper item, each cut swapping
 * an Off object for an On object. Once every Off object is inactive, the outcome depends on
 * whether an active scene object named Magic_Success exists. If so, the button panel gives way to
 * the mouse and its item, which Get_Item turns into five keyboard letters. If not, the eye and
 * mouse appear, input is locked and game over follows one second later.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S42_Popup_3 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_ButtonListObj;

	[SerializeField]
	private GameObject m_Eye;

	[SerializeField]
	private GameObject m_Mouse;

	[SerializeField]
	private GameObject m_MouseItem;

	[SerializeField]
	private List<GameObject> m_Botton_Off_List = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_Botton_On_List = new List<GameObject>();

	private void Use_Nipper_Button(int _index)
	{
		// A cut needs the nipper in use and the button still uncut, so repeat taps on a cut button
		// do nothing.
		if (Inventory.Shared.IsUsingItem("c4_s6_Item_nipper") && m_Botton_Off_List[_index].activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			m_Botton_Off_List[_index].SetActive(false);
			m_Botton_On_List[_index].SetActive(true);
			SolutionCheck();
		}
	}

	public void Touch_Line_1_Buttom_1()
	{
		Use_Nipper_Button(0);
	}

	public void Touch_Line_1_Buttom_2()
	{
		Use_Nipper_Button(1);
	}

	public void Touch_Line_1_Buttom_3()
	{
		Use_Nipper_Button(2);
	}

	public void Touch_Line_1_Buttom_4()
	{
		Use_Nipper_Button(3);
	}

	public void Touch_Line_1_Buttom_5()
	{
		Use_Nipper_Button(4);
	}

	public void SolutionCheck()
	{
		if (m_IsSuccess)
		{
			return;
		}
		bool allCut = true;
		for (int i = 0; i < m_Botton_Off_List.Count; i++)
		{
			if (m_Botton_Off_List[i].activeSelf)
			{
				allCut = false;
			}
		}
		if (allCut)
		{
			bool isMagicSolved = true;
			// GameObject.Find returns only active objects, so the named object must be showing in
			// the scene at the moment of the last cut.
			if (GameObject.Find("Magic_Success") == null)
			{
				isMagicSolved = false;
			}
			if (isMagicSolved)
			{
				m_IsSuccess = true;
				m_ButtonListObj.SetActive(false);
				m_Mouse.SetActive(true);
				m_MouseItem.SetActive(true);
			}
			else
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
				m_ButtonListObj.SetActive(false);
				m_Eye.SetActive(true);
				m_Mouse.SetActive(true);
				Common.Shared.m_isPopupAni = true;
				Invoke("Set_GameOver", 1f);
			}
		}
	}

	/// <summary>
	/// Clears the lock raised on failure, pops the button-manager state, then shows game over.
	/// </summary>
	private void Set_GameOver()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		InGame_GameOver.GetInstance().Show_GameOver();
	}

	public void Get_Item()
	{
		Inventory.Shared.Add_Item("c4_s6_Item_keyboard_E");
		Inventory.Shared.Add_Item("c4_s6_Item_keyboard_I");
		Inventory.Shared.Add_Item("c4_s6_Item_keyboard_L");
		Inventory.Shared.Add_Item("c4_s6_Item_keyboard_N");
		Inventory.Shared.Add_Item("c4_s6_Item_keyboard_S");
		m_MouseItem.SetActive(false);
	}
}
