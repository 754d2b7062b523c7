/*
 * Runs a four-by-four puzzle of red and blue buttons that only becomes usable after a specific
 * item is used on it. Each m_ButtonIndexList_N row holds true for red and false for blue, and the
 * matching m_ButtonList_N sprites mirror it. A press flips its whole row and the same column in
 * every other row. SolutionCheck then reports success only when all sixteen cells are red. Start
 * builds the starting pattern, OnEnable restores it on each later opening, and GodHand sets every
 * cell red and runs the same check.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

using COMMON;

public class S50_Popup_7 : UI_Popup_Base
{
	#region PRIVATE_VARIABLES
	[SerializeField]
	private GameObject m_pendant;
	[SerializeField]
	private GameObject m_Cover;
	[SerializeField]
	private GameObject m_ButtonListObj;

	[SerializeField]
	private List<UI2DSprite> m_ButtonList_1 = new List<UI2DSprite>();
	[SerializeField]
	private List<UI2DSprite> m_ButtonList_2 = new List<UI2DSprite>();
	[SerializeField]
	private List<UI2DSprite> m_ButtonList_3 = new List<UI2DSprite>();
	[SerializeField]
	private List<UI2DSprite> m_ButtonList_4 = new List<UI2DSprite>();

	[SerializeField]
	private Sprite m_Red_Sprite;
	[SerializeField]
	private Sprite m_Blue_Sprite;

	/// <summary>
	/// Per-row state, indexed like m_ButtonList_N; each row has four entries once Start has run,
	/// and Set_Button and SolutionCheck read them by those positions.
	/// </summary>
	private List<bool> m_ButtonIndexList_1 = new List<bool>();
	private List<bool> m_ButtonIndexList_2 = new List<bool>();
	private List<bool> m_ButtonIndexList_3 = new List<bool>();
	private List<bool> m_ButtonIndexList_4 = new List<bool>();

	[SerializeField]
	private GameObject m_GodHand;
	#endregion
	
	
	#region PRIVATE_METHOD
	private void Start()
	{
		// Starting pattern: list 1 red at position 0, list 2 all blue, list 3 red at 1, list 4 red
		// at 2. OnEnable writes the same values, so both must change together.
		m_ButtonIndexList_1.Add(true);
		m_ButtonIndexList_1.Add(false);
		m_ButtonIndexList_1.Add(false);
		m_ButtonIndexList_1.Add(false);

		m_ButtonIndexList_2.Add(false);
		m_ButtonIndexList_2.Add(false);
		m_ButtonIndexList_2.Add(false);
		m_ButtonIndexList_2.Add(false);

		m_ButtonIndexList_3.Add(false);
		m_ButtonIndexList_3.Add(true);
		m_ButtonIndexList_3.Add(false);
		m_ButtonIndexList_3.Add(false);

		m_ButtonIndexList_4.Add(false);
		m_ButtonIndexList_4.Add(false);
		m_ButtonIndexList_4.Add(true);
		m_ButtonIndexList_4.Add(false);
	}

	private void OnEnable()
	{
		// Unity calls OnEnable before Start on the first activation, when the lists are still
		// empty, so this reset and repaint only happens on later activations, and the first
		// showing relies on the sprites set in the scene.
		if(m_ButtonIndexList_1.Count > 0)
		{
			m_ButtonIndexList_1[0] = true;
			m_ButtonIndexList_1[1] = false;
			m_ButtonIndexList_1[2] = false;
			m_ButtonIndexList_1[3] = false;

			m_ButtonIndexList_2[0] = false;
			m_ButtonIndexList_2[1] = false;
			m_ButtonIndexList_2[2] = false;
			m_ButtonIndexList_2[3] = false;

			m_ButtonIndexList_3[0] = false;
			m_ButtonIndexList_3[1] = true;
			m_ButtonIndexList_3[2] = false;
			m_ButtonIndexList_3[3] = false;

			m_ButtonIndexList_4[0] = false;
			m_ButtonIndexList_4[1] = false;
			m_ButtonIndexList_4[2] = true;
			m_ButtonIndexList_4[3] = false;

			for(int i = 0; i < m_ButtonIndexList_1.Count; i++)
			{
				if(m_ButtonIndexList_1[i])
					m_ButtonList_1[i].sprite2D = m_Red_Sprite;
				else if(m_ButtonIndexList_1[i] == false)
					m_ButtonList_1[i].sprite2D = m_Blue_Sprite;

				if(m_ButtonIndexList_2[i])
					m_ButtonList_2[i].sprite2D = m_Red_Sprite;
				else if(m_ButtonIndexList_2[i] == false)
					m_ButtonList_2[i].sprite2D = m_Blue_Sprite;

				if(m_ButtonIndexList_3[i])
					m_ButtonList_3[i].sprite2D = m_Red_Sprite;
				else if(m_ButtonIndexList_3[i] == false)
					m_ButtonList_3[i].sprite2D = m_Blue_Sprite;

				if(m_ButtonIndexList_4[i])
					m_ButtonList_4[i].sprite2D = m_Red_Sprite;
				else if(m_ButtonIndexList_4[i] == false)
					m_ButtonList_4[i].sprite2D = m_Blue_Sprite;
			}
		}
	}
	#endregion
	
	#region PUBLIC_METHOD
	public void Use_Item()
	{
		// Only the item "c5_s3_item_wand_3" unlocks the grid; any other item in use leaves the
		// popup unchanged.
		if(Inventory.Shared.IsUsingItem("c5_s3_item_wand_3"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			// Reveals the grid by swapping the cover for the button objects, then reports the
			// unlock through m_SuccessFunc with 0, distinct from the 1 sent when the puzzle itself
			// is solved.
			m_pendant.SetActive(true);
			m_Cover.SetActive(false);
			m_ButtonListObj.SetActive(true);
			
			m_SuccessFunc(0);

			m_GodHand.SetActive(true);
		}
	}

	private void Set_Button(int _LineIndex, int _index)
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

		// First flips all four cells of the pressed row, the intersection included, repainting
		// each sprite so it keeps matching its bool.
		if(_LineIndex == 0)
		{
			for(int i = 0; i < m_ButtonIndexList_1.Count; i++)
			{
				if(m_ButtonIndexList_1[i])
				{
					m_ButtonIndexList_1[i] = false;
					m_ButtonList_1[i].sprite2D = m_Blue_Sprite;
				}
				else
				{
					m_ButtonIndexList_1[i] = true;
					m_ButtonList_1[i].sprite2D = m_Red_Sprite;
				}
			}
		}
		else if(_LineIndex == 1)
		{
			for(int i = 0; i < m_ButtonIndexList_2.Count; i++)
			{
				if(m_ButtonIndexList_2[i])
				{
					m_ButtonIndexList_2[i] = false;
					m_ButtonList_2[i].sprite2D = m_Blue_Sprite;
				}
				else
				{
					m_ButtonIndexList_2[i] = true;
					m_ButtonList_2[i].sprite2D = m_Red_Sprite;
				}
			}
		}
		else if(_LineIndex == 2)
		{
			for(int i = 0; i < m_ButtonIndexList_3.Count; i++)
			{
				if(m_ButtonIndexList_3[i])
				{
					m_ButtonIndexList_3[i] = false;
					m_ButtonList_3[i].sprite2D = m_Blue_Sprite;
				}
				else
				{
					m_ButtonIndexList_3[i] = true;
					m_ButtonList_3[i].sprite2D = m_Red_Sprite;
				}
			}
		}
		else if(_LineIndex == 3)
		{
			for(int i = 0; i < m_ButtonIndexList_4.Count; i++)
			{
				if(m_ButtonIndexList_4[i])
				{
					m_ButtonIndexList_4[i] = false;
					m_ButtonList_4[i].sprite2D = m_Blue_Sprite;
				}
				else
				{
					m_ButtonIndexList_4[i] = true;
					m_ButtonList_4[i].sprite2D = m_Red_Sprite;
				}
			}
		}

		// Then flips the pressed column in each of the other three rows, so the intersection flips
		// only once. Example from the starting pattern: Set_Button(1, 2) turns list 2 all red,
		// makes position 2 red in lists 1 and 3, and turns position 2 of list 4 blue.
		if(_LineIndex == 1 || _LineIndex == 2 || _LineIndex == 3)
		{
			if(m_ButtonIndexList_1[_index])
			{
				m_ButtonIndexList_1[_index] = false;
				m_ButtonList_1[_index].sprite2D = m_Blue_Sprite;
			}
			else
			{
				m_ButtonIndexList_1[_index] = true;
				m_ButtonList_1[_index].sprite2D = m_Red_Sprite;
			}
		}

		if(_LineIndex == 0 || _LineIndex == 2 || _LineIndex == 3)
		{
			if(m_ButtonIndexList_2[_index])
			{
				m_ButtonIndexList_2[_index] = false;
				m_ButtonList_2[_index].sprite2D = m_Blue_Sprite;
			}
			else
			{
				m_ButtonIndexList_2[_index] = true;
				m_ButtonList_2[_index].sprite2D = m_Red_Sprite;
			}
		}

		if(_LineIndex == 0 || _LineIndex == 1 || _LineIndex == 3)
		{
			if(m_ButtonIndexList_3[_index])
			{
				m_ButtonIndexList_3[_index] = false;
				m_ButtonList_3[_index].sprite2D = m_Blue_Sprite;
			}
			else
			{
				m_ButtonIndexList_3[_index] = true;
				m_ButtonList_3[_index].sprite2D = m_Red_Sprite;
			}
		}

		if(_LineIndex == 0 || _LineIndex == 1 || _LineIndex == 2)
		{
			if(m_ButtonIndexList_4[_index])
			{
				m_ButtonIndexList_4[_index] = false;
				m_ButtonList_4[_index].sprite2D = m_Blue_Sprite;
			}
			else
			{
				m_ButtonIndexList_4[_index] = true;
				m_ButtonList_4[_index].sprite2D = m_Red_Sprite;
			}
		}

		// Checked after every press so the flip that completes the grid ends the puzzle without
		// another input.
		SolutionCheck();
	}

	/// <summary>
	/// Each Set_Button_R_C handler passes row R-1 and column C-1 as zero-based indexes.
	/// </summary>
	public void Set_Button_1_1()
	{
		Set_Button(0, 0);
	}

	public void Set_Button_1_2()
	{
		Set_Button(0, 1);
	}

	public void Set_Button_1_3()
	{
		Set_Button(0, 2);
	}

	public void Set_Button_1_4()
	{
		Set_Button(0, 3);
	}

	public void Set_Button_2_1()
	{
		Set_Button(1, 0);
	}
	
	public void Set_Button_2_2()
	{
		Set_Button(1, 1);
	}

	public void Set_Button_2_3()
	{
		Set_Button(1, 2);
	}

	public void Set_Button_2_4()
	{
		Set_Button(1, 3);
	}

	public void Set_Button_3_1()
	{
		Set_Button(2, 0);
	}
	
	public void Set_Button_3_2()
	{
		Set_Button(2, 1);
	}

	public void Set_Button_3_3()
	{
		Set_Button(2, 2);
	}

	public void Set_Button_3_4()
	{
		Set_Button(2, 3);
	}

	public void Set_Button_4_1()
	{
		Set_Button(3, 0);
	}

	public void Set_Button_4_2()
	{
		Set_Button(3, 1);
	}

	public void Set_Button_4_3()
	{
		Set_Button(3, 2);
	}

	public void Set_Button_4_4()
	{
		Set_Button(3, 3);
	}
		

	public void SolutionCheck()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;


		// Scans the rows in order and returns at the first blue cell, so success needs all sixteen
		// cells red.
		bool Success = true;

		for(int i = 0; i < m_ButtonIndexList_1.Count; i++)
		{
			if(m_ButtonIndexList_1[i] == false)
			{
				Success = false;
				break;
			}
		}

		if(Success == false)
			return;

		for(int i = 0; i < m_ButtonIndexList_2.Count; i++)
		{
			if(m_ButtonIndexList_2[i] == false)
			{
				Success = false;
				break;
			}
		}

		if(Success == false)
			return;

		
		for(int i = 0; i < m_ButtonIndexList_3.Count; i++)
		{
			if(m_ButtonIndexList_3[i] == false)
			{
				Success = false;
				break;
			}
		}

		if(Success == false)
			return;

		for(int i = 0; i < m_ButtonIndexList_4.Count; i++)
		{
			if(m_ButtonIndexList_4[i] == false)
			{
				Success = false;
				break;
			}
		}

		if(Success == false)
			return;


		if(Success)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);

			// Both locks are set before the one-second wait, so further presses and checks are
			// ignored until SuccessEnd runs.
			m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;

			Invoke("SuccessEnd", 1f);
		}
	}

	/// <summary>
	/// Clears the shared animation flag so input resumes, pops the back-button state and reports
	/// the solved grid with 1.
	/// </summary>
	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(1);
	}

	/// <summary>
	/// Forces every cell red and repaints it, then calls SolutionCheck, which completes the puzzle
	/// unless m_IsSuccess or m_isPopupAni is already set.
	/// </summary>
	public override void GodHand()
	{
		for(int i = 0; i < m_ButtonIndexList_1.Count; i++)
		{
			m_ButtonIndexList_1[i] = true;

			if(m_ButtonIndexList_1[i])
				m_ButtonList_1[i].sprite2D = m_Red_Sprite;
			else
				m_ButtonList_1[i].sprite2D = m_Blue_Sprite;
		}
		
		for(int i = 0; i < m_ButtonIndexList_2.Count; i++)
		{
			m_ButtonIndexList_2[i] = true;

			if(m_ButtonIndexList_2[i])
				m_ButtonList_2[i].sprite2D = m_Red_Sprite;
			else
				m_ButtonList_2[i].sprite2D = m_Blue_Sprite;
		}

		for(int i = 0; i < m_ButtonIndexList_3.Count; i++)
		{
			m_ButtonIndexList_3[i] = true;
			
			if(m_ButtonIndexList_3[i])
				m_ButtonList_3[i].sprite2D = m_Red_Sprite;
			else
				m_ButtonList_3[i].sprite2D = m_Blue_Sprite;
		}

		for(int i = 0; i < m_ButtonIndexList_4.Count; i++)
		{
			m_ButtonIndexList_4[i] = true;
			
			if(m_ButtonIndexList_4[i])
				m_ButtonList_4[i].sprite2D = m_Red_Sprite;
			else
				m_ButtonList_4[i].sprite2D = m_Blue_Sprite;
		}

		SolutionCheck();
	}
	#endregion
}
