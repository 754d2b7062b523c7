/*
 * Tracks a sequence of presses on five lines. Each Set_Line_N checks whether N is the next entry
 * in m_NumCountList, advances m_NumCountIndex if so and otherwise restarts the count, and replays
 * that line's four-frame animation. When the index reaches the list's length, the sequence is
 * complete and SolutionCheck locks input and schedules SuccessEnd one second later.
 * m_NumCountIndex is the only progress state, shared by all five handlers.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

using COMMON;

public class S51_Popup_3 : UI_Popup_Base
{
	#region PRIVATE_VARIABLES
	/// <summary>
	/// Number of correct presses so far, which is also the position in m_NumCountList of the line
	/// expected next.
	/// </summary>
	private int m_NumCountIndex;


	[SerializeField]
	private List<UI2DSprite> m_LineList = new List<UI2DSprite>();
	[SerializeField]
	private List<Sprite> m_LineSpriteList = new List<Sprite>();

	private List<int> m_NumCountList = new List<int>();
	#endregion

	#region PRIVATE_METHOD
	/// <summary>
	/// The required order of line numbers (1-5). Each Set_Line method compares progress with its
	/// Count, six.
	/// </summary>
	private void Start()
	{
		m_NumCountList.Add(5);
		m_NumCountList.Add(1);
		m_NumCountList.Add(4);
		m_NumCountList.Add(2);
		m_NumCountList.Add(5);
		m_NumCountList.Add(3);
	}
	#endregion
	
	#region PUBLIC_METHOD
	public void Set_Line_1()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;


		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

		// A wrong press drops progress to 0; as the list holds six entries, completing takes six
		// matching presses in a row.
		if(m_NumCountList[m_NumCountIndex] == 1)
			m_NumCountIndex++;
		else
			m_NumCountIndex = 0;

		// Stopping by name before starting makes a repeated press restart the animation from frame
		// 0 instead of running two copies at once.
		StopCoroutine("Line_1_Loop");
		StartCoroutine("Line_1_Loop");

		// Checked right after the index moves so the sixth correct press completes at once;
		// SolutionCheck itself does not recheck the order.
		if(m_NumCountIndex == m_NumCountList.Count)
			SolutionCheck();
	}

	IEnumerator Line_1_Loop()
	{
		// Shows frame 0 at once, then frames 1 to 3 at 0.2 second steps; the loop exits when the
		// counter hits 4, so frame 3 stays on screen from about 0.6 seconds on.
		m_LineList[0].sprite2D = m_LineSpriteList[0];

		int _index = 0;
		while (true) 
		{
			yield return new WaitForSeconds(0.2f);

			_index++;

			if(_index == 4)
				break;

			m_LineList[0].sprite2D = m_LineSpriteList[_index];
		}
	}

	public void Set_Line_2()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);


		if(m_NumCountList[m_NumCountIndex] == 2)
			m_NumCountIndex++;
		else
			m_NumCountIndex = 0;
		
		StopCoroutine("Line_2_Loop");
		StartCoroutine("Line_2_Loop");
		
		if(m_NumCountIndex == m_NumCountList.Count)
			SolutionCheck();
	}
	
	IEnumerator Line_2_Loop()
	{
		m_LineList[1].sprite2D = m_LineSpriteList[0];
		
		int _index = 0;
		while (true) 
		{
			yield return new WaitForSeconds(0.2f);
			
			_index++;
			
			if(_index == 4)
				break;
			
			m_LineList[1].sprite2D = m_LineSpriteList[_index];
		}
	}

	public void Set_Line_3()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);


		if(m_NumCountList[m_NumCountIndex] == 3)
			m_NumCountIndex++;
		else
			m_NumCountIndex = 0;
		
		StopCoroutine("Line_3_Loop");
		StartCoroutine("Line_3_Loop");
		
		if(m_NumCountIndex == m_NumCountList.Count)
			SolutionCheck();
	}
	
	IEnumerator Line_3_Loop()
	{
		m_LineList[2].sprite2D = m_LineSpriteList[0];
		
		int _index = 0;
		while (true) 
		{
			yield return new WaitForSeconds(0.2f);
			
			_index++;
			
			if(_index == 4)
				break;
			
			m_LineList[2].sprite2D = m_LineSpriteList[_index];
		}
	}
	
	public void Set_Line_4()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);

		if(m_NumCountList[m_NumCountIndex] == 4)
			m_NumCountIndex++;
		else
			m_NumCountIndex = 0;
		
		StopCoroutine("Line_4_Loop");
		StartCoroutine("Line_4_Loop");
		
		if(m_NumCountIndex == m_NumCountList.Count)
			SolutionCheck();
	}
	
	IEnumerator Line_4_Loop()
	{
		m_LineList[3].sprite2D = m_LineSpriteList[0];
		
		int _index = 0;
		while (true) 
		{
			yield return new WaitForSeconds(0.2f);
			
			_index++;
			
			if(_index == 4)
				break;
			
			m_LineList[3].sprite2D = m_LineSpriteList[_index];
		}
	}
	
	public void Set_Line_5()
	{
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);

		// Because the order begins with 5, a misplaced 5 counts as the first step of a new
		// attempt, so progress restarts at 1 rather than 0.
		if(m_NumCountList[m_NumCountIndex] == 5)
			m_NumCountIndex++;
		else
			m_NumCountIndex = 1;
		
		StopCoroutine("Line_5_Loop");
		StartCoroutine("Line_5_Loop");
		
		if(m_NumCountIndex == m_NumCountList.Count)
			SolutionCheck();
	}
	
	IEnumerator Line_5_Loop()
	{
		m_LineList[4].sprite2D = m_LineSpriteList[0];
		
		int _index = 0;
		while (true) 
		{
			yield return new WaitForSeconds(0.2f);
			
			_index++;
			
			if(_index == 4)
				break;
			
			m_LineList[4].sprite2D = m_LineSpriteList[_index];
		}
	}
	

	public void SolutionCheck()
	{
		// Completes without checking anything further, since callers reach it only once the whole
		// order is matched; the guard blocks a second completion while the one-second wait is
		// pending.
		if(m_IsSuccess || Common.Shared.m_isPopupAni)
			return;


		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s41_01);


		m_IsSuccess = true;
		Common.Shared.m_isPopupAni = true;

		Invoke("SuccessEnd", 1f);
	}

	private void SuccessEnd()
	{
		// Plays a second effect at completion, then clears the shared animation flag so input
		// resumes, pops the back-button state and reports success with 0.
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
	#endregion
}
