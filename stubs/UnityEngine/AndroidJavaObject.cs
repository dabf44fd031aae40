// Stand-in for the Android activity reached through AndroidJavaObject: there is no device, so its
// calls are accepted and answer nothing, but for getUserCountry, which answers this machine's
// region ("GB" under LANG=en_GB.UTF-8; "" where none is set).
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getUserCountry") return (T)(object)Country();
            return default(T);
        }

        /// <summary>The two letters of the machine's region; the invariant culture's ("IV") is none.</summary>
        static string Country()
        {
            RegionInfo region = RegionInfo.CurrentRegion;
            return region.Name == "IV" ? string.Empty : region.TwoLetterISORegionName;
        }
    }
}
