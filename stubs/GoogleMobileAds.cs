// Stand-in for Google Mobile Ads (AdMob), which cannot run here and has no server to ask: the
// stand-in answers for the network. While FullScreenAd.HasAds is on a load is answered at once; while
// it is off each load waits, and switching it on answers them. Show plays the ad through at once; a
// rewarded video stops before its reward while RewardBasedVideoAd.Finishes is off.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public enum AdSize
    {
        Banner,
        MediumRectangle,
        SmartBanner
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        BottomLeft
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        readonly string name;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            name = $"AdMob BannerView {adUnitId} ({adSize}, {position}) ";
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine(name + "loaded");
        }

        public void Show()
        {
            Console.WriteLine(name + "shown");
        }

        public void Hide()
        {
            Console.WriteLine(name + "hidden");
        }
    }

    // The stand-in's own base for interstitials and rewarded videos.
    public abstract class FullScreenAd
    {
        static bool hasAds = true;
        static readonly List<FullScreenAd> waiting = new List<FullScreenAd>();
        protected string id;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;

        public static bool HasAds
        {
            get { return hasAds; }
            set
            {
                hasAds = value;
                var answered = waiting.ToArray();
                waiting.Clear();
                Array.ForEach(answered, ad => ad.Load());
            }
        }

        protected void Load()
        {
            loaded = false;
            if (!hasAds)
            {
                waiting.Add(this);
                return;
            }
            loaded = true;
            Print("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Print("shown");
            Play();
            Print("closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Play()
        {
        }

        protected void Print(string what)
        {
            Console.WriteLine($"AdMob {GetType().Name} {id} {what}");
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId)
        {
            id = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public static bool Finishes = true;

        // Loads wait instead of failing, so OnAdFailedToLoad never fires.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening, OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            id = adUnitId;
            Load();
        }

        protected override void Play()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Print("started");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (!Finishes)
                return;
            Print("rewarded");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
