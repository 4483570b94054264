/*
 * Plays ads from three networks. Unity rewarded videos call a reward method only when the result
 * is Finished. AdMob's rewarded video first stores a code, and its OnAdRewarded handler turns that
 * code into a flag or a message. Awake must run before OnEnable, because OnEnable subscribes to
 * the rewarded-video object that Awake fetches.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows each network's interstitials and rewarded videos. A finished Unity video pays at once;
/// AdMob's reward only raises the flag of its code (1 gameplayNativeReward, 2 skipLevelReward,
/// 3 doubleReward), which GameStateManager.Update pays on the main thread. Code 5 pays the level
/// select's reward.
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last AdsManager to wake is the one callers reach.
    /// </summary>
    public static AdsManager instance;

    public bool gameplayNativeReward;
    public bool skipLevelReward;
    public bool doubleReward;

    public RewardBasedVideoAd rewardBasedVideo;
    public string admobInterstitialId;

    private InterstitialAd interstitial;
    private int rewardCode;

    void Awake()
    {
        instance = this;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        interstitial = new InterstitialAd(admobInterstitialId);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps exactly one handler attached while
        // the manager is enabled.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    void OnDisable()
    {
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    public void ShowUnityAd()
    {
        Advertisement.Show("video");
    }

    public void ShowAdmobInterstitial()
    {
        // If the interstitial is not loaded, this does nothing and reports nothing.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void ShowChartboostInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public void ShowUnityRewardedVideoForGameplayCoins()
    {
        ShowUnityRewardedVideo(GameStateManager.instance.GetRewardedForGameplayCoins);
    }

    public void ShowUnityRewardedVideoForSkipLevel()
    {
        ShowUnityRewardedVideo(GameStateManager.instance.SkipTheLevel);
    }

    public void ShowUnityRewardedVideoForDoubleReward()
    {
        ShowUnityRewardedVideo(GameStateManager.instance.DoubleTheReward);
    }

    public void ShowUnityRewardedVideoForMainMenu()
    {
        ShowUnityRewardedVideo(SelectionMood.instance.YesLevelSelectReward);
    }

    void ShowUnityRewardedVideo(System.Action reward)
    {
        ShowOptions options = new ShowOptions();
        // Skipped and Failed results pay nothing.
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                reward();
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }

    public void ShowAdmobRewardBasedVideo(int code)
    {
        // The code is stored even when no video is loaded, so the next reward event pays whichever
        // code was set last.
        rewardCode = code;
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Any code other than 1, 2, 3 or 5, for example 4, is ignored.
        if (rewardCode == 1)
        {
            gameplayNativeReward = true;
        }
        else if (rewardCode == 2)
        {
            skipLevelReward = true;
        }
        else if (rewardCode == 3)
        {
            doubleReward = true;
        }
        else if (rewardCode == 5)
        {
            // This calls by name, so a missing GoogleRewardPlayer method on SelectionMood surfaces
            // only at run time.
            SelectionMood.instance.SendMessage("GoogleRewardPlayer");
        }
    }
}
