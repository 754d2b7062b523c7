/*
 * Popup that accepts one named inventory item. Using it hides m_Obj and marks success; half a
 * second later it plays a sound, unblocks popup input and reports result 0.
 */
using UnityEngine;

using UnityEngine.U2D;







using UnityEngine.UI;

using UnityEngine.Networking;

using COMMON;

public class S39_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Obj;

	public void Use_Item()
	{
		if(m_IsSuccess == true || Common.Shared.m_isPopupAni == true)
		{
			return;
		}

		if(Inventory.Shared.IsUsingItem("c4_s3_item_pipe_2") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_Obj.SetActive(false);

			// Set before the delayed SuccessEnd so repeated taps during the half second are
			// ignored.
			m_IsSuccess = true;

			Invoke("SuccessEnd", 0.5f);
		}
	}

	private void SuccessEnd()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
		Common.Shared.m_isPopupAni = false;
		AndroidButton_Manager.GetInstance().PopState();
		m_SuccessFunc(0);
	}
}
