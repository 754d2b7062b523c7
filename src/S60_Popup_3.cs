/*
 * Drives four rotating dials. Each tap turns one dial 15 degrees and advances its step counter,
 * which wraps after 24 steps. After each turn the four counters are compared with a fixed target.
 * A match locks the popup, blocks input through the shared animation flag and, one second later,
 * reports success through SuccessEnd.
 */
using System.Collections.Generic;
using UnityEngine;

public class S60_Popup_3 : UI_Popup_Base
{
	[SerializeField] List<Transform> m_CircleList = new List<Transform>();
	
	List<int> m_RotationIndexList = new List<int>();

	void Start()
	{
		m_RotationIndexList.Add(0);
		m_RotationIndexList.Add(0);
		m_RotationIndexList.Add(0);
		m_RotationIndexList.Add(0);
	}

	void Set_Num(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

		// Subtracting on z turns the dial clockwise as seen by a default 2D camera. Twenty-four
		// steps of 15 degrees make 360, which is why the counter resets once it passes 23.
		m_CircleList[_index].localEulerAngles -= new Vector3(0f, 0f, 15f);
		m_RotationIndexList[_index]++;

		if(m_RotationIndexList[_index] > 23)
			m_RotationIndexList[_index] = 0;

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
		if(m_IsSuccess == true)
			return;

		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		bool _isCheck = false;

		// Only the counters are compared, not the transforms' angles. A dial's starting rotation
		// in the scene therefore does not matter, since every counter starts at 0 in Start.
		if(m_RotationIndexList[0] == 21 &&
			m_RotationIndexList[1] == 16 &&
			m_RotationIndexList[2] == 10 &&
			m_RotationIndexList[3] == 3)
		{
			_isCheck = true;
		}

		if(_isCheck == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);

			m_IsSuccess = true;
			
			COMMON.Common.Shared.m_isPopupAni = true;
			
			Invoke("SuccessEnd", 1.0f);
		}
   	}
	
	void SuccessEnd()
	{   
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);

		COMMON.Common.Shared.m_isPopupAni = false;

		AndroidButton_Manager.GetInstance().PopState();

		m_SuccessFunc(0);
   	}
}
