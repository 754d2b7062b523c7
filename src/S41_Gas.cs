/*
 * Timed gas hazard: Start schedules game over in ten seconds. Using the named cotton item on this
 * object before then stops the looping sound, consumes the item, cancels the timer, hides this
 * object and shows m_Cottn2.
 */
using UnityEngine;

using UnityEngine.U2D;







using UnityEngine.UI;

using UnityEngine.Networking;

using DG.Tweening;

using COMMON;

public class S41_Gas : Obj_ExistHidedItem
{
	[SerializeField]
	private GameObject m_Cottn2;

	private void Start()
	{
		Invoke("Gas_GameOver", 10f);
	}

	protected override bool IsCanFind()
	{
		if(Common.Shared.m_isPopupAni == true)
		{
			return false;
		}

		if(Inventory.Shared.IsUsingItem("c4_s5_Item_cottn2") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_LoopIndex());

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
			Inventory.Shared.RemoveUsingItem();
			// The name must match Gas_GameOver exactly or the timer keeps running.
			CancelInvoke("Gas_GameOver");

			gameObject.SetActive(false);
			m_Cottn2.SetActive(true);
		}

		// Returns true whether or not the item matched; Find takes no action on either result.
		return true;
	}

	private void Gas_GameOver()
	{
		InGame_GameOver.GetInstance().Show_GameOver();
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
