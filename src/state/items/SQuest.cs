/*
 * Tracks a quest's server state and progress plus local UI flags for collapsing and the new
 * marker; the state is one of the constants below.
 */
using library.item.libraryItem;
using system.storage;
using ui.x.prop;
using utils.SimpleJSON;
using static ui.x.prop.Ext;

namespace state.items
{
	public class SQuest : SBaseItem<LibraryItemQuest>
	{
		public const int NOT_YET_AVAILABLE = 0;
		public const int NEW = 1;
		public const int IN_PROGRESS = 2;
		public const int REWARD_READY = 3;
		public const int COMPLETED = 4;

		public readonly AVar<int> Progress = new AVar<int>(0);
		public readonly AVar<bool> Collapsed = new AVar<bool>(false);
		public readonly AVar<bool> ShowNewMarker = new AVar<bool>(false);

		public Prop<bool> ShowReadyMarker;
		public Prop<bool> Available;

		public SQuest(LibraryItemQuest libItem) : base(libItem)
		{
		}

		public void ToggleCollapsed()
		{
			var old = Collapsed.Get();
			Collapsed.Set(!old);

			ShowNewMarker.Set(false);
			QuestManager.SetQuestNotNew(TypeId);
		}

		public override void InitLibItem()
		{
			Collapsed.Set(true);
			// The new marker shows until the quest id is stored in NotNewQuests, which
			// ToggleCollapsed requests through QuestManager.
			ShowNewMarker.Set(!LocalStorage.NotNewQuests.Contains(TypeId));


			ShowReadyMarker = Ext.Map(NumValue, v => v == REWARD_READY);
			// Available covers NEW, IN_PROGRESS and REWARD_READY, that is, values 1 to 3.
			Available = Ext.Map(NumValue, v => v >= NEW && v <= REWARD_READY);
		}


		public override void UpdateFromJson(JSONNode node)
		{
			Progress.Set(node["progress"].AsInt);
			NumValue.Set(node["state"].AsInt);
		}
	}
}
