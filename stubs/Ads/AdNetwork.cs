// Stand-in for the ad network's SDK: it shows no ad. A rewarded video is always loaded and, once shown, reports itself watched to the end a moment later in game time; banners and interstitials are recorded.
using System;
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        /// <summary>Game time between showing a rewarded video and its watched-to-the-end report.</summary>
        public const float VideoLength = 1f;

        private static Action s_OnWatched;
        private static float s_Left;

        public static bool BannerShown { get; private set; }
        public static int Interstitials { get; private set; }

        static AdNetwork()
        {
            Engine.Tick += Tick;
            Engine.Resetting += () => { s_OnWatched = null; BannerShown = false; Interstitials = 0; };
        }

        public static bool IsRewardedVideoLoaded() { return true; }

        public static void ShowRewardedVideo(Action _onWatched)
        {
            s_OnWatched = _onWatched;
            s_Left = VideoLength;
        }

        public static void ShowBanner() { BannerShown = true; }
        public static void HideBanner() { BannerShown = false; }
        public static void ShowInterstitial() { Interstitials++; }

        private static void Tick(float _dt)
        {
            if (s_OnWatched == null || (s_Left -= _dt) > 0f) return;
            Action _done = s_OnWatched;
            s_OnWatched = null;
            _done();
        }
    }
}
