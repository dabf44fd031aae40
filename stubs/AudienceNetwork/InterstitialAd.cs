// Stand-in for Audience Network's interstitial ad. No network: a load succeeds on a later
// frame, and showing it is accepted. Callbacks run on the main thread.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public InterstitialAd(string placementId) { }

        public Action InterstitialAdDidLoad { get; set; }
        public Action<string> InterstitialAdDidFailWithError { get; set; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            Engine.Post(() => { if (InterstitialAdDidLoad != null) InterstitialAdDidLoad(); });
        }

        public void Show() { }
    }
}
