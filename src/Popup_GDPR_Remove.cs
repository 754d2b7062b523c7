using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Asks whether to withdraw consent. Yes clears the saved agreement and restarts at the consent
/// gate, as GDPRController's AppQuit and GameRestart do.
/// </summary>
public class Popup_GDPR_Remove : UI_Popup_Base
{
	public void Set_Yes()
	{
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_Button);
		Velrovo.Prefs.SetBoolean( Velrovo.PrefsKeys.isAgreeGDPR, false );
		SceneManager.LoadScene("Scene_Check");
	}
}
