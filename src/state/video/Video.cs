/*
 * Tracks, for each category, how many rewarded videos the server still allows and whether an ad is
 * loaded locally. Each category exposes a derived flag that is true only when both hold. Init must
 * run before any other member, since it creates the variables. Local readiness is polled with a
 * backoff over _intervals: each check advances the index until the last entry, and a watched video
 * resets it to the start.
 */
using ui.managers;
using system.localization;
using system.stat;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using ui.x.iface;
using UnityEngine.UI;
using api;
using library;
using ui.scene;
using state;

namespace state.video {
	public static class Video {

		public static AVar<int> AvailableEnergyVideoCount;
		public static AVar<int> AvailableLootBoxVideoCount;
		public static AVar<int> AvailableMissionBonusVideoCount;
		public static AVar<int> AvailableAccelerateStageVideoCount;
		public static AVar<int> AvailableCoregame;

		private static AVar<bool> _videoNetworkReady;

		public static Prop<bool> HasEnergyVideo;
		public static Prop<bool> HasLootBoxVideo;
		public static Prop<bool> HasMissionBonusVideo;
		public static Prop<bool> HasAccelerateStageVideo;
		public static Prop<bool> HasCoreGameVideo;

		public static void Init() {
			_videoNetworkReady = new AVar<bool>(false);

			AvailableEnergyVideoCount = new AVar<int>(0);
			AvailableLootBoxVideoCount = new AVar<int>(0);
			AvailableMissionBonusVideoCount = new AVar<int>(0);
			AvailableAccelerateStageVideoCount = new AVar<int>(0);
			AvailableCoregame = new AVar<int>(0);

			// Example: a count of 2 with the network not ready gives false; a count of 0 gives
			// false either way.
			HasEnergyVideo = AFunc<bool>.Of<int, bool>(AvailableEnergyVideoCount, _videoNetworkReady, (c, r) => c > 0 && r);
			HasLootBoxVideo = AFunc<bool>.Of<int, bool>(AvailableLootBoxVideoCount, _videoNetworkReady, (c, r) => c > 0 && r);
			HasMissionBonusVideo = AFunc<bool>.Of<int, bool>(AvailableMissionBonusVideoCount, _videoNetworkReady, (c, r) => c > 0 && r);
			HasAccelerateStageVideo = AFunc<bool>.Of<int, bool>(AvailableAccelerateStageVideoCount, _videoNetworkReady, (c, r) => c > 0 && r);
			HasCoreGameVideo = AFunc<bool>.Of<int, bool>(AvailableCoregame, _videoNetworkReady, (c, r) => c > 0 && r);
		}

		/// <summary>
		/// These are compared with differences of Ticker.ServerClock readings, in that clock's
		/// units.
		/// </summary>
		private static int[] _intervals = {
			1,
			2,
			5,
			10,
			20,
			40,
			90,
			180
		};

		private static int _intervalIx;

		private static int _lastCheckTime;

		public static void CheckNow() {
			_videoNetworkReady.Set(GameState.RewardVideoState.VideoAvailable());
			_lastCheckTime = ui.scene.Ticker.ServerClock.Get();
			// The index sticks at the last entry, so checks come after 1, 2, 5 … and then every
			// 180.
			_intervalIx++;
			if (_intervalIx == _intervals.Length) {
				_intervalIx--;
			}
		}

		public static void OnVideoWatched() {
			// Restarting at the shortest interval makes checks quick again right after a viewing.
			_intervalIx = 0;
			CheckNow();
		}

		public static void CheckIfNeeded(int now) {
			// Example: if the last check was at 100 and the index is 2, the next check happens
			// once now is 105 or more.
			if (now - _lastCheckTime >= _intervals[_intervalIx]) {
				CheckNow();
			}
		}

		public static void UpdateAvailableFarmCount(R.RewardVideoResponse resp) {
			// All five counts are overwritten from the server response.
			AvailableEnergyVideoCount.Set(resp.Energy);
			AvailableLootBoxVideoCount.Set(resp.Lootbox);
			AvailableMissionBonusVideoCount.Set(resp.MissionBonus);
			AvailableAccelerateStageVideoCount.Set(resp.AccelerateStage);
			AvailableCoregame.Set(resp.Coregame);
		}
	}
}
