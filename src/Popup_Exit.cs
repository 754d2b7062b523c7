using UnityEngine;

/// <summary>
/// The stage select screen's exit popup: shows the exit text, and Yes quits the game.
/// </summary>
public class Popup_Exit : UI_Popup_Base {

	[SerializeField] UILabel m_Text;

	void Start()
	{
		m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)COMMON.eTextData.eExit_Text);
	}

	public void Set_Yes()
	{
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_Button);
		Application.Quit();
	}
}
