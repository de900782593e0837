/*
 * Reflects a mission's completion count from the server and answers whether its stage is unlocked
 * and whether the mission can be played.
 */
using library.item.libraryItem;
using system.storage;
using utils.SimpleJSON;
using state.checker;
using static state.GameState;
using static system.storage.LocalStorage;

namespace state.items
{
	/// <summary>
	/// NumValue holds the server "completed" count.
	/// </summary>
	public class SMission : SBaseItem<LibraryItemMission>
	{
		public SMission(LibraryItemMission libItem) : base(libItem)
		{
		}

		public override void UpdateFromJson(JSONNode node)
		{
		    NumValue.Set(node["completed"].AsInt);
		}


	    public bool IsStageAvailable()
	    {
	        return OfTypeId<SStage>(LibItem.StageId).IsUnlocked();
	    }

	    public bool IsAvailable()
	    {
	        // IsAvailable and IsLocked differ only in the requirement check, so both are false
	        // when Repeatable is not 1 or the count is exactly 1.
	        return LibItem.Repeatable == 1 && NumValue.Get() != 1 && ReqChecker.CheckOk(LibItem.Requirements);
	    }

	    public bool IsLocked()
	    {
            return LibItem.Repeatable == 1 && NumValue.Get() != 1 && !ReqChecker.CheckOk(LibItem.Requirements);

        }
	}
}
