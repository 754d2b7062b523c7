/*
 * Hidden object that, when tapped with the lighter in use and no popup animation running, plays a
 * sound, raises the shared lock and fires the _Show animation, and Show_End clears the lock again.
 * IsCanFind returns true whenever the lock is down, lighter or not.
 */
using COMMON;
using UnityEngine;

public class S42_Black : Obj_ExistHidedItem
{
	[SerializeField]
	private Animator m_BlackAni;

	protected override bool IsCanFind()
	{
		if (Common.Shared.m_isPopupAni)
		{
			return false;
		}
		if (Inventory.Shared.IsUsingItem("c4_s6_item_lighter"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e08);
			Common.Shared.m_isPopupAni = true;
			m_BlackAni.SetTrigger("_Show");
		}
		return true;
	}

	public void Show_End()
	{
		Common.Shared.m_isPopupAni = false;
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
