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
    readonly StringWriter log = new StringWriter();
    readonly GameObject panel = new GameObject();
    readonly manager game;
    readonly BikeControl bike;
    readonly AdsManager ads;

    public AdsManagerTests()
    {
        FullScreenAd.HasAds = true;
        Advertisement.HasAds = true;
        Advertisement.Result = ShowResult.Finished;
        game = new GameObject().AddComponent<manager>();
        game.panel = panel;
        game.message = new GameObject().AddComponent<Text>();
        game.count_respawn = 3;
        bike = new GameObject().AddComponent<BikeControl>();
        bike.checkPoint = new GameObject().transform;
        bike.checkPoint.rotation = new Quaternion { w = 1 };
        bike.transform.position = new Vector3(25, 2, 0);
        new GameObject().AddComponent<AdsManager>();
        ads = AdsManager.Instance;
        ads.InitUnityadd("1");
        Console.SetOut(log);
    }

    string[] Lines()
    {
        return log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    bool AtCheckPoint()
    {
        return bike.transform.position.Equals(bike.checkPoint.position) && bike.transform.rotation.Equals(bike.checkPoint.rotation);
    }

    [Fact]
    public void LaterCopyDestroysItselfAndTheFirstStays()
    {
        var copy = new GameObject().AddComponent<AdsManager>();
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
        AdsManager.BannerAtLeft = true;
        ads.initAdmob_LargeBanner("left");
        AdsManager.BannerAtLeft = false;
        string small = "AdMob BannerView s (Banner, Top) ", large = "AdMob BannerView l (MediumRectangle, Bottom) ", smart = "AdMob BannerView b (SmartBanner, Bottom) ";
        Assert.Equal(new[]
        {
            small + "loaded", small + "hidden", large + "loaded", large + "hidden", smart + "loaded", smart + "hidden",
            small + "shown", small + "hidden", large + "shown", large + "hidden", smart + "shown", smart + "hidden", smart + "shown", small + "hidden",
            "AdMob BannerView left (MediumRectangle, BottomLeft) loaded", "AdMob BannerView left (MediumRectangle, BottomLeft) hidden"
        }, Lines());
    }
}
