/*
 * Button-sequence puzzle driven by S40_BasePuzzleButton presses. m_Die_Count counts finished
 * rounds, and round n collects n+1 presses in m_ButtonIndexList. When a round fills, the knives at
 * the pressed indexes play "_Show" and the door collider is disabled. Five seconds later
 * Set_AniEnd resets those buttons and reopens input. The fourth round plays "_Die" instead and
 * ends in game over after 3.5 seconds.
 */
using UnityEngine;

using UnityEngine.U2D;


using System.Collections.Generic;





using UnityEngine.UI;

using UnityEngine.Networking;

using DG.Tweening;

using COMMON;

public class S40_BasePuzzle : MonoBehaviour
{
	[SerializeField]
	private Collider2D m_DoorPuzzleCollider;

	[SerializeField]
	private List<Animator> m_KnifeList = new List<Animator>();

	/// <summary>
	/// Pressed button indexes for the current round; each one indexes both m_KnifeList and
	/// m_BasePuzzleButtonList, so the two lists must share the same order.
	/// </summary>
	private List<int> m_ButtonIndexList = new List<int>();

	[SerializeField]
	private List<S40_BasePuzzleButton> m_BasePuzzleButtonList = new List<S40_BasePuzzleButton>();

	private int m_Die_Count = 0;

	private int m_Count = 0;

	private bool m_isSuccess = false;

	private bool m_IsAni = false;

	public void Set_Button(int _index)
	{
		// m_IsAni stays true from a completed round until Set_AniEnd, so presses during the show
		// animation are ignored.
		if(m_isSuccess == true || Common.Shared.m_isPopupAni == true || m_IsAni == true)
		{
			return;
		}

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

		// Example: round 0 fires on the first press, round 1 on the second press after that, round
		// 2 on the third, and round 3 on the fourth with the die animation.
		if(m_Die_Count == 0)
		{
			m_Count++;
			m_ButtonIndexList.Add(_index);

			if(m_Count ==1)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

				m_IsAni = true;

				for(int i = 0; i < m_ButtonIndexList.Count; i++)
				{
					m_KnifeList[m_ButtonIndexList[i]].SetTrigger("_Show");
				}

				m_Count = 0;
				m_Die_Count++;
				m_DoorPuzzleCollider.enabled = false;

				Invoke("Set_AniEnd", 5f);
			}
		}
		else if(m_Die_Count == 1)
		{
			m_Count++;
			m_ButtonIndexList.Add(_index);

			if(m_Count ==2)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

				m_IsAni = true;

				for(int i = 0; i < m_ButtonIndexList.Count; i++)
				{
					m_KnifeList[m_ButtonIndexList[i]].SetTrigger("_Show");
				}

				m_Count = 0;
				m_Die_Count++;
				m_DoorPuzzleCollider.enabled = false;
				Invoke("Set_AniEnd", 5f);
			}
		}
		else if(m_Die_Count == 2)
		{
			m_Count++;
			m_ButtonIndexList.Add(_index);

			if(m_Count == 3)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

				m_IsAni = true;

				for(int i = 0; i < m_ButtonIndexList.Count; i++)
				{
					m_KnifeList[m_ButtonIndexList[i]].SetTrigger("_Show");
				}

				m_Count = 0;
				m_Die_Count++;
				m_DoorPuzzleCollider.enabled = false;
				Invoke("Set_AniEnd", 5f);
			}
		}
		else if(m_Die_Count == 3)
		{
			m_Count++;
			m_ButtonIndexList.Add(_index);

			if(m_Count == 4)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

				Common.Shared.m_isPopupAni = true;

				for(int i = 0; i < m_ButtonIndexList.Count; i++)
				{
					m_KnifeList[m_ButtonIndexList[i]].SetTrigger("_Die");
				}

				m_DoorPuzzleCollider.enabled = false;
				Invoke("Set_Die", 3.5f);
			}
		}
	}

	public bool Get_IsAni()
	{
		return m_IsAni;
	}

	private void Set_AniEnd()
	{
		for(int i = 0; i < m_ButtonIndexList.Count; i++)
		{
			m_BasePuzzleButtonList[m_ButtonIndexList[i]].Reset();
		}

		m_ButtonIndexList.Clear();
		m_DoorPuzzleCollider.enabled = true;
		m_IsAni = false;
		Common.Shared.m_isPopupAni = false;
	}

	public void Set_Die()
	{
		Common.Shared.m_isPopupAni = false;
		InGame_GameOver.GetInstance().Show_GameOver();
	}
}
