/*
 * Shows an animated fly that can be swatted. While the fly object is active, a coroutine changes
 * its sprite every 0.3 s. Using the flyswatter item stops the loop, hides the fly, disables its
 * collider and shows the m_Item_Fly object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S62_Popup_1 : UI_Popup_Base
{
	[SerializeField] Collider2D m_FlyCollider;
	[SerializeField] UI2DSprite m_Fly;

	int m_SpriteIndex = 0;

	[SerializeField] GameObject m_Item_Fly;

	[SerializeField] List<Sprite> m_FlySpriteList = new List<Sprite>();

	/// <summary>
	/// Replays the sound and restarts the sprite loop each time the popup is shown while the fly
	/// is still there.
	/// </summary>
	void OnEnable()
	{
		if(m_Fly.gameObject.activeSelf == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);
			StartCoroutine("Loop");
		}
	}

	/// <summary>
	/// This loop never ends on its own. It stops through StopAllCoroutines or when the object is
	/// disabled. The index cycles 0, 1, 2, 0, so m_FlySpriteList needs at least three sprites.
	/// m_SpriteIndex is never reset, so the cycle resumes where it left off on the next enable.
	/// </summary>
	IEnumerator Loop()
	{
		WaitForSeconds _WaitForSeconds = new WaitForSeconds(0.3f);
		
		while (true)
		{
			yield return _WaitForSeconds;
			
			m_Fly.sprite2D = m_FlySpriteList[m_SpriteIndex];
			
			m_SpriteIndex++;
			
			if(m_SpriteIndex > 2)
				m_SpriteIndex = 0;
		}
	}

	public void Use_Item()
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		if(Inventory.Shared.IsUsingItem("c6_s9_item_flyswatter") == true)
		{
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S2_snd_e15);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			// Stopping the loop first keeps it from swapping the sprite of the fly after it is
			// hidden.
			StopAllCoroutines();

			m_Fly.gameObject.SetActive(false);

			m_FlyCollider.enabled = false;

			m_Item_Fly.SetActive(true);
		}
	}
}
