// Stand-in for Google mobile ads' custom native ad and the event arguments of its loader.
// Its image assets are blank placeholders (ad pictures are art) and its texts are blank;
// a click calls the loader's click callback on a later frame, on the main thread.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
        readonly Action<CustomNativeTemplateAd, string> onClick;

        internal CustomNativeTemplateAd(Action<CustomNativeTemplateAd, string> onClick) { this.onClick = onClick; }

        public Texture2D GetTexture2D(string key) { return new Texture2D { name = key }; }

        public string GetText(string key) { return string.Empty; }

        public void RecordImpression() { }

        public void PerformClick(string assetName)
        {
            Engine.Post(() => { if (onClick != null) onClick(this, assetName); });
        }
    }

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
