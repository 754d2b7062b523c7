/*
 * Leaves the stage from the exit popup: it plays the button sound, lifts the touch block and popup
 * flag, shows an interstitial ad if any of the seven listed stage-clear keys is saved, and loads
 * the stage select scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Popup_InGameExit : UI_Popup_Base {

	public void Set_Home()
	{
		SoundManager.GetInstance ().Play_Common_SE(COMMON.eSE.eSE_Button);
		TouchController.GetInstance().IsNoTouch = false;
		COMMON.Common.Shared.m_isPopupAni = false;

		string stage7Clear = DataManager.Shard.Load_Data("Stage_7_Clear");
		string stage15Clear = DataManager.Shard.Load_Data("Stage_15_Clear");
		string stage29Clear = DataManager.Shard.Load_Data("Stage_29_Clear");
		string stage37Clear = DataManager.Shard.Load_Data("Stage_37_Clear");
		string stage48Clear = DataManager.Shard.Load_Data("Stage_48_Clear");
		string stage54Clear = DataManager.Shard.Load_Data("Stage_54_Clear");
		string stage64Clear = DataManager.Shard.Load_Data("Stage_64_Clear");


		if (stage7Clear != null || stage15Clear != null || stage29Clear != null || stage37Clear != null || stage48Clear != null
			|| stage54Clear != null || stage64Clear != null)
		{
			AdsManager.GetInstance().ShowInterstitialAd();
		}

		SceneManager.LoadScene("Scene_StageSelect");
	}
}
