// Stand-in for Google mobile ads' native ad loader and its builder. No network: a load
// succeeds on a later frame (on the main thread) with a custom native ad of blank assets.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdLoader
    {
        Action<CustomNativeTemplateAd, string> onClick;

        public event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>A load never fails here.</summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }

        public void LoadAd(AdRequest request)
        {
            Engine.Post(() =>
            {
                CustomNativeTemplateAd ad = new CustomNativeTemplateAd(onClick);
                if (OnCustomNativeTemplateAdLoaded != null)
                    OnCustomNativeTemplateAdLoaded(this, new CustomNativeEventArgs { nativeAd = ad });
            });
        }

        public class Builder
        {
            readonly AdLoader loader = new AdLoader();

            public Builder(string adUnitId) { }

            /// <summary>Custom native ads of that template; a click on an asset calls onClick with the ad and the asset's name.</summary>
            public Builder ForCustomNativeAd(string templateId, Action<CustomNativeTemplateAd, string> onClick)
            {
                loader.onClick = onClick;
                return this;
            }

            public AdLoader Build() { return loader; }
        }
    }
}
