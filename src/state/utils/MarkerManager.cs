/*
 * Builds UI badge flags as derived properties that combine hero, quest, clan mail, lootbox, daily
 * quest and daily bonus markers. The constructor sets nothing up; Init must run after the game
 * state lists and sub-states exist, and the fields stay null until then. Only JournalMarker is set
 * directly; the rest recompute from their sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using system;
using library.root.rootLevel;
using state.items;
using utils.lang;
using ui.x.prop;

namespace state.utils
{
	public class MarkerManager
	{
		public Prop<bool> HeroMarker;
		public Prop<bool> HeroTabMarker;
		public AVar<bool> JournalMarker;
		public Prop<bool> MenuJournalMarker;
		public Prop<bool> MainQuestsNewMarker;
		public Prop<bool> MainQuestsReadyMarker;
		public Prop<bool> DailyQuestsReadyMarker;
		public Prop<bool> DailyBonusReadyMarker;
		public Prop<bool> QuestsNewMarker;
		public Prop<bool> QuestsReadyMarker;

		public MarkerManager()
		{
		}

		public void Init()
		{
			JournalMarker = new AVar<bool>(false);
			MenuJournalMarker = AFunc<bool>.Of(JournalMarker, Gs.ClanMailState.Marker, (bool a, bool b) => a || b);

			// The hero list is captured at Init, so heroes added later are not included.
			HeroTabMarker = AList<bool>.Of(GameState.ListAll<SHero>().Select(s => s.GlobalMarker).ToList()).Map((v) => v.Contains(true));
			HeroMarker = AFunc<bool>.Of(HeroTabMarker, GameState.LootboxState.LootboxMarker, (h,l) => h || l);

			List<SQuest> qList = GameState.ListAll<SQuest>();
			// A quest counts only when it is both available and flagged as new.
			MainQuestsNewMarker = AList<bool>.Of(qList.Select<SQuest, Prop<bool>>(q => AFunc<bool>.Of(q.Available, q.ShowNewMarker, (a,b) => a && b)).ToList()).Map((v) => v.Contains(true));

			MainQuestsReadyMarker= AList<bool>.Of(qList.Select<SQuest, Prop<bool>>(q => AFunc<bool>.Of(q.Available, q.ShowReadyMarker, (a,b) => a && b)).ToList()).Map((v) => v.Contains(true));
			DailyQuestsReadyMarker = AFunc<bool>.Of(GameState.DailyQuestState.Chest1Glow, GameState.DailyQuestState.Chest2Glow, GameState.DailyQuestState.Chest3Glow, (a,b,c) => a || b || c);
			DailyBonusReadyMarker = GameState.DailyBonusState.CanFarm;

			// Shares the same property instance as MainQuestsNewMarker.
			QuestsNewMarker = MainQuestsNewMarker;
			// The quests badge lights when any main quest is ready, any daily chest glows, or the
			// daily bonus can be collected.
			QuestsReadyMarker = AFunc<bool>.Of(MainQuestsReadyMarker, DailyQuestsReadyMarker, DailyBonusReadyMarker, (a, b, c) => a || b || c);
		}
	}
}
