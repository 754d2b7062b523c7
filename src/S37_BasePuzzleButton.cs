/*
 * Hidden-item button for a base puzzle. A successful find plays a sound, swaps its sprite for the
 * pressed object and reports m_Index to S37_BasePuzzle.Set_Button. Reset restores the unpressed
 * look so the puzzle can use it again.
 */
using UnityEngine;

using UnityEngine.U2D;







using UnityEngine.UI;

using UnityEngine.Networking;

using DG.Tweening;

using COMMON;

public class S37_BasePuzzleButton : Obj_ExistHidedItem
{
	[SerializeField]
	private S37_BasePuzzle m_BasePuzzle;

	[SerializeField]
	private SpriteRenderer m_SpriteRenderer;

	[SerializeField]
	private GameObject m_ButtonOn;

	[SerializeField]
	private int m_Index;

	public void Set_Index(int _index)
	{
		m_Index = _index;
	}

	protected override bool IsCanFind()
	{
		// A press is refused while a popup animation runs or while the button already shows
		// pressed, so each press reports once until Reset.
		if(Common.Shared.m_isPopupAni || m_ButtonOn.activeSelf == true)
		{
			return false;
		}

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

		m_SpriteRenderer.enabled = false;
		m_ButtonOn.SetActive(true);

		m_BasePuzzle.Set_Button(m_Index);

		return true;
	}

	public void Reset()
	{
		m_SpriteRenderer.enabled = true;
		m_ButtonOn.SetActive(false);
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
