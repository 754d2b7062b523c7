using UnityEngine;
using Ads;

/// <summary>
/// The game's own front over the ad network: banners, interstitials and rewarded videos. When a
/// rewarded video has been watched to the end, the reward goes to whoever asked for it.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager instance = null;

    eRewardVideoType m_eRewardVideoType;
    Hint m_Hint;

    /// <summary>
    /// Created on first use and kept across scenes.
    /// </summary>
    public static AdsManager GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;

            if (null == instance)
            {
                GameObject _container = new GameObject("AdsManager");
                instance = _container.AddComponent<AdsManager>();
                DontDestroyOnLoad(_container);
            }
        }

        return instance;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public bool IsLoadedRewardVideo()
    {
        return AdNetwork.IsRewardedVideoLoaded();
    }

    /// <summary>
    /// _hint is the hint button that asked, for eVideo_Hint.
    /// </summary>
    public void ShowRewardAd(eRewardVideoType _eRewardVideoType, Hint _hint = null)
    {
        m_eRewardVideoType = _eRewardVideoType;
        m_Hint = _hint;

        AdNetwork.ShowRewardedVideo(Complete_RewardVideo);
    }

    void Complete_RewardVideo()
    {
        if (m_eRewardVideoType == eRewardVideoType.eVideo_Inapp_MainMenu)
        {
            StageSelectManager.GetInstance().Get_VideoAd_Complete();
        }
        else if (m_eRewardVideoType == eRewardVideoType.eVideo_Inapp_Shop)
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_Free();
        }
        else if (m_eRewardVideoType == eRewardVideoType.eVideo_Hint)
        {
            m_Hint.Get_VideoAd_Complete();
        }
    }

    public void ShowBanner()
    {
        AdNetwork.ShowBanner();
    }

    public void HideBanner()
    {
        AdNetwork.HideBanner();
    }

    public void ShowInterstitialAd()
    {
        AdNetwork.ShowInterstitial();
    }
}
