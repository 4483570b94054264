// Stand-ins for the Unity Ads, Chartboost and AdMob SDKs, with the members AdsManager and the
// scripts call. There is no network: no ad is ready or loaded until a test's own call marks it so
// (MarkReady). Showing a ready ad uses it up, counts it in shows, finishes at once and reports
// through the SDK's own callback or event. Host.Reset clears them.
namespace UnityEngine
{
    // One network's ad, ready or not, and how many were shown.
    internal class StandInAd
    {
        public bool ready;
        public int shows;

        public void Show()
        {
            if (ready)
            {
                ready = false;
                shows++;
            }
        }
    }
}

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
        internal static StandInAd ad = new StandInAd();

        public static int shows
        {
            get { return ad.shows; }
        }

        public static void MarkReady()
        {
            ad.ready = true;
        }

        public static bool IsReady()
        {
            return ad.ready;
        }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            ShowResult result = ad.ready ? ShowResult.Finished : ShowResult.Failed;
            ad.Show();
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
        internal static UnityEngine.StandInAd ad = new UnityEngine.StandInAd();

        public static int shows
        {
            get { return ad.shows; }
        }

        public static void MarkReady()
        {
            ad.ready = true;
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return ad.ready;
        }

        public static void showInterstitial(CBLocation location)
        {
            ad.Show();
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
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        readonly UnityEngine.StandInAd ad = new UnityEngine.StandInAd();

        public event System.EventHandler<Reward> OnAdRewarded;

        public void MarkReady()
        {
            ad.ready = true;
        }

        public bool IsLoaded()
        {
            return ad.ready;
        }

        public void Show()
        {
            if (ad.ready)
            {
                ad.Show();
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            }
        }
    }

    // Readiness and shows are kept for all of AdMob's interstitials together.
    public class InterstitialAd
    {
        internal static UnityEngine.StandInAd ad = new UnityEngine.StandInAd();

        public InterstitialAd(string adUnitId)
        {
        }

        public static int shows
        {
            get { return ad.shows; }
        }

        public static void MarkReady()
        {
            ad.ready = true;
        }

        public bool IsLoaded()
        {
            return ad.ready;
        }

        public void Show()
        {
            ad.Show();
        }
    }
}
