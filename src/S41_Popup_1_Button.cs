/*
 * Ends a toggle's up or down animation by releasing the shared popup-animation lock and enabling
 * the collider for the opposite move while disabling the other; either collider may be null.
 */
using COMMON;
using UnityEngine;

public class S41_Popup_1_Button : MonoBehaviour
{
	[SerializeField]
	private Collider2D m_UpButton;

	[SerializeField]
	private Collider2D m_DownButton;

	public void Ani_Up_End()
	{
		Common.Shared.m_isPopupAni = false;
		if (m_DownButton != null)
		{
			m_DownButton.enabled = true;
		}
		if (m_UpButton != null)
		{
			m_UpButton.enabled = false;
		}
	}

	public void Ani_Down_End()
	{
		Common.Shared.m_isPopupAni = false;
		if (m_DownButton != null)
		{
			m_DownButton.enabled = false;
		}
		if (m_UpButton != null)
		{
			m_UpButton.enabled = true;
		}
	}
}
