// Stand-in for the Audience Network service (AudienceNetwork): no ads are fetched; an ad loads when it has
// a placement id, and a shown ad is written to the console and calls its delegates as the player would; a
// rewarded video's reward is validated only when the ad carries reward data.
using System;
using UnityEngine;

namespace AudienceNetwork {
    public static class AdSettings {
        public static bool isChildDirected;

        public static void SetIsChildDirected (bool childDirected) {
            isChildDirected = childDirected;
        }
    }

    public class RewardData {
        public string UserId;
        public string Currency;
    }

    // What both kinds of ad share: loading by placement id, showing only once loaded, disposing.
    public abstract class Ad {
        readonly string placementId;
        bool loaded, disposed;

        protected Ad (string placementId) {
            this.placementId = placementId;
        }

        public void Register (GameObject gameObject) { }

        protected void Load (Action didLoad, Action<string> didFailWithError) {
            loaded = !string.IsNullOrEmpty (placementId);
            if (loaded)
                didLoad ();
            else
                didFailWithError ("no placement id");
        }

        protected bool Show (Action willLogImpression) {
            if (!loaded || disposed)
                return false;
            Debug.Log ("Audience Network shows placement " + placementId);
            willLogImpression ();
            return true;
        }

        public void Dispose () {
            disposed = true;
            Debug.Log ("Audience Network disposed placement " + placementId);
        }
    }

    public class InterstitialAd : Ad {
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public Action interstitialAdDidClose, interstitialAdActivityDestroyed;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd (string placementId) : base (placementId) { }

        public void LoadAd () {
            Load (InterstitialAdDidLoad, InterstitialAdDidFailWithError);
        }

        public void Show () {
            if (Show (InterstitialAdWillLogImpression))
                interstitialAdDidClose ();
        }
    }

    public class RewardedVideoAd : Ad {
        public Action RewardedVideoAdDidLoad, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick;
        public Action RewardedVideoAdDidSucceed, RewardedVideoAdDidFail, RewardedVideoAdDidClose, rewardedVideoAdActivityDestroyed;
        public Action<string> RewardedVideoAdDidFailWithError;
        readonly RewardData rewardData;

        public RewardedVideoAd (string placementId, RewardData rewardData = null) : base (placementId) {
            this.rewardData = rewardData;
        }

        public void LoadAd () {
            Load (RewardedVideoAdDidLoad, RewardedVideoAdDidFailWithError);
        }

        public void Show () {
            if (!Show (RewardedVideoAdWillLogImpression))
                return;
            (rewardData != null ? RewardedVideoAdDidSucceed : RewardedVideoAdDidFail) ();
            RewardedVideoAdDidClose ();
        }
    }
}
