/*
 * Hidden-item button for S40_BasePuzzle. A successful find shows the pressed object, hides its own
 * SpriteRenderer and sends m_Index to Set_Button; Set_AniEnd later calls Reset to restore it.
 */
using UnityEngine;

using UnityEngine.U2D;







using UnityEngine.UI;

using UnityEngine.Networking;

using DG.Tweening;

using COMMON;

public class S40_BasePuzzleButton : Obj_ExistHidedItem
{
	[SerializeField]
	private S40_BasePuzzle m_BasePuzzle;

	[SerializeField]
	private GameObject m_ButtonOn;

	[SerializeField]
	private int m_Index;

	private bool m_IsAni = false;

	public void Set_Index(int _index)
	{
		m_Index = _index;
	}

	protected override bool IsCanFind()
	{
		// Refused while any popup animation runs, while already pressed, or while the puzzle plays
		// a round's animation, so a press counts once per round.
		if(Common.Shared.m_isPopupAni == true || m_ButtonOn.activeSelf == true || m_BasePuzzle.Get_IsAni() == true)
		{
			return false;
		}

		m_ButtonOn.SetActive(true);
		GetComponent<SpriteRenderer>().enabled = false;

		m_BasePuzzle.Set_Button(m_Index);

		m_IsAni = true;

		return true;
	}

	public void Reset()
	{
		GetComponent<SpriteRenderer>().enabled = true;
		m_ButtonOn.SetActive(false);

		m_IsAni = false;
	}

	public void Push_Button()
	{

	}

	public void Release_Button()
	{

	}

	public override void Find()
	{
		if(IsCanFind())
		{

		}
		else
		{

		}
	}

	public override void FindPress()
	{
		Push_Button();
	}

	private void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Release_Button();
		}
	}
}
