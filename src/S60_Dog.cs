/*
 * Reacts when the dog is tapped. If the bacon item is in use, it is consumed, the dog's collider
 * is turned off and the "_Eat" trigger fires. Otherwise a different sound plays and the "_Big"
 * trigger fires.
 */
using UnityEngine;

public class S60_Dog : Obj_ExistHidedItem
{
	[SerializeField] Animator m_Animator;
	[SerializeField] Collider2D m_Collider;
	
	protected override bool IsCanFind()
	{
		if(Inventory.Shared.IsUsingItem("c6_s7_item_bacon_2") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
			
			Inventory.Shared.RemoveUsingItem();

			// With the collider off, the dog no longer receives taps after being fed.
			m_Collider.enabled = false;

			m_Animator.SetTrigger("_Eat");
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_s2_01);
			
			m_Animator.SetTrigger("_Big");
		}

		return true;
	}

	public override void Find()
	{
		if(IsCanFind() == true)
		{
		}
	}
}
