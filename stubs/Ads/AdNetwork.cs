// Stand-in for the ad network SDK (no ad network here): its rewarded video and interstitial are always ready, "play" for a set time of game time and end watched.
using System;
using System.Collections;
using UnityEngine;

namespace AdNetwork
{
    public class AdNetworkPlayer : MonoBehaviour
    {
        // How long an ad plays, in unscaled game time (the engine's frames).
        public const float AdDurationSeconds = 2f;

        public bool IsRewardedVideoReady()
        {
            return true;
        }

        public bool IsInterstitialReady()
        {
            return true;
        }

        // Plays a rewarded video; onClosed(true) once it was watched to the end.
        public void ShowRewardedVideo(Action<bool> onClosed)
        {
            StartCoroutine(Play("rewarded video", () => onClosed(true)));
        }

        public void ShowInterstitial(Action onClosed)
        {
            StartCoroutine(Play("interstitial", onClosed));
        }

        private IEnumerator Play(string adKind, Action onClosed)
        {
            Debug.Log("Ad network: " + adKind + " started");
            yield return new WaitForSecondsRealtime(AdDurationSeconds);
            Debug.Log("Ad network: " + adKind + " watched");
            onClosed();
        }
    }
}
