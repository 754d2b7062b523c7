/*
 * Each time this popup is enabled, hides its three reward objects and shows the one whose antenna
 * counterpart is active, checking insecticide, then key, then tonic; if none is active, all stay
 * hidden.
 */
using UnityEngine;

public class S58_Popup_2 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Antenna_Insecticide;

	[SerializeField]
	private GameObject m_Antenna_key;

	[SerializeField]
	private GameObject m_Antenna_Tonic;

	[SerializeField]
	private GameObject m_Insecticide;

	[SerializeField]
	private GameObject m_key;

	[SerializeField]
	private GameObject m_Tonic;

	private void OnEnable()
	{
		m_Insecticide.SetActive(false);
		m_key.SetActive(false);
		m_Tonic.SetActive(false);
		if (m_Antenna_Insecticide.activeSelf)
		{
			m_Insecticide.SetActive(true);
		}
		else if (m_Antenna_key.activeSelf)
		{
			m_key.SetActive(true);
		}
		else if (m_Antenna_Tonic.activeSelf)
		{
			m_Tonic.SetActive(true);
		}
	}
}
