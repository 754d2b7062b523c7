/*
 * Countdown that needs no input: Start schedules Set_Door_1, and each stage schedules the next 300
 * seconds later, showing the next soil object and hiding the previous one. The fourth stage, 1200
 * seconds after Start, shows game over. Taps only check the shared lock and do nothing else.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S43_MonsterDoor : Obj_ExistHidedItem
{
	[SerializeField]
	private List<GameObject> m_SoilList = new List<GameObject>();

	private void Start()
	{
		// Invoke runs on scaled time, so a zero Time.timeScale holds the countdown; m_SoilList
		// needs four entries.
		Invoke("Set_Door_1", 300f);
	}

	private void Set_Door_1()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
		m_SoilList[0].SetActive(true);
		Invoke("Set_Door_2", 300f);
	}

	private void Set_Door_2()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
		m_SoilList[0].SetActive(false);
		m_SoilList[1].SetActive(true);
		Invoke("Set_Door_3", 300f);
	}

	private void Set_Door_3()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s44_01);
		m_SoilList[1].SetActive(false);
		m_SoilList[2].SetActive(true);
		Invoke("Set_Door_4", 300f);
	}

	private void Set_Door_4()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
		m_SoilList[2].SetActive(false);
		m_SoilList[3].SetActive(true);
		InGame_GameOver.GetInstance().Show_GameOver();
	}

	protected override bool IsCanFind()
	{
		if (Common.Shared.m_isPopupAni)
		{
			return false;
		}
		return true;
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
