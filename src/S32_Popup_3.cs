/*
 * Runs a lamp lock with nine buttons. Each pad lights its lamp once, and the fifth lit lamp
 * triggers SolutionCheck. A correct set raises Common.Shared.m_isPopupAni, opens the screen and
 * calls SuccessEnd after one second. A wrong set raises the same flag and fades the error image in
 * ErrorLoop, which then switches every lamp off.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class S32_Popup_3 : UI_Popup_Base
{
	private const string m_Solution = "43158";
	[SerializeField]
	private List<GameObject> m_NumOn_List = new List<GameObject>();
	/// <summary>
	/// Number of lit lamps; Set_Num increments it and ErrorLoop resets it to 0.
	/// </summary>
	private int m_OnCount;
	private List<int> m_NumCountList = new List<int>();
	private StringBuilder m_SolutionString = new StringBuilder();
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
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
	}
	private void Set_Num(int _index)
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		// A lamp that is already lit ignores further taps, so m_OnCount counts distinct lamps and
		// reaches 5 after five different pads.
		if (this.m_NumOn_List[_index].activeSelf)
		{
			return;
		}
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		this.m_NumOn_List[_index].SetActive(true);
		this.m_OnCount++;
		if (this.m_OnCount == 5)
		{
			this.SolutionCheck();
		}
	}
	/// <summary>
	/// Pads are numbered from 1 but lamps from 0, so pad N lights m_NumOn_List[N-1].
	/// </summary>
	public void Touch_NumPad_1()
	{
		this.Set_Num(0);
	}
	public void Touch_NumPad_2()
	{
		this.Set_Num(1);
	}
	public void Touch_NumPad_3()
	{
		this.Set_Num(2);
	}
	public void Touch_NumPad_4()
	{
		this.Set_Num(3);
	}
	public void Touch_NumPad_5()
	{
		this.Set_Num(4);
	}
	public void Touch_NumPad_6()
	{
		this.Set_Num(5);
	}
	public void Touch_NumPad_7()
	{
		this.Set_Num(6);
	}
	public void Touch_NumPad_8()
	{
		this.Set_Num(7);
	}
	public void Touch_NumPad_9()
	{
		this.Set_Num(8);
	}
	public void SolutionCheck()
	{
		if (this.m_IsSuccess || Common.Shared.m_isPopupAni)
		{
			return;
		}
		bool isSuccess = false;
		// Exactly five lamps are lit when Set_Num triggers this, so it passes only when the lit
		// set is lamps 0, 2, 3, 4 and 7, that is pads 1, 3, 4, 5 and 8, in any order.
		if (this.m_NumOn_List[3].activeSelf && this.m_NumOn_List[2].activeSelf && this.m_NumOn_List[0].activeSelf && this.m_NumOn_List[4].activeSelf && this.m_NumOn_List[7].activeSelf)
		{
			isSuccess = true;
		}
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
	private IEnumerator ErrorLoop()
	{
		// Fades the error image over m_ErrorTime seconds along the curve, while the raised flag
		// keeps the pads from responding.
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
		// Switching every lamp off and zeroing m_OnCount lets the player start a fresh set of
		// five.
		for (int i = 0; i < this.m_NumOn_List.Count; i++)
		{
			this.m_NumOn_List[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.m_NumCountList.Count; j++)
		{
			this.m_NumCountList[j] = -1;
		}
		this.m_OnCount = 0;
		Common.Shared.m_isPopupAni = false;
		yield break;
	}
	private void SuccessEnd()
	{
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		this.m_SuccessFunc.Invoke(0);
	}
}
