/*
 * Runs a wire-matching puzzle with five left terminals (Touch_1-5), five right terminals
 * (Touch_A-E) and five colors (Blue 0, Red 1, Yellow 2, Purple 3, White 4). Selecting a terminal
 * with Set_Left or Set_Right and then tapping a color makes Set_Color draw that colored wire and
 * record it, refusing a color that side already uses. Each accepted wire calls SolutionCheck,
 * which waits until all ten terminals are wired and then compares both sides with one fixed
 * assignment. Success opens the screen and calls SuccessEnd after one second. Failure fades the
 * error image in ErrorLoop and then wipes all wiring through Fail_Button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;
public class S32_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private List<GameObject> m_Left_Button_Off_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Left_Button_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Left_Wire_Off_List = new List<GameObject>();
	/// <summary>
	/// Each m_Left_Wire_N_On_List holds one wire object per color for left terminal N-1; Set_Color
	/// shows the entry indexed by the chosen color, and Fail_Button hides entries 0-4 of each.
	/// </summary>
	[SerializeField]
	private List<GameObject> m_Left_Wire_1_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Left_Wire_2_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Left_Wire_3_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Left_Wire_4_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Left_Wire_5_On_List = new List<GameObject>();
	/// <summary>
	/// Index 0-4 of the left terminal waiting for a color, -1 when none is selected.
	/// </summary>
	private int m_Left_Select_Button_Num = -1;
	/// <summary>
	/// Color number per left terminal, -1 when unwired; Start adds five entries.
	/// </summary>
	private List<int> m_Left_Button_Connect_Color_List = new List<int>();
	[SerializeField]
	private List<GameObject> m_Right_Button_Off_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Button_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Wire_Off_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Wire_1_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Wire_2_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Wire_3_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Wire_4_On_List = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Right_Wire_5_On_List = new List<GameObject>();
	/// <summary>
	/// Same roles as the left-side selection and color fields, for terminals A-E.
	/// </summary>
	private int m_Right_Select_Button_Num = -1;
	private List<int> m_Right_Button_Connect_Color_List = new List<int>();
	private List<int> m_NumCountList = new List<int>();
	[SerializeField]
	private UI2DSprite m_ScreenError;
	[SerializeField]
	private GameObject m_ScreenOpen;
	[SerializeField]
	private AnimationCurve m_AnimationCurve;
	private float m_ErrorTimer;
	private float m_ErrorTime = 1.66f;
	private void Start()
	{
		this.m_Left_Button_Connect_Color_List.Add(-1);
		this.m_Left_Button_Connect_Color_List.Add(-1);
		this.m_Left_Button_Connect_Color_List.Add(-1);
		this.m_Left_Button_Connect_Color_List.Add(-1);
		this.m_Left_Button_Connect_Color_List.Add(-1);
		this.m_Right_Button_Connect_Color_List.Add(-1);
		this.m_Right_Button_Connect_Color_List.Add(-1);
		this.m_Right_Button_Connect_Color_List.Add(-1);
		this.m_Right_Button_Connect_Color_List.Add(-1);
		this.m_Right_Button_Connect_Color_List.Add(-1);
	}
	/// <summary>
	/// Unity runs OnEnable before Start, so on the first enable the connection lists are still
	/// empty and Fail_Button's loop does nothing; later enables clear every wire and connection.
	/// </summary>
	private void OnEnable()
	{
		this.Fail_Button();
	}
	private void Set_Left(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		// A terminal that already holds a color can't be selected again; only Fail_Button clears
		// it.
		if (this.m_Left_Button_Connect_Color_List[_index] != -1)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		// This hides the right highlight but leaves m_Right_Select_Button_Num as it is; Set_Color
		// tests the left side first, so the left choice wins while both are set.
		if (this.m_Right_Select_Button_Num != -1)
		{
			this.m_Right_Button_Off_List[this.m_Right_Select_Button_Num].SetActive(true);
			this.m_Right_Button_On_List[this.m_Right_Select_Button_Num].SetActive(false);
		}
		if (this.m_Left_Select_Button_Num != -1)
		{
			this.m_Left_Button_Off_List[this.m_Left_Select_Button_Num].SetActive(true);
			this.m_Left_Button_On_List[this.m_Left_Select_Button_Num].SetActive(false);
		}
		this.m_Left_Select_Button_Num = _index;
		this.m_Left_Button_Off_List[this.m_Left_Select_Button_Num].SetActive(false);
		this.m_Left_Button_On_List[this.m_Left_Select_Button_Num].SetActive(true);
	}
	private void Set_Right(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (this.m_Right_Button_Connect_Color_List[_index] != -1)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
		if (this.m_Left_Select_Button_Num != -1)
		{
			this.m_Left_Button_Off_List[this.m_Left_Select_Button_Num].SetActive(true);
			this.m_Left_Button_On_List[this.m_Left_Select_Button_Num].SetActive(false);
			// Unlike Set_Left, this drops the left index, so after Set_Right only the right side
			// is selected.
			this.m_Left_Select_Button_Num = -1;
		}
		if (this.m_Right_Select_Button_Num != -1)
		{
			this.m_Right_Button_Off_List[this.m_Right_Select_Button_Num].SetActive(true);
			this.m_Right_Button_On_List[this.m_Right_Select_Button_Num].SetActive(false);
		}
		this.m_Right_Select_Button_Num = _index;
		this.m_Right_Button_Off_List[this.m_Right_Select_Button_Num].SetActive(false);
		this.m_Right_Button_On_List[this.m_Right_Select_Button_Num].SetActive(true);
	}
	private void Set_Color(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		// A color tapped with no terminal selected is ignored.
		if (this.m_Left_Select_Button_Num == -1 && this.m_Right_Select_Button_Num == -1)
		{
			return;
		}
		bool isRejected = false;
		if (this.m_Left_Select_Button_Num > -1)
		{
			for (int i = 0; i < this.m_Left_Button_Connect_Color_List.Count; i++)
			{
				// Rejects the color when the selected terminal already has one or when any left
				// terminal already uses it, so each color appears at most once per side; the
				// highlight is turned off either way.
				if (this.m_Left_Button_Connect_Color_List[this.m_Left_Select_Button_Num] > -1 || this.m_Left_Button_Connect_Color_List[i] == _index)
				{
					isRejected = true;
					break;
				}
			}
			this.m_Left_Button_Off_List[this.m_Left_Select_Button_Num].SetActive(true);
			this.m_Left_Button_On_List[this.m_Left_Select_Button_Num].SetActive(false);
		}
		else if (this.m_Right_Select_Button_Num > -1)
		{
			for (int j = 0; j < this.m_Right_Button_Connect_Color_List.Count; j++)
			{
				if (this.m_Right_Button_Connect_Color_List[this.m_Right_Select_Button_Num] > -1 || this.m_Right_Button_Connect_Color_List[j] == _index)
				{
					isRejected = true;
					break;
				}
			}
			this.m_Right_Button_Off_List[this.m_Right_Select_Button_Num].SetActive(true);
			this.m_Right_Button_On_List[this.m_Right_Select_Button_Num].SetActive(false);
		}
		// A rejected color clears both selections with no sound and no wiring, so the player must
		// pick a terminal again.
		if (isRejected)
		{
			this.m_Left_Select_Button_Num = -1;
			this.m_Right_Select_Button_Num = -1;
			return;
		}
		if (this.m_Left_Select_Button_Num > -1)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
			this.m_Left_Wire_Off_List[this.m_Left_Select_Button_Num].SetActive(false);
			// The terminal picks the wire list and the color picks its entry: left terminal 2
			// (Touch_3) with Yellow (2) shows m_Left_Wire_3_On_List[2].
			if (this.m_Left_Select_Button_Num == 0)
			{
				this.m_Left_Wire_1_On_List[_index].SetActive(true);
			}
			else if (this.m_Left_Select_Button_Num == 1)
			{
				this.m_Left_Wire_2_On_List[_index].SetActive(true);
			}
			else if (this.m_Left_Select_Button_Num == 2)
			{
				this.m_Left_Wire_3_On_List[_index].SetActive(true);
			}
			else if (this.m_Left_Select_Button_Num == 3)
			{
				this.m_Left_Wire_4_On_List[_index].SetActive(true);
			}
			else if (this.m_Left_Select_Button_Num == 4)
			{
				this.m_Left_Wire_5_On_List[_index].SetActive(true);
			}
			this.m_Left_Button_Connect_Color_List[this.m_Left_Select_Button_Num] = _index;
		}
		else if (this.m_Right_Select_Button_Num > -1)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);
			this.m_Right_Wire_Off_List[this.m_Right_Select_Button_Num].SetActive(false);
			if (this.m_Right_Select_Button_Num == 0)
			{
				this.m_Right_Wire_1_On_List[_index].SetActive(true);
			}
			else if (this.m_Right_Select_Button_Num == 1)
			{
				this.m_Right_Wire_2_On_List[_index].SetActive(true);
			}
			else if (this.m_Right_Select_Button_Num == 2)
			{
				this.m_Right_Wire_3_On_List[_index].SetActive(true);
			}
			else if (this.m_Right_Select_Button_Num == 3)
			{
				this.m_Right_Wire_4_On_List[_index].SetActive(true);
			}
			else if (this.m_Right_Select_Button_Num == 4)
			{
				this.m_Right_Wire_5_On_List[_index].SetActive(true);
			}
			this.m_Right_Button_Connect_Color_List[this.m_Right_Select_Button_Num] = _index;
		}
		// Every accepted connection runs the check, which returns silently until all ten terminals
		// are wired.
		this.m_Left_Select_Button_Num = -1;
		this.m_Right_Select_Button_Num = -1;
		this.SolutionCheck();
	}
	public void Touch_1()
	{
		this.Set_Left(0);
	}
	public void Touch_2()
	{
		this.Set_Left(1);
	}
	public void Touch_3()
	{
		this.Set_Left(2);
	}
	public void Touch_4()
	{
		this.Set_Left(3);
	}
	public void Touch_5()
	{
		this.Set_Left(4);
	}
	public void Touch_Blue()
	{
		this.Set_Color(0);
	}
	public void Touch_Red()
	{
		this.Set_Color(1);
	}
	public void Touch_Yellow()
	{
		this.Set_Color(2);
	}
	public void Touch_Purple()
	{
		this.Set_Color(3);
	}
	public void Touch_White()
	{
		this.Set_Color(4);
	}
	public void Touch_A()
	{
		this.Set_Right(0);
	}
	public void Touch_B()
	{
		this.Set_Right(1);
	}
	public void Touch_C()
	{
		this.Set_Right(2);
	}
	public void Touch_D()
	{
		this.Set_Right(3);
	}
	public void Touch_E()
	{
		this.Set_Right(4);
	}
	/// <summary>
	/// Forwards to SolutionCheck, which does nothing until every terminal is wired.
	/// </summary>
	public void Touch_NumPad_Enter()
	{
		this.SolutionCheck();
	}
	public void SolutionCheck()
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		bool isFullyWired = true;
		// Returns with no sound or error while any terminal on either side is unwired.
		for (int i = 0; i < this.m_Left_Button_Connect_Color_List.Count; i++)
		{
			if (this.m_Left_Button_Connect_Color_List[i] == -1)
			{
				isFullyWired = false;
				break;
			}
		}
		if (!isFullyWired)
		{
			return;
		}
		for (int j = 0; j < this.m_Right_Button_Connect_Color_List.Count; j++)
		{
			if (this.m_Right_Button_Connect_Color_List[j] == -1)
			{
				isFullyWired = false;
				break;
			}
		}
		if (!isFullyWired)
		{
			return;
		}
		bool isSuccess = false;
		// A side can't reuse a color, so a fully wired side is a permutation of 0-4. The only
		// passing wiring is left 1-5 = White, Yellow, Blue, Purple, Red and right A-E = Yellow,
		// Red, Purple, White, Blue.
		if (this.m_Left_Button_Connect_Color_List[0] == 4 && this.m_Left_Button_Connect_Color_List[1] == 2 && this.m_Left_Button_Connect_Color_List[2] == 0 && this.m_Left_Button_Connect_Color_List[3] == 3 && this.m_Left_Button_Connect_Color_List[4] == 1 && this.m_Right_Button_Connect_Color_List[0] == 2 && this.m_Right_Button_Connect_Color_List[1] == 1 && this.m_Right_Button_Connect_Color_List[2] == 3 && this.m_Right_Button_Connect_Color_List[3] == 4 && this.m_Right_Button_Connect_Color_List[4] == 0)
		{
			isSuccess = true;
		}
		// The flag is raised before either branch, so every handler ignores taps until SuccessEnd
		// or ErrorLoop lowers it.
		Common.Shared.m_isPopupAni = true;
		if (isSuccess)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
			this.m_IsSuccess = true;
			this.m_ScreenError.gameObject.SetActive(false);
			this.m_ScreenOpen.SetActive(true);
			base.Invoke("SuccessEnd", 1f);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			this.m_ScreenError.gameObject.SetActive(true);
			base.StartCoroutine("ErrorLoop");
		}
	}
	/// <summary>
	/// Fades the error image over m_ErrorTime seconds along the curve, then clears all wiring
	/// through Fail_Button, so a wrong answer restarts the whole puzzle.
	/// </summary>
	private IEnumerator ErrorLoop()
	{
		while (this.m_ErrorTimer <= this.m_ErrorTime)
		{
			yield return null;
			this.m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), this.m_AnimationCurve.Evaluate(this.m_ErrorTimer / this.m_ErrorTime));
			this.m_ErrorTimer += Time.deltaTime;
		}
		this.m_ErrorTime = 1.66f;
		this.m_ErrorTimer = 0f;
		this.m_ScreenError.color = new Color(1f, 1f, 1f, 1f);
		this.m_ScreenError.gameObject.SetActive(false);
		this.Fail_Button();
		Common.Shared.m_isPopupAni = false;
		yield break;
	}
	/// <summary>
	/// One index serves terminals for the Off lists and colors for the On lists, so hiding entries
	/// 0-4 of all ten On lists removes every possible wire.
	/// </summary>
	private void Fail_Button()
	{
		this.m_Left_Select_Button_Num = -1;
		this.m_Right_Select_Button_Num = -1;
		for (int i = 0; i < this.m_Left_Button_Connect_Color_List.Count; i++)
		{
			this.m_Left_Button_Connect_Color_List[i] = -1;
			this.m_Right_Button_Connect_Color_List[i] = -1;
			this.m_Left_Wire_Off_List[i].SetActive(true);
			this.m_Left_Wire_1_On_List[i].SetActive(false);
			this.m_Left_Wire_2_On_List[i].SetActive(false);
			this.m_Left_Wire_3_On_List[i].SetActive(false);
			this.m_Left_Wire_4_On_List[i].SetActive(false);
			this.m_Left_Wire_5_On_List[i].SetActive(false);
			this.m_Right_Wire_Off_List[i].SetActive(true);
			this.m_Right_Wire_1_On_List[i].SetActive(false);
			this.m_Right_Wire_2_On_List[i].SetActive(false);
			this.m_Right_Wire_3_On_List[i].SetActive(false);
			this.m_Right_Wire_4_On_List[i].SetActive(false);
			this.m_Right_Wire_5_On_List[i].SetActive(false);
		}
	}
	/// <summary>
	/// Runs one second after a correct wiring, through Invoke by name. It plays the sound, lowers
	/// the shared input flag, calls PopState on the AndroidButton_Manager instance and passes 0 to
	/// m_SuccessFunc.
	/// </summary>
	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		this.m_SuccessFunc.Invoke(0);
	}
}
