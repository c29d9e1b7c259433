/*
 * Manages Google Mobile Ads banners, interstitials and rewarded video, along with Unity Ads, as a
 * single persistent object, and picks which network to use by what is ready to show. Each banner
 * is created and loaded hidden by its init method and later toggled by show and hide calls.
 * Interstitials and Admob rewarded videos reload themselves after closing. The rewarded paths,
 * when a video finishes, reset the respawn count and hide the panel on the game's manager.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Backing field for the singleton, set by Awake or on first access to Instance.
    /// </summary>
    private static AdsManager _instance;
    private InterstitialAd interstitial;
    private BannerView bannerView;
    private BannerView bannerViewLarge;
    private BannerView smallBannerView;
    public static bool BannerAtLeft;
    /// <summary>
    /// Marks a pending interstitial show: when set, the next completed load shows the ad at once.
    /// </summary>
    private bool showAdmobInsterstitial;
    /// <summary>
    /// Remembered so reloads after closing, or after a failed show, reuse the same ad unit.
    /// </summary>
    private string rewardedVideoID;
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any later copy, so a scene
    /// reload does not create a second ad owner.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Loads the banner and hides it right away, so it is ready but stays hidden until
    /// showSmallBanner is called.
    /// </summary>
    public void initAdmobBanner(string admobID)
    {
        smallBannerView = new BannerView(admobID, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        smallBannerView.LoadAd(request);
        hideSmallBanner();
    }

    /// <summary>
    /// The position is read from BannerAtLeft only at creation, so changing the flag later does not
    /// move an existing banner.
    /// </summary>
    public void initAdmob_LargeBanner(string admobID)
    {
        bannerViewLarge = new BannerView(admobID, AdSize.MediumRectangle, BannerAtLeft ? AdPosition.BottomLeft : AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerViewLarge.LoadAd(request);
        hideBanner_Large();
    }

    public void initAdmobSmartBanner(string admobID)
    {
        bannerView = new BannerView(admobID, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        hideSmartBanner();
    }


    /// <summary>
    /// Needs initAdmobSmartBanner to have run first, since bannerView is only assigned there;
    /// ShowBannerAtBottom does the same.
    /// </summary>
    public void showSmartBanner()
    {
        bannerView.Show();
    }

    public void ShowBannerAtBottom()
    {
        bannerView.Show();
    }

    public void showSmallBanner()
    {
        smallBannerView.Show();
    }

    public void hideSmallBanner()
    {
        smallBannerView.Hide();
    }
    public void HideBanner()
    {
        smallBannerView.Hide();
    }


    public void showBanner_Large()
    {
        bannerViewLarge.Show();
    }

    public void hideSmartBanner()
    {
        bannerView.Hide();
    }

    public void hideBanner_Large()
    {
        bannerViewLarge.Hide();
    }

    /// <summary>
    /// Cancels a pending show, so a load that finishes later leaves the interstitial hidden.
    /// </summary>
    public void HideAdmobInterstitial()
    {
        showAdmobInsterstitial = false;
    }

    //Admob Rewarded Videos
    public void RequestRewardBasedVideo(string rewardedID)
    {
        rewardedVideoID = rewardedID;
        // RewardBasedVideoAd.Instance is shared, so handlers are attached only on the first call;
        // reattaching on every reload would run each handler, including the reward, once per
        // earlier request.
        bool firstRequest = rewardBasedVideo == null;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        if (firstRequest)
        {
            // Called when an ad request has successfully loaded.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when an ad is shown.
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        }

        rewardBasedVideo.LoadAd(createAdRequest(), rewardedID);
    }
    AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .Build();
    }
    /// <summary>
    /// If no video is loaded, it starts a new load with the stored ID and tells the game manager so
    /// the player sees a message, without showing anything now.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {

            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo(rewardedVideoID);

            manager.instance.videoNotFountText();
        }
    }

    //Admob End

    //Admob Interstitial 
    public void initAdmobInterstitial(string interstitialID)
    {
        // A new InterstitialAd is built each time this runs, and its handlers are attached to that
        // object.
        interstitial = new InterstitialAd(interstitialID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        // Closing the ad starts loading the next one, so an interstitial is usually ready for the
        // following show.
        interstitial.OnAdClosed += admobClosed;
        interstitial.OnAdLoaded += (sender, args) =>
        {
            if (showAdmobInsterstitial)
            {
                showAdmobInsterstitial = false;
                interstitial.Show();
            }

        };
    }

    void admobClosed(object sender, EventArgs args)
    {
        requestInterstitial();
    }

    void requestInterstitial()
    {
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// When nothing is loaded, it sets the pending flag and requests a load, and the OnAdLoaded
    /// handler then shows the ad once the load completes.
    /// </summary>
    public void ShowInterstitail()
    {
        if (!interstitial.IsLoaded())
        {
            showAdmobInsterstitial = true;
            requestInterstitial();
            return;
        }
        interstitial.Show();
    }
    //Admob End

    //  UnityADD start
    public void InitUnityadd(string _unityid)
    {

        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(_unityid);
        }
    }

    public void ShowUnityADS()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    //Unity End

    public void showUnityHeyzapAdmob()
    {
        // Tries the Unity "video" placement first and falls back to the Admob interstitial, which
        // may be shown after a later load.
        if (Advertisement.IsReady("video") && Advertisement.isInitialized)
        {
            Advertisement.Show("video");
        }
         else 
        {
            ShowInterstitail();
        }
    }

    /// <summary>
    /// Reversed order: the Admob interstitial first, then Unity "video"; if neither is ready,
    /// nothing is shown or requested.
    /// </summary>
    public void showHeyzapUnityAdmob()
    {
        if (interstitial.IsLoaded())
        {
            ShowInterstitail();
        }
        else if (Advertisement.IsReady("video") && Advertisement.isInitialized)
        {
            Advertisement.Show("video");
        }

    }

    public void showUnityAdmob()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else 
        {
            ShowInterstitail();
        }
    }
    public void showUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void showHeyzap()
    {
    }

    public void ShowAdmobHeyzap()
    {
    }

    //Video Manager
    public void ShowRewardedVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowRewardedUnityADS();
        }
        else
        {
            ShowRewardBasedVideo();
        }
    }

    //Rewarded adds
    public void ShowRewardedUnityADS()
    {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions
                {
                    resultCallback = delegate (ShowResult result)
                    {
                        Debug.Log(result.ToString());
                        // Only Finished counts as a reward; Skipped and Failed just log.
                        if (result == ShowResult.Finished)
                        {
                            // The car is reset to the checkpoint only when the count is exactly 3;
                            // e.g. with a count of 1 it is not moved, but the count still drops to
                            // 0 and the panel is hidden.
                            if (manager.instance.count_respawn == 3)
                            {
                                BikeControl.intance.resetCar_at_CheckPoint();
                            }
                            manager.instance.count_respawn = 0;
                            manager.instance.hide_panel();
                        }
                        else
                        {
                            Debug.Log("No award given. Result was :: " + result);
                        }
                    }
                };
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                Debug.Log("UnityAD Failed to Fetch");
            }

    }

    //Rewarded video Admob

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Reloads right after closing so the next rewarded show has a video ready.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo(rewardedVideoID);
    }

    /// <summary>
    /// Unlike the Unity path, this resets the car whatever count_respawn holds, then hides the
    /// panel and zeroes the count.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        BikeControl.intance.resetCar_at_CheckPoint();
        manager.instance.hide_panel();
        manager.instance.count_respawn = 0;
    }
    //Rewarded Admob End
}
