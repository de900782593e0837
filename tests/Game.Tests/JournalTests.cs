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

        // Rows of getTop per top and period come from the server stand-in's data/replies/getTop.json:
        // the week's mission top has Alice first and the player second; the player is not in the
        // might top. The clan top answers errorKey here.
        [Fact]
        public void RatingsAndJournalAsTheUserOpensThem()
        {
            var server = Play.Server(("GAME_SERVER_REPLIES", """{"getAllianceTop": {"errorKey": "T_ERROR_TOP_CLOSED"}}"""));
            var dumps = Play.Run(server, "frames 600", "tap Journal", "frames 30", "dump",
                    "tap T_WND_RATING_BY_MIGHT", "frames 30", "dump",
                    "tap T_TAB_JOURNAL", "frames 30", "dump",
                    "tap T_TAB_RATINGS", "frames 5", "tap T_WND_RATING_BY_CLAN", "frames 30", "dump",
                    "tap OK", "frames 5", "tap T_WND_RATING_BY_MIGHT", "frames 30", "dump")
                .Split("Main Camera\n");

            var week = dumps[1];
            Assert.True(Shown(week, "\"T_WND_TITLE_JOURNAL\""));
            Assert.True(Shown(week, "\"Alice\"") && Shown(week, "\"120\""));
            Assert.True(Shown(week, "[ui.rating.you]"));
            Assert.True(Shown(week, "\"T_BTN_RATING_FINDME\""));

            // Might is all-time only; the player has no place there.
            var might = dumps[2];
            Assert.True(Shown(might, "\"Carol\""));
            Assert.False(Shown(might, "[ui.rating.you]"));
            Assert.False(Shown(might, "\"T_BTN_RATING_FINDME\""));

            var clan = dumps[4];
            Assert.True(Shown(clan, "\"T_WND_TITLE_ERROR\""));
            Assert.True(Shown(clan, "\"T_ERROR_TOP_CLOSED\""));
            Assert.False(Shown(clan, "\"Carol\""));
            // Back to the might top after the failed clan request: its rows show again.
            Assert.True(Shown(dumps[5], "\"Carol\""));

            var journal = dumps[3];
            Assert.True(Shown(journal, "\"T_JOURNAL_TITLE_1\""));
            Assert.True(Shown(journal, "\"T_JOURNAL_COMMENT_1_1\""));
            Assert.True(Shown(journal, "\"" + (System.DateTime.Now.Year - 400) + "."));
            Assert.False(Shown(journal, "\"T_JOURNAL_TITLE_2\""));
        }

        private static bool Shown(string dump, string part) =>
            dump.Split('\n').Any(l => l.Contains(part) && !l.Contains("(inactive)"));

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
