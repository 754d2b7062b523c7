/*
 * Drives the stage result popup: Set_Clear or Set_GameOver choose which parts show, and Set_Home,
 * Set_Next and Set_Restart leave it. Each leaving method plays the button sound, lifts the touch
 * block and popup flag, shows an interstitial ad if any of seven saved stage-clear keys exists,
 * and then loads the stage select or in-game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Popup_Clear : UI_Popup_Base {

	[SerializeField] GameObject m_ClearObj;
	[SerializeField] GameObject m_Title_Clear;
	[SerializeField] GameObject m_Button_Home;
	[SerializeField] GameObject m_Button_Next;
	[SerializeField] GameObject m_Button_Replay;

	public void Set_Clear()
	{
		m_ClearObj.SetActive (true);
		m_Title_Clear.SetActive (true);
		m_Button_Home.SetActive (true);
		m_Button_Next.SetActive (true);
		m_Button_Replay.SetActive (true);
        // These are the last stages of each chapter, the running totals 14, 28, 36, 47, 53, 63 and
        // 66 of the chapter sizes InGameStartAni uses, so no Next button is offered there.
        if (COMMON.Common.Shared.m_SelectStage == 14 || COMMON.Common.Shared.m_SelectStage == 28 || COMMON.Common.Shared.m_SelectStage == 36 || COMMON.Common.Shared.m_SelectStage == 47 || COMMON.Common.Shared.m_SelectStage == 53 || COMMON.Common.Shared.m_SelectStage == 63 || COMMON.Common.Shared.m_SelectStage == 66)
        {
			m_Button_Next.SetActive(false);
		}
	}

	public void Set_GameOver()
	{
		// Game over hides the clear object and Next, leaving Home and Replay; the title object is
		// left as it was.
		m_ClearObj.SetActive(false);
		m_Button_Home.SetActive (true);
		m_Button_Next.SetActive (false);
		m_Button_Replay.SetActive (true);
	}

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


		// A non-null Load_Data result counts as cleared and the value itself is not read; until
		// one of these stages is cleared, no ad is shown.
		if (stage7Clear != null || stage15Clear != null || stage29Clear != null || stage37Clear != null || stage48Clear != null
			|| stage54Clear != null || stage64Clear != null)
		{
			AdsManager.GetInstance().ShowInterstitialAd();
		}

		SceneManager.LoadScene("Scene_StageSelect");
	}

	public void Set_Next()
	{
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
		TouchController.GetInstance().IsNoTouch = false;
		COMMON.Common.Shared.m_isPopupAni = false;
		// InGameManager.Awake in the reloaded scene reads the incremented stage, so this must
		// happen before LoadScene.
		COMMON.Common.Shared.m_SelectStage ++;

		string stage7Clear = DataManager.Shard.Load_Data ("Stage_7_Clear");
		string stage15Clear = DataManager.Shard.Load_Data ("Stage_15_Clear");
		string stage29Clear = DataManager.Shard.Load_Data ("Stage_29_Clear");
		string stage37Clear = DataManager.Shard.Load_Data ("Stage_37_Clear");
		string stage48Clear = DataManager.Shard.Load_Data ("Stage_48_Clear");
		string stage54Clear = DataManager.Shard.Load_Data ("Stage_54_Clear");
		string stage64Clear = DataManager.Shard.Load_Data ("Stage_64_Clear");


		if (stage7Clear != null || stage15Clear != null || stage29Clear != null || stage37Clear != null || stage48Clear != null
		    || stage54Clear != null || stage64Clear != null) {
			AdsManager.GetInstance ().ShowInterstitialAd ();
		}

		SceneManager.LoadScene( "Scene_InGame" );
	}

	public void Set_Restart()
	{
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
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

		// Reloads the in-game scene with m_SelectStage unchanged, which replays the same stage.
		SceneManager.LoadScene("Scene_InGame");
	}
}
