/*
 * Runs a seven-slot piece-swap puzzle. Three left pieces and three right pieces start on either
 * side of one gap, and each tap moves a piece one slot forward into the gap or jumps it two slots.
 * m_SuccessList holds the board, the two index lists give each piece's slot, and the two Transform
 * lists hold the pieces' sprites. After every move, SuccessCheck compares the board with the fully
 * swapped layout. A match locks input through Common.Shared.m_isPopupAni and calls SuccessEnd one
 * second later.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;
using UnityEngine.UI;
//S48_Popup_3 끈 풀기
public class S48_Popup_3 : UI_Popup_Base
{
	/// <summary>
	/// Builds the starting board: left pieces (0) in slots 0–2, the gap (1) in slot 3 and right
	/// pieces (2) in slots 4–6. It also seeds each piece's slot index.
	/// </summary>
	private void Start()
	{
		this.m_SuccessList.Add(0);
		this.m_SuccessList.Add(0);
		this.m_SuccessList.Add(0);
		this.m_SuccessList.Add(1);
		this.m_SuccessList.Add(2);
		this.m_SuccessList.Add(2);
		this.m_SuccessList.Add(2);
		this.m_LeftList_Index.Add(0);
		this.m_LeftList_Index.Add(1);
		this.m_LeftList_Index.Add(2);
		this.m_RightList_Index.Add(4);
		this.m_RightList_Index.Add(5);
		this.m_RightList_Index.Add(6);
	}

	private void OnEnable()
	{
		// Unity calls OnEnable before Start on the first activation, while the lists are still
		// empty, so this guard skips the reset then and applies it on every later reopen. Sprites
		// sit 58.5 units apart on x, one per slot, so slot 0 is at -174 and slot 6 at -174 + 6 ×
		// 58.5 = 177.
		if (this.m_SuccessList.Count > 0)
		{
			this.m_SuccessList[0] = 0;
			this.m_SuccessList[1] = 0;
			this.m_SuccessList[2] = 0;
			this.m_SuccessList[3] = 1;
			this.m_SuccessList[4] = 2;
			this.m_SuccessList[5] = 2;
			this.m_SuccessList[6] = 2;
			this.m_LeftList_Index[0] = 0;
			this.m_LeftList_Index[1] = 1;
			this.m_LeftList_Index[2] = 2;
			this.m_RightList_Index[0] = 4;
			this.m_RightList_Index[1] = 5;
			this.m_RightList_Index[2] = 6;
			this.m_LeftList[0].localPosition = new Vector3(-174f, -165f, 0f);
			this.m_LeftList[1].localPosition = new Vector3(-115.5f, -165f, 0f);
			this.m_LeftList[2].localPosition = new Vector3(-57f, -165f, 0f);
			this.m_RightList[0].localPosition = new Vector3(60f, -165f, 0f);
			this.m_RightList[1].localPosition = new Vector3(118.5f, -165f, 0f);
			this.m_RightList[2].localPosition = new Vector3(177f, -165f, 0f);
		}
	}

	public void Use_Item()
	{
		if (Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Shows the ring and swaps the off button for the on button. The ring item stays in the
		// inventory.
		if (Inventory.Shared.IsUsingItem("c5_s1_item_ring"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_s43_02);
			this.m_Ring_1.SetActive(true);
			this.m_ButtonOff.SetActive(false);
			this.m_ButtonOn.SetActive(true);
			this.m_GodHand.SetActive(true);
		}
	}

	/// <summary>
	/// Moves left piece _index rightward. It first tries a one-slot step if the next slot is empty,
	/// and otherwise a two-slot jump if the slot after next is empty. The bounds &lt; 6 and &lt; 5
	/// keep slot+1 and slot+2 within 0–6. If neither target is empty, the tap only plays the sound.
	/// </summary>
	private void Set_Left(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		if (this.m_LeftList_Index[_index] < 6 && this.m_SuccessList[this.m_LeftList_Index[_index] + 1] == 1)
		{
			// Example: a piece at slot 2 with slot 3 empty moves +58.5 to slot 3, slot 2 becomes
			// empty (1) and slot 3 becomes 0.
			this.m_LeftList[_index].localPosition += new Vector3(58.5f, 0f, 0f);
			this.m_SuccessList[this.m_LeftList_Index[_index]] = 1;
			this.m_SuccessList[this.m_LeftList_Index[_index] + 1] = 0;
			this.m_LeftList_Index[_index]++;
			this.SuccessCheck();
			return;
		}
		// A jump does not look at the slot it passes over, only at the landing slot two ahead.
		if (this.m_LeftList_Index[_index] < 5 && this.m_SuccessList[this.m_LeftList_Index[_index] + 2] == 1)
		{
			this.m_LeftList[_index].localPosition += new Vector3(117f, 0f, 0f);
			this.m_SuccessList[this.m_LeftList_Index[_index]] = 1;
			this.m_SuccessList[this.m_LeftList_Index[_index] + 2] = 0;
			this.m_LeftList_Index[_index] += 2;
			this.SuccessCheck();
		}
	}

	/// <summary>
	/// Mirror of Set_Left for right pieces: they move toward slot 0 and write 2 into the slot they
	/// enter. The bounds &gt; 0 and &gt; 1 keep slot-1 and slot-2 from going below 0.
	/// </summary>
	private void Set_Right(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		if (this.m_RightList_Index[_index] > 0 && this.m_SuccessList[this.m_RightList_Index[_index] - 1] == 1)
		{
			this.m_RightList[_index].localPosition -= new Vector3(58.5f, 0f, 0f);
			this.m_SuccessList[this.m_RightList_Index[_index]] = 1;
			this.m_SuccessList[this.m_RightList_Index[_index] - 1] = 2;
			this.m_RightList_Index[_index]--;
			this.SuccessCheck();
			return;
		}
		if (this.m_RightList_Index[_index] > 1 && this.m_SuccessList[this.m_RightList_Index[_index] - 2] == 1)
		{
			this.m_RightList[_index].localPosition -= new Vector3(117f, 0f, 0f);
			this.m_SuccessList[this.m_RightList_Index[_index]] = 1;
			this.m_SuccessList[this.m_RightList_Index[_index] - 2] = 2;
			this.m_RightList_Index[_index] -= 2;
			this.SuccessCheck();
		}
	}

	public void Use_Left_1()
	{
		this.Set_Left(0);
	}

	public void Use_Left_2()
	{
		this.Set_Left(1);
	}

	public void Use_Left_3()
	{
		this.Set_Left(2);
	}

	public void Use_Right_1()
	{
		this.Set_Right(0);
	}

	public void Use_Right_2()
	{
		this.Set_Right(1);
	}

	public void Use_Right_3()
	{
		this.Set_Right(2);
	}

	private void SuccessCheck()
	{
		bool isSwapped = false;
		// Solved only when right pieces fill slots 0–2, the gap is in slot 3 and left pieces fill
		// slots 4–6.
		if (this.m_SuccessList[0] == 2 && this.m_SuccessList[1] == 2 && this.m_SuccessList[2] == 2 && this.m_SuccessList[3] == 1 && this.m_SuccessList[4] == 0 && this.m_SuccessList[5] == 0 && this.m_SuccessList[6] == 0)
		{
			isSwapped = true;
		}
		if (isSwapped)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S48_snd_e03);
			// m_IsSuccess blocks every later move in this popup. The shared m_isPopupAni flag
			// blocks input until SuccessEnd clears it.
			this.m_IsSuccess = true;
			this.m_Ring_1.SetActive(false);
			this.m_Ring_2.SetActive(true);
			Common.Shared.m_isPopupAni = true;
			base.Invoke("SuccessEnd", 1f);
		}
	}

	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		this.m_SuccessFunc(0);
		AndroidButton_Manager.GetInstance().PopState();
	}

	/// <summary>
	/// Writes the solved board and places right sprites at x -174 to -57 and left sprites at 60 to
	/// 177. It then lets SuccessCheck take the normal success path.
	/// </summary>
	public override void GodHand()
	{
		this.m_SuccessList[0] = 2;
		this.m_SuccessList[1] = 2;
		this.m_SuccessList[2] = 2;
		this.m_SuccessList[3] = 1;
		this.m_SuccessList[4] = 0;
		this.m_SuccessList[5] = 0;
		this.m_SuccessList[6] = 0;
		this.m_RightList[0].localPosition = new Vector3(-174f, -165f, 0f);
		this.m_RightList[1].localPosition = new Vector3(-115.5f, -165f, 0f);
		this.m_RightList[2].localPosition = new Vector3(-57f, -165f, 0f);
		this.m_LeftList[0].localPosition = new Vector3(60f, -165f, 0f);
		this.m_LeftList[1].localPosition = new Vector3(118.5f, -165f, 0f);
		this.m_LeftList[2].localPosition = new Vector3(177f, -165f, 0f);
		this.SuccessCheck();
	}

	[SerializeField]
	private GameObject m_ButtonOff;

	[SerializeField]
	private GameObject m_Ring_1;

	[SerializeField]
	private GameObject m_ButtonOn;

	[SerializeField]
	private GameObject m_Ring_2;

	[SerializeField]
	private GameObject m_GodHand;

	private int m_Index;

	/// <summary>
	/// Sprites of the three left pieces, in the same order as m_LeftList_Index. m_RightList and
	/// m_RightList_Index pair up the same way.
	/// </summary>
	[SerializeField]
	private List<Transform> m_LeftList = new List<Transform>();

	private List<int> m_LeftList_Index = new List<int>();

	[SerializeField]
	private List<Transform> m_RightList = new List<Transform>();

	private List<int> m_RightList_Index = new List<int>();

	/// <summary>
	/// Seven-slot board: 0 holds a left piece, 1 is empty and 2 holds a right piece.
	/// </summary>
	private List<int> m_SuccessList = new List<int>();
}
