/*
 * Microscope that takes three items, one tap at a time: the light lens, the lens and the blood
 * sample are each consumed from the inventory and shown in place. Once all three are shown, its
 * own collider is disabled and m_Popup is activated.
 */
using UnityEngine;
using COMMON;

public class S35_Microscope : Obj_ExistHidedItem {

	[SerializeField]
	private GameObject m_LightLens;
	[SerializeField]
	private GameObject m_Lens;
	[SerializeField]
	private GameObject m_Blood;

	[SerializeField]
	private GameObject m_Popup;

	protected override bool IsCanFind()
	{
		if (Common.Shared.m_isPopupAni)
			return false;

		// Because this is an else-if chain, one tap places at most one item. A tap with another
		// item or none still returns true without changes.
		if (Inventory.Shared.IsUsingItem("c3_s5_item_light-lens") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
			Inventory.Shared.RemoveUsingItem();
			m_LightLens.SetActive(true);
		}
		else if (Inventory.Shared.IsUsingItem("c3_s5_item_lens") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
			Inventory.Shared.RemoveUsingItem();
			m_Lens.SetActive(true);
		}
		else if (Inventory.Shared.IsUsingItem("c3_s5_item_blood") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
			Inventory.Shared.RemoveUsingItem();
			m_Blood.SetActive(true);
		}

		// Checked after every tap, so the popup opens on the tap that places the last of the
		// three, in any order.
		if(m_LightLens.activeSelf && m_Lens.activeSelf && m_Blood.activeSelf)
		{
			GetComponent<Collider2D>().enabled = false;
			m_Popup.SetActive(true);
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

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
			Release_Button();
	}
}
