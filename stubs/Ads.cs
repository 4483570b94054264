// Stand-ins for the Unity Ads, Chartboost and AdMob SDKs, with the members AdsManager and the
// scripts call. There is no network: no ad is ready or loaded until a test's own call marks it so
// (MarkReady). Showing a ready ad uses it up, counts it in shows, finishes at once and reports
// through the SDK's own callback or event. Host.Reset clears them.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        public static int shows;

        public static void MarkReady()
        {
            ready = true;
        }

        internal static void Reset()
        {
            ready = false;
            shows = 0;
        }

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
            if (ready)
            {
                ready = false;
                shows++;
            }
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static bool cached;
        public static int shows;

        public static void MarkReady()
        {
            cached = true;
        }

        internal static void Reset()
        {
            cached = false;
            shows = 0;
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached;
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached)
            {
                cached = false;
                shows++;
            }
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class Reward : System.EventArgs
    {
        public string Type;
        public double Amount;
    }

    // AdMob's rewarded video, one for the app.
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        bool loaded;
        public int shows;

        public event System.EventHandler<Reward> OnAdRewarded;

        public void MarkReady()
        {
            loaded = true;
        }

        internal static void Reset()
        {
            Instance = new RewardBasedVideoAd();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                shows++;
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            }
        }
    }

    // Readiness and shows are kept for all of AdMob's interstitials together.
    public class InterstitialAd
    {
        static bool loaded;
        public static int shows;

        public InterstitialAd(string adUnitId)
        {
        }

        public static void MarkReady()
        {
            loaded = true;
        }

        internal static void Reset()
        {
            loaded = false;
            shows = 0;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                shows++;
            }
        }
    }
}
