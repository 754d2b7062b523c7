/*
 * Popup with three glass slots, each accepting one specific antibody item: the item is consumed
 * and the slot's sprite fades from transparent to opaque. Each fade coroutine holds the shared
 * animation lock while it runs, so no slot accepts an item until the current fade ends.
 */
using UnityEngine;
using System.Collections;
using COMMON;

public class S35_Popup_1 : UI_Popup_Base {

	[SerializeField]
	private UI2DSprite m_Glass_1_On;
	[SerializeField]
	private UI2DSprite m_Glass_2_On;
	[SerializeField]
	private UI2DSprite m_Glass_3_On;

	public void Use_Item_1()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni) return;

		if (Inventory.Shared.IsUsingItem("c3_s5_item_anti-A") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			StartCoroutine("Show_1_Loop");
		}
	}

	IEnumerator Show_1_Loop()
	{
		// StartCoroutine runs this up to the first yield immediately, so the lock is set before
		// Use_Item_1 returns.
		Common.Shared.m_isPopupAni = true;

		float _time = 0;
		while (_time <= 1.0f)
		{
			yield return null;
			m_Glass_1_On.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), _time);
			// Time advances at twice real speed, so the fade takes about half a second. At 60
			// frames per second each frame adds about 0.033, for roughly 30 frames.
			_time += 2.0f * Time.deltaTime;
		}
		// The loop's last blend uses a value at or below 1, so full opacity is set explicitly
		// after it.
		m_Glass_1_On.color = new Color(1f, 1f, 1f, 1f);

		Common.Shared.m_isPopupAni = false;
	}

	public void Use_Item_2()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni) return;

		if (Inventory.Shared.IsUsingItem("c3_s5_item_anti-B") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			StartCoroutine("Show_2_Loop");
		}
	}

	IEnumerator Show_2_Loop()
	{
		Common.Shared.m_isPopupAni = true;

		float _time = 0;
		while (_time <= 1.0f)
		{
			yield return null;
			m_Glass_2_On.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), _time);
			_time += 2.0f * Time.deltaTime;
		}
		m_Glass_2_On.color = new Color(1f, 1f, 1f, 1f);

		Common.Shared.m_isPopupAni = false;
	}

	public void Use_Item_3()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni) return;

		if (Inventory.Shared.IsUsingItem("c3_s5_item_anti-D") == true)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			StartCoroutine("Show_3_Loop");
		}
	}

	IEnumerator Show_3_Loop()
	{
		Common.Shared.m_isPopupAni = true;

		float _time = 0;
		while (_time <= 1.0f)
		{
			yield return null;
			m_Glass_3_On.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), _time);
			_time += 2.0f * Time.deltaTime;
		}
		m_Glass_3_On.color = new Color(1f, 1f, 1f, 1f);

		Common.Shared.m_isPopupAni = false;
	}
}
