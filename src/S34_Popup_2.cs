/*
 * Four-dial combination lock: each tap advances one dial from 0 through 9 and back to 0, updates
 * its digit sprite and rechecks the whole code. When the dials read 9, 6, 6, 0, the LED switches
 * from lock to open, and SuccessEnd reports m_SuccessFunc(0) one second later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using COMMON;

public class S34_Popup_2 : UI_Popup_Base {
	private const string m_Solution = "9660";

	[SerializeField]
	private GameObject m_Led_Lock;
	[SerializeField]
	private GameObject m_Led_Open;

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// Holds the current digit of each dial. Start fills it with four zeros, so the code reads
	/// "0000" before any tap, and Set_Num depends on Start having run.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	private StringBuilder m_SolutionString = new StringBuilder();

	void Start()
	{
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
	}

	private void Set_Num(int _index)
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

		m_NumCountList[_index]++;

		if (m_NumCountList[_index] > 9)
			m_NumCountList[_index] = 0;

		// The digit doubles as the sprite index, so m_NumImageList needs ten sprites ordered 0 to
		// 9.
		m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];

		SolutionCheck();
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

	public void SolutionCheck()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		m_SolutionString.Remove(0, m_SolutionString.Length);
		for (int i = 0; i < m_NumCountList.Count; ++i)
		{
			if (m_NumCountList[i] >= 0)
				m_SolutionString.Append(m_NumCountList[i]);
		}

		if (m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
			m_IsSuccess = true;
			m_Led_Lock.SetActive(false);
			m_Led_Open.SetActive(true);
			Common.Shared.m_isPopupAni = true;
			Invoke("SuccessEnd", 1.0f);
		}
	}

	void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
