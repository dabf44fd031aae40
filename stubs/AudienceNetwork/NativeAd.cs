// Stand-in for Audience Network's native ad. No network: a load succeeds on a later frame with
// blank texts, and its images are blank placeholders (ad pictures are art). Callbacks run on
// the main thread.
using System;
using System.Collections;
using UnityEngine;

namespace AudienceNetwork
{
    public class NativeAd : UnityEngine.Object, IDisposable
    {
        public NativeAd(string placementId, int adType)
        {
            Title = Body = Subtitle = SocialContext = CallToAction = string.Empty;
            CoverImageURL = IconImageURL = AdChoicesImageURL = string.Empty;
        }

        public Action NativeAdDidLoad { get; set; }
        public Action<string> NativeAdDidFailWithError { get; set; }
        public Action NativeAdWillLogImpression { get; set; }
        public Action NativeAdDidClick { get; set; }

        /// <summary>Kept for the caller: whether it has logged this ad's impression.</summary>
        public bool AdImpression { get; set; }

        public string Title { get; private set; }
        public string Body { get; private set; }
        public string Subtitle { get; private set; }
        public string SocialContext { get; private set; }
        public string CallToAction { get; private set; }
        public string CoverImageURL { get; private set; }
        public string IconImageURL { get; private set; }
        public string AdChoicesImageURL { get; private set; }

        public Sprite CoverImage { get; private set; }
        public Sprite IconImage { get; private set; }

        public void RegisterGameObjectForImpressionNGUI(GameObject gameObject) { }

        public void LoadAd()
        {
            Engine.Post(() => { if (NativeAdDidLoad != null) NativeAdDidLoad(); });
        }

        public void ExternalLogImpression()
        {
            Engine.Post(() => { if (NativeAdWillLogImpression != null) NativeAdWillLogImpression(); });
        }

        public void ExternalClick()
        {
            Engine.Post(() => { if (NativeAdDidClick != null) NativeAdDidClick(); });
        }

        public IEnumerator LoadCoverImage(string url)
        {
            yield return null;
            CoverImage = Blank(url);
        }

        public IEnumerator LoadIconImage(string url)
        {
            yield return null;
            IconImage = Blank(url);
        }

        /// <summary>The choices icon is never shown here, so nothing is kept.</summary>
        public IEnumerator LoadAdChoicesImage(string url)
        {
            yield return null;
        }

        static Sprite Blank(string url)
        {
            return new Sprite { name = url, texture = new Texture2D { name = url } };
        }

        public void Dispose() { }
    }
}
