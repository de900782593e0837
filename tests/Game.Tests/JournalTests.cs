using System.Linq;
using library.root;
using state;
using system.storage;
using ui.layout.windows.journal;
using ui.x.prop;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    // GameState is static: the tests that init it share one collection.
    [Collection("Game state")]
    public class JournalTests
    {
        // Entry 1 has no requirements, entry 2 needs player level (item 6) 3.
        private const string Library = """
            {"level": [{"level": 1, "experience": 0}],
             "settings": {"heroItemUpgrade": [{"level": 1}]},
             "item": [{"typeId": 6, "type": "resource", "assetKey": "res.playerlevel"}],
             "journal": [
               {"journalId": 1, "iconAssetKey": "journal.icon.1", "requirements": {"items": []}, "comments": []},
               {"journalId": 2, "iconAssetKey": "journal.icon.2",
                "requirements": {"items": [{"type": "resource", "typeId": 6, "amount": {"type": "fixed", "amount": 3}}]},
                "comments": []}]}
            """;

        [Fact]
        public void AnEntryUnlockedInPlayGoesOnTopLightsTheMarkerAndIsStored()
        {
            LocalStorage.Journal = new System.Collections.Generic.List<utils.lang.Pair<int, string>>();
            GameState.InitFromLib(new LibRoot(JSON.Parse(Library)));
            GameState.UpdateState(JSON.Parse("""{"id": 1, "items": [{"typeId": 6, "amount": 2}], "objects": [], "notifications": {"global": true}}"""));
            BaseProp.Tick();

            Assert.Equal(new[] { 1 }, JournalManager.JournalEvents.Get().Select(e => e.Second.JournalId));
            GameState.MarkerManager.JournalMarker.Set(false);

            // A push raising the level to 3.
            GameState.UpdateState(JSON.Parse("""{"id": 1, "items": [{"typeId": 6, "amount": 3}], "objects": [], "notifications": {"global": true}}"""));
            BaseProp.Tick();

            var shown = JournalManager.JournalEvents.Get();
            Assert.Equal(new[] { 1, 2 }, shown.Select(e => e.Second.JournalId));
            // The date is today's with the year 400 earlier.
            Assert.Equal(System.DateTime.Now.Year - 400 + ".", shown[1].First.Substring(0, 5));
            Assert.True(GameState.MarkerManager.JournalMarker.Get());
            Assert.Equal(new[] { 1, 2 }, LocalStorage.Journal.Select(p => p.First));
        }
    }
}
