/*
 * Runs a sixteen-lamp puzzle: each key lights one lamp, and lighting a fourth distinct lamp runs
 * SolutionCheck. The right four lamps show the open screen and report m_SuccessFunc(0) a second
 * later through SuccessEnd. Any other four show an error sprite that ErrorLoop fades out before
 * unlighting every lamp. The shared Common.Shared.m_isPopupAni flag blocks key input from the
 * check until the fade or the success delay ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using COMMON;

public class S33_Popup_4 : UI_Popup_Base {

	[SerializeField]
	private UI2DSprite m_ScreenError;
	[SerializeField]
	private GameObject m_ScreenOpen;

	private int m_OnCount;

	[SerializeField]
	private List<GameObject> m_NumOn_List = new List<GameObject>();

	private List<int> m_NumCountList = new List<int>();
	[SerializeField]
	private AnimationCurve m_AnimationCurve;
	private float m_ErrorTimer;
	private float m_ErrorTime = 1.66f;

	void Start()
	{
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
	}

	private void Set_Num(int _index)
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		// A lit lamp ignores further presses, so m_OnCount counts distinct lamps and repeats
		// cannot push it to 4.
		if (m_NumOn_List[_index].activeSelf)
			return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s113_01);

		m_NumOn_List[_index].SetActive(true);
		m_OnCount++;
		if (m_OnCount == 4)
		{
			SolutionCheck();
		}
	}

	public void Touch_NumPad_1()
	{
		Set_Num(0);
	}

	public void Touch_NumPad_2()
	{
		Set_Num(1);
	}

	public void Touch_NumPad_3()
	{
		Set_Num(2);
	}

	public void Touch_NumPad_4()
	{
		Set_Num(3);
	}

	public void Touch_NumPad_5()
	{
		Set_Num(4);
	}

	public void Touch_NumPad_6()
	{
		Set_Num(5);
	}

	public void Touch_NumPad_7()
	{
		Set_Num(6);
	}

	public void Touch_NumPad_8()
	{
		Set_Num(7);
	}

	public void Touch_NumPad_9()
	{
		Set_Num(8);
	}

	public void Touch_NumPad_10()
	{
		Set_Num(9);
	}

	public void Touch_NumPad_11()
	{
		Set_Num(10);
	}

	public void Touch_NumPad_12()
	{
		Set_Num(11);
	}

	public void Touch_NumPad_13()
	{
		Set_Num(12);
	}

	public void Touch_NumPad_14()
	{
		Set_Num(13);
	}

	public void Touch_NumPad_15()
	{
		Set_Num(14);
	}

	public void Touch_NumPad_16()
	{
		Set_Num(15);
	}

	public void SolutionCheck()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		bool isSuccess = false;

		// When reached through Set_Num exactly four lamps are lit, so this passes only for keys 3,
		// 4, 14 and 16 (indices 2, 3, 13 and 15) and no others.
		if (m_NumOn_List[2].activeSelf && m_NumOn_List[3].activeSelf
			&& m_NumOn_List[15].activeSelf && m_NumOn_List[13].activeSelf)
			isSuccess = true;

		// Set before either branch so no key works during the success delay or the error fade.
		Common.Shared.m_isPopupAni = true;

		if (isSuccess)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
			m_IsSuccess = true;
			m_ScreenError.gameObject.SetActive(false);
			m_ScreenOpen.SetActive(true);
			Invoke("SuccessEnd", 1.0f);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s8_01);
			m_ScreenError.gameObject.SetActive(true);
			StartCoroutine("ErrorLoop");
		}
	}

	IEnumerator ErrorLoop()
	{
		while (m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;
			// The curve maps elapsed fraction to blend. At 0.83 s elapsed it is read at 0.83 /
			// 1.66 = 0.5, and the alpha becomes 1 minus that curve value, since Color.Lerp clamps
			// the blend to 0..1.
			m_ScreenError.color = Color.Lerp(new Color(1f,1f,1f,1.0f), new Color(1f, 1f, 1f, 0.0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
			m_ErrorTimer += Time.deltaTime;
		}

		// Both timer and length are reset so the next failure fades from the start again.
		m_ErrorTime = 1.66f;
		m_ErrorTimer = 0.0f;

		m_ScreenError.color = new Color(1f, 1f, 1f, 1.0f);
		m_ScreenError.gameObject.SetActive(false);

		for (int i = 0; i < m_NumOn_List.Count; ++i)
		{
			m_NumOn_List[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < m_NumCountList.Count; j++)
		{
			m_NumCountList[j] = -1;
		}

		m_OnCount = 0;
		Common.Shared.m_isPopupAni = false;
	}

	void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
