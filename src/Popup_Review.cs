/*
 * Fills the review popup's label from XmlManager text on Start; Set_Yes plays the button sound,
 * opens an external URL through Application.OpenURL and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Messages;

public class Popup_Review : UI_Popup_Base {

	[SerializeField] UILabel m_Text;

	void Start()
	{
		m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eReview_Text);
	}

	public void Set_Yes()
	{
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_Button);
		Application.OpenURL("market://details?id=com.example.dr");
		Popup_Close ();
	}
}
