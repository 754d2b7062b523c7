/*
 * Runs a six-arrow puzzle in which each row has four position markers. Each Touch_Arrow handler
 * moves one arrow onto one marker and stores the chosen index. After every move SolutionCheck
 * compares all six indices with a fixed combination. On a match it plays a sound, locks the popup
 * and sets the shared animation flag. One second later SuccessEnd clears the flag, pops the
 * back-button state and reports success.
 */
using System.Collections.Generic;
using UnityEngine;

public class S61_Popup_2 : UI_Popup_Base
{
	/// <summary>
	/// Each row list holds the marker transforms an arrow can snap to. The handlers pass indices 0
	/// to 3, so every list needs at least four entries.
	/// </summary>
	[SerializeField] List<Transform> m_Line_1_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_2_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_3_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_4_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_5_Pos_List = new List<Transform>();
	[SerializeField] List<Transform> m_Line_6_Pos_List = new List<Transform>();

	/// <summary>
	/// Holds one arrow per row, indexed 0 to 5 in the same order as the row lists.
	/// </summary>
	[SerializeField] List<Transform> m_ArrowList = new List<Transform>();

	/// <summary>
	/// Stores the current marker index for each arrow. Start seeds six zeros, so SolutionCheck
	/// treats every arrow as starting on marker 0, wherever the arrows sit in the scene.
	/// </summary>
	List<int> m_IndexList = new List<int>();

	void Start()
	{
		m_IndexList.Add(0);
		m_IndexList.Add(0);
		m_IndexList.Add(0);
		m_IndexList.Add(0);
		m_IndexList.Add(0);
		m_IndexList.Add(0);
	}

	/// <summary>
	/// Set_Arrow_1 to Set_Arrow_6 differ only in which row list and arrow slot they use. Any change
	/// to the move logic has to be made in all six.
	/// </summary>
	void Set_Arrow_1(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

		// Only localPosition is copied, so the arrow lands on the marker only when both share the
		// same parent space.
		m_ArrowList[0].localPosition = m_Line_1_Pos_List[_index].localPosition;
		
		m_IndexList[0] = _index;

		// Because the check runs after every move, the popup completes as soon as the last
		// required arrow lands, with no separate confirm step.
		SolutionCheck();
   	}

	void Set_Arrow_2(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

		m_ArrowList[1].localPosition = m_Line_2_Pos_List[_index].localPosition;
		
		m_IndexList[1] = _index;

		SolutionCheck();
   	}

	void Set_Arrow_3(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

		m_ArrowList[2].localPosition = m_Line_3_Pos_List[_index].localPosition;
		
		m_IndexList[2] = _index;

		SolutionCheck();
   	}

	void Set_Arrow_4(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

		m_ArrowList[3].localPosition = m_Line_4_Pos_List[_index].localPosition;
		
		m_IndexList[3] = _index;

		SolutionCheck();
   	}

	void Set_Arrow_5(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

		m_ArrowList[4].localPosition = m_Line_5_Pos_List[_index].localPosition;

		m_IndexList[4] = _index;

		SolutionCheck();
   	}

	void Set_Arrow_6(int _index)
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
		
		m_ArrowList[5].localPosition = m_Line_6_Pos_List[_index].localPosition;
		
		m_IndexList[5] = _index;
		
		SolutionCheck();
   	}

	/// <summary>
	/// Handler names use 1-based row and marker numbers, while the argument is the 0-based marker
	/// index. For example, Touch_Arrow_3_2 calls Set_Arrow_3(1).
	/// </summary>
	public void Touch_Arrow_1_1()
	{
		Set_Arrow_1(0);
	}

	public void Touch_Arrow_1_2()
	{
		Set_Arrow_1(1);
	}

	public void Touch_Arrow_1_3()
	{
		Set_Arrow_1(2);
	}

	public void Touch_Arrow_1_4()
	{
		Set_Arrow_1(3);
	}

	public void Touch_Arrow_2_1()
	{
		Set_Arrow_2(0);
	}

	public void Touch_Arrow_2_2()
	{
		Set_Arrow_2(1);
	}

	public void Touch_Arrow_2_3()
	{
		Set_Arrow_2(2);
	}

	public void Touch_Arrow_2_4()
	{
		Set_Arrow_2(3);
	}

	public void Touch_Arrow_3_1()
	{
		Set_Arrow_3(0);
	}

	public void Touch_Arrow_3_2()
	{
		Set_Arrow_3(1);
	}

	public void Touch_Arrow_3_3()
	{
		Set_Arrow_3(2);
	}

	public void Touch_Arrow_3_4()
	{
		Set_Arrow_3(3);
	}

	public void Touch_Arrow_4_1()
	{
		Set_Arrow_4(0);
	}

	public void Touch_Arrow_4_2()
	{
		Set_Arrow_4(1);
	}

	public void Touch_Arrow_4_3()
	{
		Set_Arrow_4(2);
	}

	public void Touch_Arrow_4_4()
	{
		Set_Arrow_4(3);
	}

	public void Touch_Arrow_5_1()
	{
		Set_Arrow_5(0);
	}

	public void Touch_Arrow_5_2()
	{
		Set_Arrow_5(1);
	}

	public void Touch_Arrow_5_3()
	{
		Set_Arrow_5(2);
	}

	public void Touch_Arrow_5_4()
	{
		Set_Arrow_5(3);
	}

	public void Touch_Arrow_6_1()
	{
		Set_Arrow_6(0);
	}

	public void Touch_Arrow_6_2()
	{
		Set_Arrow_6(1);
	}

	public void Touch_Arrow_6_3()
	{
		Set_Arrow_6(2);
	}

	public void Touch_Arrow_6_4()
	{
		Set_Arrow_6(3);
	}

	public void SolutionCheck()
	{
		if(m_IsSuccess == true)
			return;

		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		bool _isCheck = false;

		// The check reads only the stored indices, so all six must hold their target values at the
		// same time. Moving any arrow off its target makes the check fail again.
		if(m_IndexList[0] == 2 &&
			m_IndexList[1] == 3 &&
			m_IndexList[2] == 1 &&
			m_IndexList[3] == 0 &&
			m_IndexList[4] == 2 &&
			m_IndexList[5] == 0)
		{
			_isCheck = true;
		}

		if(_isCheck == true)
		{
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S12_snd_e43_02);

			m_IsSuccess = true;
			
			COMMON.Common.Shared.m_isPopupAni = true;
			
			// During the one-second delay, the flag set above makes every Set_Arrow call return
			// early.
			Invoke("SuccessEnd", 1.0f);
		}
   	}

	void SuccessEnd()
	{   
		// This flag must be cleared here. Otherwise any code that checks the shared flag,
		// including other popups, keeps ignoring input.
		COMMON.Common.Shared.m_isPopupAni = false;

		AndroidButton_Manager.GetInstance().PopState();

		m_SuccessFunc(0);
   	}
}
