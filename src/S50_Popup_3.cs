/*
 * Each tap advances the pillar one stage, from the first object to the fourth. Reaching the fourth
 * also shows the key and reports step 0, and a later tap hides the key and adds it to the
 * inventory.
 */
using COMMON;
using UnityEngine;
using UnityEngine.UI;
//S50_Popup_3 기둥
public class S50_Popup_3 : UI_Popup_Base
{
	public void Use_Item()
	{
		if (this.m_pillar1.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
			this.m_pillar1.SetActive(false);
			this.m_pillar2.SetActive(true);
			// Returning after each stage keeps one tap to one step; without it, the pillar just
			// shown would pass the next check in the same call.
			return;
		}
		if (this.m_pillar2.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
			this.m_pillar2.SetActive(false);
			this.m_pillar3.SetActive(true);
			return;
		}
		if (this.m_pillar3.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);
			this.m_pillar3.SetActive(false);
			this.m_pillar4.SetActive(true);
			this.m_Key.SetActive(true);
			this.m_SuccessFunc(0);
			return;
		}
		if (this.m_Key.activeSelf)
		{
			this.m_Key.SetActive(false);
			Inventory.Shared.Add_Item("c5_s4_item_key");
		}
	}

	[SerializeField]
	private GameObject m_pillar1;

	[SerializeField]
	private GameObject m_pillar2;

	[SerializeField]
	private GameObject m_pillar3;

	[SerializeField]
	private GameObject m_pillar4;

	[SerializeField]
	private GameObject m_Key;
}
