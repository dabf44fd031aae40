// Stand-in for the device's web view: it keeps the page it was asked to show and shows nothing.
namespace Device
{
    public static class WebView
    {
        /// <summary>The address last shown, or null.</summary>
        public static string Url { get; private set; }

        public static void Show(string url)
        {
            Url = url;
        }
    }
}
