// Stand-in for the Chartboost ad service: not rebuilt. Caching makes an ad ready for its location;
// showing one counts it and uses it up.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        /// <summary>How many interstitials were shown.</summary>
        public static int shown;

        public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
        public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) shown++;
        }

        internal static void Reset() { cached.Clear(); shown = 0; }
    }
}
