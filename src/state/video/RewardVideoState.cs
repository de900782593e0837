/*
 * Keeps one Google Mobile Ads rewarded video loaded, shows it on request, and turns the ad's
 * reward and close events into one callback per viewing. The constructor subscribes to the ad
 * events, requests the first ad, and registers a Ticker callback that both finishes viewings and
 * retries loading. Each viewing creates a WatchVideoTransaction. OnAdRewarded marks it successful,
 * OnAdClosed marks it completed, and the next tick invokes its callback with the result and drops
 * it. The reload schedule lives in lastCheckTime and _videoRequestIsActive, which the ad events
 * and the tick both read and write.
 */
using UnityEngine;
using system.localization;
using system.stat;
using api;
using ui.scene;
using ui.managers;
using utils;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Events;

namespace state.video {

	public class RewardVideoState {

		public const string VideoTypeEnergy = "energy";
		public const string VideoTypeMissionBonus = "missionBonus";
		public const string VideoTypeAccelerateStage = "accelerateStage";
		public const string VideoLootbox = "lootbox";

		private double lastCheckTime;

		private WatchVideoTransaction _videoTransaction;
		private RewardBasedVideoAd rewardBasedVideo;

		public RewardVideoState() {
			rewardBasedVideo = RewardBasedVideoAd.Instance;

			// Called when an ad request has successfully loaded.
			rewardBasedVideo.OnAdLoaded += (sender, args) => {
				_videoRequestIsActive = false;
				// After a successful load, the tick waits plannedCheck (600, in
				// UnixTime.Microtime's unit) before it requests again.
				lastCheckTime = UnixTime.Microtime() + plannedCheck;
				Debug.Log("rewardBasedVideo.OnAdLoaded " + args);
			};
			// Called when an ad request failed to load.
			rewardBasedVideo.OnAdFailedToLoad += (sender, args) => {
				Debug.Log("rewardBasedVideo.OnAdFailedToLoad " + args.Message);

				_videoRequestIsActive = false;
				// A failed load retries sooner, failCheck (30) after now.
				lastCheckTime = UnixTime.Microtime() + failCheck;
				
				system.stat.StatEvents.Global.RewardVideoLoadFailed(args.Message);
			};
			// Called when an ad is shown.
			rewardBasedVideo.OnAdOpening += (sender, args) => {
				Debug.Log("rewardBasedVideo.OnAdOpening " + args);
			};
			// Called when the ad starts to play.
			rewardBasedVideo.OnAdStarted += (sender, args) => {
				Debug.Log("rewardBasedVideo.OnAdStarted " + args);
			};
			// Called when the user should be rewarded for watching a video.
			rewardBasedVideo.OnAdRewarded += (sender, args) => {
				Debug.Log("rewardBasedVideo.OnAdRewarded " + args);
				// The reward event only sets Result. The callback waits for the close event and
				// then the next tick.
				if (_videoTransaction != null) {
					_videoTransaction.Success();
				}
			};
			// Called when the ad is closed.
			rewardBasedVideo.OnAdClosed += (sender, args) => {
				// Closing marks the transaction completed whether or not a reward arrived, so an
				// unrewarded close ends with Result false.
				if (_videoTransaction != null) {
					_videoTransaction.OnComplete();
				}
				Debug.Log("rewardBasedVideo.OnAdClosed " + args);
				// The next ad is requested at once, so one may already be loading while the closed
				// viewing is still being finished.
				RequestRewardBasedVideo();
			};
			// Called when the ad click caused the user to leave the application.
			rewardBasedVideo.OnAdLeavingApplication += (sender, args) => {
				Debug.Log("rewardBasedVideo.OnAdLeavingApplication " + args);
			};

			RequestRewardBasedVideo();

			// Completion runs from the tick, not inside the ad event. While a transaction is
			// pending, no reload check is made.
			Ticker.OnTick += () => {
				if (_videoTransaction != null) {
					if (_videoTransaction.Completed) {
						_videoTransaction.Complete();
						_videoTransaction = null;
					}
				} else if (lastCheckTime < UnixTime.Microtime() && !_videoRequestIsActive) {
					RequestRewardBasedVideo();
				}
			};
		}

		private void RequestRewardBasedVideo() {
			Debug.Log("RequestRewardBasedVideo");
			_videoRequestIsActive = true;
			string adUnitId = _placementId;
			AdRequest request = new AdRequest.Builder().Build();
			rewardBasedVideo.LoadAd(request, adUnitId);
		}

		private string _placementId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
		private bool _mintegalVideoReadyToPlay;

		private const int plannedCheck = 600;
		private const int failCheck = 30;

		private bool _videoRequestIsActive;

		public bool VideoAvailable() {
			return rewardBasedVideo.IsLoaded();
		}

		/// <summary>
		/// If no ad is loaded, nothing is shown and the action is not invoked, unlike
		/// WatchVideoLocal.
		/// </summary>
		public void WatchVideo(string type, string extParam, UnityAction<bool> action) {
			if (rewardBasedVideo.IsLoaded()) {
				// Any earlier transaction is replaced, so only the latest viewing's callback can
				// run.
				_videoTransaction = new WatchVideoTransaction((res) => {
					CompleteRewardVideo(type, extParam, action, res);
				});
				StatEvents.Global.RewardVideoStartEvent(type);
				rewardBasedVideo.Show();
			}
		}

		public void WatchVideoLocal(UnityAction<bool> action) {
			if (rewardBasedVideo.IsLoaded()) {
				_videoTransaction = new WatchVideoTransaction((res) => {
					// Runs on every close, rewarded or not, which resets Video's polling backoff.
					Video.OnVideoWatched();
					if (res) {
						StatEvents.Global.RewardVideoComplete("local");
						action.Invoke(true);
					} else {
						action.Invoke(false);
					}
				});
				StatEvents.Global.RewardVideoStartEvent("local");
				rewardBasedVideo.Show();
			} else {
				Debug.Log("VideoIsNotReadyToPlay");
				action.Invoke(false);
			}
		}

		public void WatchVideo(string type, UnityAction<bool> action) {
			WatchVideo(type, null, action);
		}

		/// <summary>
		/// A rewarded view is reported through R.WatchVideo, and the server's "success" flag
		/// decides the action's argument; a request error gives false. Video.OnVideoWatched runs
		/// right after the request is sent, without waiting for the reply.
		/// </summary>
		private void CompleteRewardVideo(string type, string extParam, UnityAction<bool> action, bool result) {
			if (result) {
				StatEvents.Global.RewardVideoComplete(type);
				R.WatchVideo(type, extParam, node => {
					action.Invoke(node["success"].AsBool);
				}, err => {
					action.Invoke(false);
				});
				Video.OnVideoWatched();
			} else {
				action.Invoke(false);
			}
		}
	}

	/// <summary>
	/// Result starts false; Success sets it and Cancel clears it. OnComplete only raises Completed,
	/// which the ticker polls before calling Complete to invoke the callback with Result.
	/// </summary>
	internal class WatchVideoTransaction {
		private readonly Action<bool> Callback;
		public WatchVideoTransaction(Action<bool> action) {
			Callback = action;
		}

		public bool Completed { get; private set; }
		public bool Result { get; private set; }
		public void Complete() {
			Callback.Invoke(Result);
		}
		public void Cancel() {
			Result = false;
		}
		public void Success() {
			Result = true;
		}
		public void OnComplete() {
			Completed = true;
		}
	}
}
