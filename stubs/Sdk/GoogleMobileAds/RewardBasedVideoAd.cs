// Stand-in for the ads SDK's rewarded video (GoogleMobileAds.Api): never shows a real ad. LoadAd raises nothing
// (no fill, no callback) and IsLoaded stays false, unless a test (or the player's `ad` command) calls LoadForTests, which marks an ad loaded
// and raises OnAdLoaded; Show of such an ad raises OnAdOpening, OnAdStarted, OnAdRewarded (if the test asked
// for the reward) and OnAdClosed in that order, on the caller's thread.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;
        private bool _loaded;
        private bool _rewardOnShow;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance => _instance ?? (_instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (_rewardOnShow)
            {
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            }
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Only tests call this: an ad is loaded now; its Show rewards the viewer when rewardOnShow is true.</summary>
        public void LoadForTests(bool rewardOnShow)
        {
            _loaded = true;
            _rewardOnShow = rewardOnShow;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
