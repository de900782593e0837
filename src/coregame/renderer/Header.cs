/*
 * Builds the top header of a match: a player level badge and, for each mission goal, a banner with
 * a frame and a "progress / required" counter. Each goal's counter and completed flag are reactive
 * values stored by goal id. UpdateGoal only sets these values, and the bound UI follows. Shutdown
 * destroys them.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.mission;
using coregame.renderer.maneuver;
using state;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace coregame.renderer {
	public class Header {
		private readonly List<MissionEntry> _goals;
		/// <summary>
		/// Filled during MakeHeader as the goals are mapped to UI. A repeated goal id keeps only
		/// the last entry here, although every goal still gets a banner.
		/// </summary>
		private Dictionary<int, GoalUi> _goalsData = new Dictionary<int, GoalUi>();

		public Header(List<MissionEntry> goals) {
			this._goals = goals;
			MakeHeader();
		} 

		private class GoalUi {
			public IObj Img;
			public int Total;
			public AVar<int> Progress;
			public AVar<bool> Complete;
		}
		
		/// <summary>
		/// Returns an empty maneuver for an unknown id. Otherwise the values change when the
		/// maneuver runs, not when it is built, and the goal frame pulses with Sine easing
		/// alongside. A goal counts as complete only when progress equals Required exactly.
		/// </summary>
		public Chainable UpdateGoal(int id, int progress) {
			if (!_goalsData.ContainsKey(id))
				return M.Empty();

			var entry = _goalsData[id];

			return M.Lambda(() => {
					entry.Progress.Set(progress);
					entry.Complete.Set(entry.Total == progress);
				})
				.Fork(M.Scale(entry.Img, 1, 2.0, 0.6, Easing.Sine));
		}

		public void Shutdown() {
			foreach (var goal in _goalsData.Values) {
				goal.Progress.Destroy();
				goal.Complete.Destroy();
			}
		}
		
		private void MakeHeader() {
			var root = X.Div(
				width: U.Parent,
				height: U.Parent,
				top: 0,
				left: 0,
				bottom: 0,
				right: 0,
				zIndex: 10000
			)[
				X.ImgSlicedFixed(
					"ui.marginal.header.back",
					width: U.Parent,
					height: null,
					left: 0,
					top: 0,
					right: 0,
					bottom: 0,
					anchorSelf: Anchor.MiddleTop
				)[
					X.HDiv(
						width: U.Parent,
						height: null,
						left: 20,
						top: 20,
						spacing: 14,
						zIndex: 1
					)[
						X.Div(width: (U)70, anchorSelf: Anchor.RightTop, zIndex: 1)[
							X.Img("res.playerlevel.header")[
								Txt.HeaderPlayerLvl(GameState
									.OfTypeId(6)
									.NumValue.CastToT()
								)
							]
						],
						X.HDiv(
							width: U.Parent,
							left: 0,
							top: 0,
							right: 2,
							bottom: 0,
							spacing: 10
						)[_goals
								.Select(goal => {
									// Both reactive values start at 0 and false and are bound into
									// the goal's UI below, so later Set calls show up without
									// rebuilding it.
									var data = new GoalUi() {
										Total = goal.Required,
										Progress = new AVar<int>(0),
										Complete = new AVar<bool>(false),
									};

									var g = X.Div(
										width: U.Parent,
										left: 32
									)[
										X.ImgFixed(
											goal.BannerAssetKey,
											left: 0,
											top: 16,
											right: 12,
											bottom: 0,
											anchorSelf: Anchor.LeftMiddle,
											anchorParent: Anchor.MiddleTop,
											zIndex: 2
										)[
											data.Img = Frame.SmallOrGreen(goal.AssetKey, data.Complete)
										],
										X.ImgSliced(
											"ui.bar.light",
											width: U.Parent,
											height: (U)62,
											left: 0,
											top: 4,
											right: 4,
											bottom: 6
										)[
											X.HDiv(
												width: U.Parent,
												left: 60,
												top: 4,
												spacing: 4,
												anchorContent: Anchor.Middle,
												zIndex: 1
											)[
												Txt.HeaderMissionGoal(data.Progress.CastToT()),
												Txt.HeaderMissionGoal(L.Fixed("/")),
												Txt.HeaderMissionGoal((L)goal.Required)
											]
										]
									];

									// Registration happens inside the Select, which ToArray runs
									// at once, so every goal is in _goalsData before the
									// constructor returns.
									_goalsData[goal.Id] = data;
									return g;
								}).ToArray()
						]
					]
				]
			];
			MHeader.Coregame(root);
		}
	}
}
