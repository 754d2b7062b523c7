using UnityEngine;

/// <summary>
/// Result of the support-reward check: the success texts with the coins granted, or the failure
/// texts. The texts are the table entries 33 to 36.
/// </summary>
public class Popup_ContactUsCheck : UI_Popup_Base
{
	[SerializeField]
	private UILabel m_Title;

	[SerializeField]
	private UILabel m_Text;

	[SerializeField]
	private UILabel m_CoinCount;


	public void Set_Popup( bool _success, int _coins )
	{
		m_CoinCount.gameObject.SetActive( _success );

		if( _success )
		{
			m_Title.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eContactUsPopup_Success_Title);
			m_Text.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eContactUsPopup_Success_Text);
			m_CoinCount.text = _coins.ToString ();
		}
		else
		{
			m_Title.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eContactUsPopup_Fail_Title);
			m_Text.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eContactUsPopup_Fail_Text);
		}
	}
}
