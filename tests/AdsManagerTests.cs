using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// One AdsManager lives through all tests, as in the game, so they share one class and run in turn.
public class AdsManagerTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own writer and sees only
    /// what it printed.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly GameObject panel = new GameObject();
    readonly manager game;
    readonly BikeControl bike;
    readonly AdsManager ads;

    public AdsManagerTests()
    {
        // These switches are static and outlive a test, so each is reset here. Turning
        // FullScreenAd.HasAds on also answers loads an earlier test left waiting, while output
        // still goes to the old writer.
        FullScreenAd.HasAds = true;
        Advertisement.HasAds = true;
        Advertisement.Result = ShowResult.Finished;
        Advertisement.NotReady = null;
        RewardBasedVideoAd.Finishes = true;
        game = new GameObject().AddComponent<manager>();
        game.panel = panel;
        game.message = new GameObject().AddComponent<Text>();
        game.count_respawn = 3;
        bike = new GameObject().AddComponent<BikeControl>();
        bike.checkPoint = new GameObject().transform;
        // The identity rotation differs from the bike's zero default, and the origin differs from
        // (25, 2, 0), so AtCheckPoint holds only after a reset copies both.
        bike.checkPoint.rotation = new Quaternion { w = 1 };
        bike.transform.position = new Vector3(25, 2, 0);
        // After the first test this copy is expected to destroy itself, so Instance stays the
        // first manager.
        new GameObject().AddComponent<AdsManager>();
        ads = AdsManager.Instance;
        // Initialised before Console.SetOut, so its line stays out of the log; the Unity init test
        // relies on that.
        ads.InitUnityadd("1");
        Console.SetOut(log);
    }

    string[] Lines()
    {
        return log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    string Events(string ad)
    {
        // For example, "AdMob InterstitialAd i loaded" and "AdMob InterstitialAd i shown" become
        // "loaded shown".
        return string.Join(" ", Lines()).Replace(ad + " ", "");
    }

    bool AtCheckPoint()
    {
        // Compares the structs field by field with their default Equals, so both values must be
        // copied exactly.
        return bike.transform.position.Equals(bike.checkPoint.position) && bike.transform.rotation.Equals(bike.checkPoint.rotation);
    }

    [Fact]
    public void LaterCopyDestroysItselfAndTheFirstStays()
    {
        var copy = new GameObject().AddComponent<AdsManager>();
        // The stub's operator makes a destroyed object equal null, so these checks mean the copy
        // and its GameObject were destroyed.
        Assert.True(copy == null);
        Assert.True(copy.gameObject == null);
        Assert.Same(ads, AdsManager.Instance);
        Assert.False(ads == null);
    }

    [Fact]
    public void BannersLoadHiddenThenShowAndHide()
    {
        ads.initAdmobBanner("s");
        ads.initAdmob_LargeBanner("l");
        ads.initAdmobSmartBanner("b");
        ads.showSmallBanner();
        ads.hideSmallBanner();
        ads.showBanner_Large();
        ads.hideBanner_Large();
        ads.showSmartBanner();
        ads.hideSmartBanner();
        ads.ShowBannerAtBottom();
        ads.HideBanner();
        // BannerAtLeft is static, so it is set back before the test ends; while it is on, the
        // large banner goes BottomLeft.
        AdsManager.BannerAtLeft = true;
        ads.initAdmob_LargeBanner("left");
        AdsManager.BannerAtLeft = false;
        string small = "AdMob BannerView s (Banner, Top) ", large = "AdMob BannerView l (MediumRectangle, Bottom) ", smart = "AdMob BannerView b (SmartBanner, Bottom) ";
        // Each init loads its banner and then hides it; ShowBannerAtBottom shows the smart banner,
        // while HideBanner hides the small one.
        Assert.Equal(new[]
        {
            small + "loaded", small + "hidden", large + "loaded", large + "hidden", smart + "loaded", smart + "hidden",
            small + "shown", small + "hidden", large + "shown", large + "hidden", smart + "shown", smart + "hidden", smart + "shown", small + "hidden",
            "AdMob BannerView left (MediumRectangle, BottomLeft) loaded", "AdMob BannerView left (MediumRectangle, BottomLeft) hidden"
        }, Lines());
    }

    [Fact]
    public void InterstitialShowsWhenLoadedAndHideCancelsAPendingShow()
    {
        ads.initAdmobInterstitial("i");
        FullScreenAd.HasAds = false;
        ads.ShowInterstitail();
        ads.ShowInterstitail();
        // Switching on answers every waiting load in turn, so the pending show plays between
        // loads, giving "loaded shown closed loaded loaded".
        FullScreenAd.HasAds = true;
        FullScreenAd.HasAds = false;
        ads.ShowInterstitail();
        ads.ShowInterstitail();
        // Hiding before the loads are answered leaves the final switch giving "loaded loaded" with
        // no show after.
        ads.HideAdmobInterstitial();
        FullScreenAd.HasAds = true;
        Assert.Equal("loaded shown closed loaded shown closed loaded loaded shown closed loaded loaded", Events("AdMob InterstitialAd i"));
    }

    [Fact]
    public void AdMobRewardPutsTheBikeBackAndTheCloseLoadsTheNext()
    {
        // With loads waiting, the show finds no video and the manager's message is set instead.
        FullScreenAd.HasAds = false;
        ads.RequestRewardBasedVideo("r");
        ads.ShowRewardBasedVideo();
        Assert.Equal("No video available", game.message.text);
        FullScreenAd.HasAds = true;
        // The video closes before its reward, so the bike and panel stay as they were.
        RewardBasedVideoAd.Finishes = false;
        ads.ShowRewardBasedVideo();
        Assert.False(AtCheckPoint());
        Assert.True(panel.activeSelf);
        RewardBasedVideoAd.Finishes = true;
        ads.RequestRewardBasedVideo("r");
        ads.ShowRewardBasedVideo();
        Assert.True(AtCheckPoint());
        Assert.False(panel.activeSelf);
        // The rewarded play resets the bike, hides the panel and takes count_respawn from 3 to 0.
        Assert.Equal(0, game.count_respawn);
        Assert.Equal("loaded loaded shown started closed loaded loaded shown started rewarded closed loaded", Events("AdMob RewardBasedVideoAd r"));
    }

    [Fact]
    public void UnityAdsInitialiseOnceAndShowOnlyWhenReady()
    {
        // No second "initialized" line is expected in the log, since the constructor already
        // initialised Unity Ads.
        ads.InitUnityadd("2");
        ads.ShowUnityADS();
        ads.showUnity();
        Advertisement.HasAds = false;
        ads.ShowUnityADS();
        ads.showUnity();
        Assert.Equal("default shown: Finished default shown: Finished", Events("Unity Ads"));
    }

    [Fact]
    public void UnityRewardMovesTheBikeOnlyWhenFinishedAtThreeRespawns()
    {
        Advertisement.Result = ShowResult.Skipped;
        ads.ShowRewardedUnityADS();
        Advertisement.HasAds = false;
        ads.ShowRewardedUnityADS();
        Assert.True(panel.activeSelf);
        Assert.Equal(3, game.count_respawn);
        // The bare "Skipped" and "No award given" lines come from Debug.Log; a skip and a failed
        // fetch both leave the panel and the count untouched.
        Assert.Equal("rewardedVideo shown: Skipped Skipped No award given. Result was :: Skipped UnityAD Failed to Fetch", Events("Unity Ads"));
        Advertisement.HasAds = true;
        Advertisement.Result = ShowResult.Finished;
        // At 2 respawns a finished video hides the panel and zeroes the count but leaves the bike;
        // at 3 it also moves the bike.
        game.count_respawn = 2;
        ads.ShowRewardedUnityADS();
        Assert.False(AtCheckPoint());
        Assert.False(panel.activeSelf);
        Assert.Equal(0, game.count_respawn);
        game.count_respawn = 3;
        ads.ShowRewardedUnityADS();
        Assert.True(AtCheckPoint());
    }

    [Fact]
    public void RewardedVideoPrefersUnityThenAdMob()
    {
        // Only the default placement is unready, so Unity still plays rewardedVideo first; with
        // Unity off, the loaded AdMob video plays.
        Advertisement.NotReady = "default";
        ads.RequestRewardBasedVideo("r");
        ads.ShowRewardedVideo();
        Advertisement.HasAds = false;
        ads.ShowRewardedVideo();
        Assert.Equal("loaded Unity Ads rewardedVideo shown: Finished Finished shown started rewarded closed loaded", Events("AdMob RewardBasedVideoAd r"));
    }

    [Fact]
    public void FallbackChains()
    {
        ads.initAdmobInterstitial("i");
        // With both networks ready, showUnityAdmob uses Unity's default placement,
        // showUnityHeyzapAdmob its video placement, and showHeyzapUnityAdmob the interstitial.
        ads.showUnityAdmob();
        ads.showUnityHeyzapAdmob();
        ads.showHeyzapUnityAdmob();
        Advertisement.HasAds = false;
        ads.showUnityAdmob();
        // Turning AdMob off does not unload the interstitial reloaded after the last close, so the
        // next call still shows it, and only its reload waits.
        FullScreenAd.HasAds = false;
        ads.showUnityHeyzapAdmob();
        ads.showHeyzapUnityAdmob();
        Advertisement.HasAds = true;
        // With only Unity ready, the video placement plays; switching AdMob on then answers the
        // one waiting reload.
        ads.showHeyzapUnityAdmob();
        FullScreenAd.HasAds = true;
        Assert.Equal("loaded Unity Ads default shown: Finished Unity Ads video shown: Finished shown closed loaded shown closed loaded shown closed Unity Ads video shown: Finished loaded", Events("AdMob InterstitialAd i"));
    }
}
