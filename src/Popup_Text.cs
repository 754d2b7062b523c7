/*
 * Message popup with two panels: a reward panel showing a coin count and a plain text panel. Each
 * setter shows one panel, hides the other and fills its text from XmlManager by index.
 */
using UnityEngine;

public class Popup_Text : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_RewardObj;

	[SerializeField]
	private UILabel m_CoinCount;

	[SerializeField]
	private UILabel m_CoinText;

	[SerializeField]
	private GameObject m_NormalObj;

	[SerializeField]
	private UILabel m_NormalText;


	public void Set_Reward_Success( int _count )
	{
		m_NormalObj.SetActive( false );
		m_RewardObj.SetActive( true );

		m_CoinCount.text = _count.ToString ();
		m_CoinText.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eText_Reward_Success_Text);

	}

	public void Set_Reward_Failed()
	{
		m_RewardObj.SetActive (false );
		m_NormalObj.SetActive (true );

		m_NormalText.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eText_Reward_Failed_Text);
	}

	/// <summary>
	/// Uses the same plain panel as a failed reward; only the text index differs.
	/// </summary>
	public void Set_Network_Failed()
	{
		m_RewardObj.SetActive (false);
		m_NormalObj.SetActive (true);

		m_NormalText.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eText_Network_Failed_Text);
	}
}
