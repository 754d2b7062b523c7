/*
 * Runs a 5×5 gem grid in which each of four wheels rotates the eight cells bordering one 3×3
 * block. m_GemIndexList marks each cell as red (1), blue (0) or -1; the -1 cells 6, 8, 16 and 18
 * are the wheel centres, which no wheel moves. A wheel tap loads that ring into m_MoveIndexList,
 * locks input and starts an animation. When the matching Wheel_N_End method is called, it shifts
 * the ring by one cell, repaints it, unlocks input and checks for a plus of red cells around cell
 * 12. The pendant item must be used first to reveal the grid.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;
using UnityEngine.UI;
//S49_Popup_4 펜던트
public class S49_Popup_4 : UI_Popup_Base
{
	/// <summary>
	/// Starting layout has red at cells 0, 4, 10, 20 and 24. m_MoveIndexList gets eight
	/// placeholders, which each wheel tap overwrites.
	/// </summary>
	private void Start()
	{
		this.m_GemIndexList.Add(1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(-1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(-1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(-1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(-1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(1);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(0);
		this.m_GemIndexList.Add(1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
		this.m_MoveIndexList.Add(-1);
	}

	private void OnEnable()
	{
		// Same Unity order as on first activation: the lists are empty until Start runs, so only
		// reopenings reset the grid. Cells marked -1 keep whatever sprite they already have,
		// because neither branch handles them.
		if (this.m_GemIndexList.Count > 0)
		{
			this.m_GemIndexList[0] = 1;
			this.m_GemIndexList[1] = 0;
			this.m_GemIndexList[2] = 0;
			this.m_GemIndexList[3] = 0;
			this.m_GemIndexList[4] = 1;
			this.m_GemIndexList[5] = 0;
			this.m_GemIndexList[6] = -1;
			this.m_GemIndexList[7] = 0;
			this.m_GemIndexList[8] = -1;
			this.m_GemIndexList[9] = 0;
			this.m_GemIndexList[10] = 1;
			this.m_GemIndexList[11] = 0;
			this.m_GemIndexList[12] = 0;
			this.m_GemIndexList[13] = 0;
			this.m_GemIndexList[14] = 0;
			this.m_GemIndexList[15] = 0;
			this.m_GemIndexList[16] = -1;
			this.m_GemIndexList[17] = 0;
			this.m_GemIndexList[18] = -1;
			this.m_GemIndexList[19] = 0;
			this.m_GemIndexList[20] = 1;
			this.m_GemIndexList[21] = 0;
			this.m_GemIndexList[22] = 0;
			this.m_GemIndexList[23] = 0;
			this.m_GemIndexList[24] = 1;
			for (int i = 0; i < this.m_GemIndexList.Count; i++)
			{
				if (this.m_GemIndexList[i] == 1)
				{
					this.m_GemList[i].sprite2D = this.m_Red_Sprite;
				}
				else if (this.m_GemIndexList[i] == 0)
				{
					this.m_GemList[i].sprite2D = this.m_Blue_Sprite;
				}
			}
		}
	}

	public void Use_Item()
	{
		if (Inventory.Shared.IsUsingItem("c5_s2_item_pendant"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			this.m_pendant.SetActive(true);
			this.m_Cover.SetActive(false);
			this.m_CoverOpen.SetActive(true);
			this.m_GemListObj.SetActive(true);
			// Reports step 0 as soon as the pendant is placed; solving the grid later reports step
			// 1 from SuccessEnd.
			this.m_SuccessFunc(0);
			this.m_GodHand.SetActive(true);
		}
	}

	public void Set_Wheel_1()
	{
		this.Set_Wheel_Start(0);
	}

	public void Set_Wheel_2()
	{
		this.Set_Wheel_Start(1);
	}

	public void Set_Wheel_3()
	{
		this.Set_Wheel_Start(2);
	}

	public void Set_Wheel_4()
	{
		this.Set_Wheel_Start(3);
	}

	private void Set_Wheel_Start(int _num)
	{
		// Rejects taps while a wheel is turning, because m_isPopupAni stays set until a
		// Wheel_N_End method clears it.
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		Common.Shared.m_isPopupAni = true;
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
		this.m_IsLeft = false;
		// start is the top-left cell of the wheel's 3×3 block: wheel 0 → 0, wheel 1 → 2, wheel 2 →
		// 10, wheel 3 → 12.
		int start = (_num / 2) * 10 + (_num % 2) * 2;
		// Walks the block's border with rows 5 cells wide. For start 0 the ring is 0, 1, 2, 7, 12,
		// 11, 10, 5, and the centre cell start+6 is never included.
		this.m_MoveIndexList[0] = start;
		this.m_MoveIndexList[1] = start + 1;
		this.m_MoveIndexList[2] = start + 2;
		this.m_MoveIndexList[3] = start + 7;
		this.m_MoveIndexList[4] = start + 12;
		this.m_MoveIndexList[5] = start + 11;
		this.m_MoveIndexList[6] = start + 10;
		this.m_MoveIndexList[7] = start + 5;
		// Trigger names run from "_Wheel_1" to "_Wheel_4".
		this.m_WheelAni.SetTrigger("_Wheel_" + (_num + 1));
	}

	/// <summary>
	/// Copies the ring first so the rotation reads only old values, then gives each position the
	/// value of the one before it, moving every gem one step forward. Example for wheel 0 on the
	/// starting layout: cells 0, 1, 2, 7, 12, 11, 10, 5 go from 1,0,0,0,0,0,1,0 to 0,1,0,0,0,0,0,1,
	/// so the reds move from cells 0 and 10 to cells 1 and 5.
	/// </summary>
	public void Wheel_1_End()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.m_MoveIndexList.Count; i++)
		{
			list.Add(this.m_GemIndexList[this.m_MoveIndexList[i]]);
		}
		this.m_GemIndexList[this.m_MoveIndexList[0]] = list[7];
		this.m_GemIndexList[this.m_MoveIndexList[1]] = list[0];
		this.m_GemIndexList[this.m_MoveIndexList[2]] = list[1];
		this.m_GemIndexList[this.m_MoveIndexList[3]] = list[2];
		this.m_GemIndexList[this.m_MoveIndexList[4]] = list[3];
		this.m_GemIndexList[this.m_MoveIndexList[5]] = list[4];
		this.m_GemIndexList[this.m_MoveIndexList[6]] = list[5];
		this.m_GemIndexList[this.m_MoveIndexList[7]] = list[6];
		for (int j = 0; j < this.m_MoveIndexList.Count; j++)
		{
			if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 1)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Red_Sprite;
			}
			else if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 0)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Blue_Sprite;
			}
		}
		// Clears the lock before SolutionCheck, which would otherwise return at once on the
		// still-set flag.
		Common.Shared.m_isPopupAni = false;
		this.SolutionCheck();
	}

	/// <summary>
	/// Rotates the other way: each position takes the value of the one after it, so every gem moves
	/// one step backward around the ring.
	/// </summary>
	public void Wheel_2_End()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.m_MoveIndexList.Count; i++)
		{
			list.Add(this.m_GemIndexList[this.m_MoveIndexList[i]]);
		}
		this.m_GemIndexList[this.m_MoveIndexList[0]] = list[1];
		this.m_GemIndexList[this.m_MoveIndexList[1]] = list[2];
		this.m_GemIndexList[this.m_MoveIndexList[2]] = list[3];
		this.m_GemIndexList[this.m_MoveIndexList[3]] = list[4];
		this.m_GemIndexList[this.m_MoveIndexList[4]] = list[5];
		this.m_GemIndexList[this.m_MoveIndexList[5]] = list[6];
		this.m_GemIndexList[this.m_MoveIndexList[6]] = list[7];
		this.m_GemIndexList[this.m_MoveIndexList[7]] = list[0];
		for (int j = 0; j < this.m_MoveIndexList.Count; j++)
		{
			if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 1)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Red_Sprite;
			}
			else if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 0)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Blue_Sprite;
			}
		}
		Common.Shared.m_isPopupAni = false;
		this.SolutionCheck();
	}

	/// <summary>
	/// Same backward shift as Wheel_2_End.
	/// </summary>
	public void Wheel_3_End()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.m_MoveIndexList.Count; i++)
		{
			list.Add(this.m_GemIndexList[this.m_MoveIndexList[i]]);
		}
		this.m_GemIndexList[this.m_MoveIndexList[0]] = list[1];
		this.m_GemIndexList[this.m_MoveIndexList[1]] = list[2];
		this.m_GemIndexList[this.m_MoveIndexList[2]] = list[3];
		this.m_GemIndexList[this.m_MoveIndexList[3]] = list[4];
		this.m_GemIndexList[this.m_MoveIndexList[4]] = list[5];
		this.m_GemIndexList[this.m_MoveIndexList[5]] = list[6];
		this.m_GemIndexList[this.m_MoveIndexList[6]] = list[7];
		this.m_GemIndexList[this.m_MoveIndexList[7]] = list[0];
		for (int j = 0; j < this.m_MoveIndexList.Count; j++)
		{
			if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 1)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Red_Sprite;
			}
			else if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 0)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Blue_Sprite;
			}
		}
		Common.Shared.m_isPopupAni = false;
		this.SolutionCheck();
	}

	/// <summary>
	/// Same forward shift as Wheel_1_End.
	/// </summary>
	public void Wheel_4_End()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.m_MoveIndexList.Count; i++)
		{
			list.Add(this.m_GemIndexList[this.m_MoveIndexList[i]]);
		}
		this.m_GemIndexList[this.m_MoveIndexList[0]] = list[7];
		this.m_GemIndexList[this.m_MoveIndexList[1]] = list[0];
		this.m_GemIndexList[this.m_MoveIndexList[2]] = list[1];
		this.m_GemIndexList[this.m_MoveIndexList[3]] = list[2];
		this.m_GemIndexList[this.m_MoveIndexList[4]] = list[3];
		this.m_GemIndexList[this.m_MoveIndexList[5]] = list[4];
		this.m_GemIndexList[this.m_MoveIndexList[6]] = list[5];
		this.m_GemIndexList[this.m_MoveIndexList[7]] = list[6];
		for (int j = 0; j < this.m_MoveIndexList.Count; j++)
		{
			if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 1)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Red_Sprite;
			}
			else if (this.m_GemIndexList[this.m_MoveIndexList[j]] == 0)
			{
				this.m_GemList[this.m_MoveIndexList[j]].sprite2D = this.m_Blue_Sprite;
			}
		}
		Common.Shared.m_isPopupAni = false;
		this.SolutionCheck();
	}

	public void SolutionCheck()
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		bool isSolved = false;
		// Solved when cells 7, 11, 12, 13 and 17, a plus centred on cell 12, are all red. No other
		// cell is checked.
		if (this.m_GemIndexList[7] == 1 && this.m_GemIndexList[11] == 1 && this.m_GemIndexList[12] == 1 && this.m_GemIndexList[13] == 1 && this.m_GemIndexList[17] == 1)
		{
			isSolved = true;
		}
		if (isSolved)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
			this.m_IsSuccess = true;
			Common.Shared.m_isPopupAni = true;
			base.Invoke("SuccessEnd", 1f);
		}
	}

	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		// Reports step 1, after the step 0 from Use_Item.
		this.m_SuccessFunc(1);
	}

	/// <summary>
	/// Writes the solved grid directly: blue everywhere except the -1 centres and the red plus. It
	/// then repaints every cell and runs SolutionCheck. If a wheel is still turning at that moment,
	/// m_isPopupAni makes that check return without success.
	/// </summary>
	public override void GodHand()
	{
		this.m_GemIndexList[0] = 0;
		this.m_GemIndexList[1] = 0;
		this.m_GemIndexList[2] = 0;
		this.m_GemIndexList[3] = 0;
		this.m_GemIndexList[4] = 0;
		this.m_GemIndexList[5] = 0;
		this.m_GemIndexList[6] = -1;
		this.m_GemIndexList[7] = 0;
		this.m_GemIndexList[8] = -1;
		this.m_GemIndexList[9] = 0;
		this.m_GemIndexList[10] = 0;
		this.m_GemIndexList[11] = 0;
		this.m_GemIndexList[12] = 0;
		this.m_GemIndexList[13] = 0;
		this.m_GemIndexList[14] = 0;
		this.m_GemIndexList[15] = 0;
		this.m_GemIndexList[16] = -1;
		this.m_GemIndexList[17] = 0;
		this.m_GemIndexList[18] = -1;
		this.m_GemIndexList[19] = 0;
		this.m_GemIndexList[20] = 0;
		this.m_GemIndexList[21] = 0;
		this.m_GemIndexList[22] = 0;
		this.m_GemIndexList[23] = 0;
		this.m_GemIndexList[24] = 0;
		this.m_GemIndexList[7] = 1;
		this.m_GemIndexList[11] = 1;
		this.m_GemIndexList[12] = 1;
		this.m_GemIndexList[13] = 1;
		this.m_GemIndexList[17] = 1;
		for (int i = 0; i < this.m_GemIndexList.Count; i++)
		{
			if (this.m_GemIndexList[i] == 1)
			{
				this.m_GemList[i].sprite2D = this.m_Red_Sprite;
			}
			else if (this.m_GemIndexList[i] == 0)
			{
				this.m_GemList[i].sprite2D = this.m_Blue_Sprite;
			}
		}
		this.SolutionCheck();
	}

	[SerializeField]
	private GameObject m_pendant;

	[SerializeField]
	private GameObject m_Cover;

	[SerializeField]
	private GameObject m_CoverOpen;

	[SerializeField]
	private GameObject m_GemListObj;

	[SerializeField]
	private Sprite m_Red_Sprite;

	[SerializeField]
	private Sprite m_Blue_Sprite;

	[SerializeField]
	private Animator m_WheelAni;

	private bool m_IsLeft;

	[SerializeField]
	private GameObject m_GodHand;

	[SerializeField]
	private List<UI2DSprite> m_GemList = new List<UI2DSprite>();

	/// <summary>
	/// Colour of each cell, row by row in a grid 5 cells wide, matching m_GemList index for index.
	/// </summary>
	private List<int> m_GemIndexList = new List<int>();

	private List<int> m_MoveIndexList = new List<int>();
}
