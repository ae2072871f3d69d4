// Stand-in for the Heyzap ad service (an ad network, not rebuilt here). Each call prints what the
// service would do. A rewarded video is there once fetched and is used up when shown; interstitials
// are always there.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) { Console.WriteLine("ads: started for " + publisherId); }
        public static void SetGdprConsent(bool consent) { Console.WriteLine("ads: GDPR consent " + consent); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool fetched;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static bool IsAvailable() { return fetched; }

        public static void Fetch()
        {
            fetched = true;
            Console.WriteLine("ads: rewarded video fetched");
        }

        // The player watches the whole video.
        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            Console.WriteLine("ads: rewarded video shown");
            if (listener != null) listener("incentivized_result_complete", "");
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static bool IsAvailable() { return true; }

        public static void Show()
        {
            Console.WriteLine("ads: interstitial shown");
            if (listener == null) return;
            listener("show", "");
            listener("hide", "");
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";
        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("ads: banner shown at " + options.Position); }
        public static void Destroy() { Console.WriteLine("ads: banner removed"); }
    }
}
