// Stand-in for Google mobile ads' interstitial ad. No network: a load succeeds on a later
// frame (on the main thread), and showing it is accepted.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>A load never fails here.</summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }

        public void LoadAd(AdRequest request)
        {
            Engine.Post(() =>
            {
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>Whether a load has finished.</summary>
        public bool IsLoaded() { return loaded; }

        public void Show() { }
    }
}
