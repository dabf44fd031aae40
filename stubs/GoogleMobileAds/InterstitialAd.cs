// Stand-in for Google mobile ads' interstitial ad. No network: a load succeeds a second of game
// time later (on the main thread), as over a network; showing it writes a line and uses the ad
// up, as the SDK's does.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        /// <summary>The seconds a load takes.</summary>
        const float LoadTime = 1f;

        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>A load never fails here.</summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }

        public void LoadAd(AdRequest request)
        {
            Engine.After(LoadTime, delegate
            {
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>Whether a load has finished.</summary>
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Interstitial ad shown: " + adUnitId);
        }
    }
}
