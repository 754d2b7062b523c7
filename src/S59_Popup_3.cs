/*
 * Runs a popup with an open/close toggle and a spot where a paper item can be placed. Each action
 * reports its own code through m_SuccessFunc: 0 when the paper is placed, 1 when opened and 2 when
 * closed. All three actions return early once m_IsSuccess is set or while the shared
 * popup-animation flag is on.
 */
using UnityEngine;

public class S59_Popup_3 : UI_Popup_Base
{
	[SerializeField] GameObject m_OpenArea;
	[SerializeField] GameObject m_CloseArea;
	[SerializeField] Collider2D m_PaperArea;
	[SerializeField] GameObject m_Paper;

	public void Use_Paper()
	{
		if(m_IsSuccess == true)
			return;

		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		if(Inventory.Shared.IsUsingItem("c6_s6_item_paper2") ==	true)
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);

			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			// Disabling the drop area stops the paper from being placed a second time.
			m_PaperArea.enabled = false;

			m_Paper.SetActive(true);

			m_SuccessFunc(0);
		}
	}

	public void Use_Open()
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;
		
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);
		
		m_OpenArea.SetActive(false);

		m_CloseArea.SetActive(true);
		
		// The paper area stays disabled while open. Use_Close turns it back on only if the paper
		// has not been placed yet.
		m_PaperArea.enabled = false;
		
		m_SuccessFunc(1);
	}
	
	public void Use_Close()
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;
		
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);
		
		m_OpenArea.SetActive(true);
		
		m_CloseArea.SetActive(false);

		if(m_Paper.activeSelf == false)
			m_PaperArea.enabled = true;
		
		m_SuccessFunc(2);
	}
}
