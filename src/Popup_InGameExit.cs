using UnityEngine;
using UnityEngine.SceneManagement;

public class Popup_InGameExit : UI_Popup_Base {

	public void Set_Home()
	{
		SoundManager.GetInstance ().Play_Common_SE(COMMON.eSE.eSE_Button);
		TouchController.GetInstance().IsNoTouch = false;
		COMMON.Common.Shared.m_isPopupAni = false;

		// Same rule as Popup_Clear: if any listed stage has a stored clear key, an interstitial is
		// shown before returning to stage select.
		string LoadData = DataManager.Shard.Load_Data("Stage_7_Clear");
		string LoadData_2 = DataManager.Shard.Load_Data("Stage_15_Clear");
		string LoadData_3 = DataManager.Shard.Load_Data("Stage_29_Clear");
		string LoadData_4 = DataManager.Shard.Load_Data("Stage_37_Clear");
		string LoadData_5 = DataManager.Shard.Load_Data("Stage_48_Clear");
		string LoadData_6 = DataManager.Shard.Load_Data("Stage_54_Clear");
		string LoadData_7 = DataManager.Shard.Load_Data("Stage_64_Clear");


		if (LoadData != null || LoadData_2 != null || LoadData_3 != null || LoadData_4 != null || LoadData_5 != null
			|| LoadData_6 != null || LoadData_7 != null)
		{
			AdsManager.GetInstance().ShowInterstitialAd();
		}

		SceneManager.LoadScene("Scene_StageSelect");
	}
}
