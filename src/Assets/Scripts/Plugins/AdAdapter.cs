/*
 * Puts rewarded videos and interstitials from an ad network behind one singleton, and reports each
 * ad's start and end through two shared Action fields. Awakened adds the network player to the
 * same GameObject, and every other member dereferences it, so Awakened must run first. Each show
 * method checks readiness itself; when an ad is not ready, it calls the caller's callback at once
 * and raises no start or end event. Interstitials are also held back by a no-ads flag and by three
 * time windows.
 */
using System;
using AdNetwork;

namespace JalvoVio
{
    public class AdAdapter : Singleton<AdAdapter>
    {
        /// <summary>
        /// These start as empty delegates, so they can be invoked while nobody subscribes.
        /// </summary>
        public Action OnAnyAdStarted = delegate { };
        public Action OnAnyAdEnded = delegate { };

        private AdNetworkPlayer adNetwork;

        protected override void Awakened()
        {
            adNetwork = gameObject.AddComponent<AdNetworkPlayer>();
        }

        public bool IsRewardedVideoReady()
        {
            return adNetwork.IsRewardedVideoReady();
        }

        /// <summary>
        /// Calls back with true when the video was watched to the end.
        /// </summary>
        public void ShowRewardedVideo(Action<bool> onRewardedVideoEnded)
        {
            if (!IsRewardedVideoReady())
            {
                onRewardedVideoEnded(false);
                return;
            }

            OnAnyAdStarted();
            // OnAnyAdEnded fires before the caller's callback, so shared listeners run before the
            // caller learns whether the video was fully watched.
            adNetwork.ShowRewardedVideo(wasFullyWatched =>
            {
                OnAnyAdEnded();
                onRewardedVideoEnded(wasFullyWatched);
            });
        }

        public bool IsInterstitialReady()
        {
            return !StoredDataHelper.HasNoAds() && IsAdsFreeTimeOver() && adNetwork.IsInterstitialReady();
        }

        public void ShowInterstitial(Action onInterstitialEnded)
        {
            if (!IsInterstitialReady())
            {
                onInterstitialEnded();
                return;
            }

            // The time is stamped before showing, so IsInterstitialReady returns false for the
            // next AdsFreeTimeAfterLastInterstitialShowed seconds. Rewarded videos never update
            // this time.
            DeviceData.LastTimeAdShowed = DateTime.Now;
            OnAnyAdStarted();
            adNetwork.ShowInterstitial(() =>
            {
                OnAnyAdEnded();
                onInterstitialEnded();
            });
        }

        private bool IsAdsFreeTimeOver()
        {
            double installedAgo = (DateTime.Now - DeviceData.InstallTime).TotalSeconds;
            double appStartedAgo = (DateTime.Now - DeviceData.AppStartedTime).TotalSeconds;
            double lastInterstitialShowedAgo = (DateTime.Now - DeviceData.LastTimeAdShowed).TotalSeconds;

            // All three checks are strict. With AdsFreeTimeAfterAppStarted at 60 and the app
            // started exactly 60 seconds ago, 60 > 60 fails and no interstitial is shown.
            return installedAgo > GTMParameters.AdsFreeTimeAfterAppInstalled
                   && appStartedAgo > GTMParameters.AdsFreeTimeAfterAppStarted
                   && lastInterstitialShowedAgo > GTMParameters.AdsFreeTimeAfterLastInterstitialShowed;
        }
    }
}
