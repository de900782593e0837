using library.root;
using state;
using state.utils;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    [Collection("Game state")]
    public class GameStateTests
    {
        // The plainest library that InitFromLib and UpdateState take: one player level (the highest
        // is read), the level 1 row of the forge table (read on every update) and the items and
        // splits that the state below names.
        private const string Library = """
            {"level": [{"level": 1, "experience": 0}],
             "settings": {"heroItemUpgrade": [{"level": 1}]},
             "item": [{"typeId": 2, "type": "resource", "assetKey": "res.gem"},
                      {"typeId": 3, "type": "resource", "assetKey": "res.gold"},
                      {"typeId": 6, "type": "resource", "assetKey": "res.level"}],
             "split": [{"id": 4, "defaultGroup": 1}, {"id": 5, "defaultGroup": 2}]}
            """;

        // The reply to "auth" as the server sends it; its userInfo has the shape of a stateChanged
        // push. Type 999 is not in the library.
        private const string AuthReply = """
            {"userInfo": {"id": 1001, "name": "Tester",
              "items": [{"typeId": 2, "amount": 40}, {"typeId": 3, "amount": 1500},
                        {"typeId": 6, "amount": 3}, {"typeId": 999, "amount": 1}],
              "objects": [],
              "notifications": {"global": true},
              "split": [{"splitId": 4, "group": 3}]}}
            """;

        [Fact]
        public void TakesTheStateAsTheServerSendsIt()
        {
            GameState.InitFromLib(new LibRoot(JSON.Parse(Library)));
            GameState.UpdateState(JSON.Parse(AuthReply)["userInfo"]);

            Assert.Equal("Tester", GameState.Name.Get());
            Assert.Equal(40, GameState.OfTypeId(2).NumValue.Get());
            Assert.Equal(1500, GameState.OfTypeId(3).NumValue.Get());
            Assert.Equal(3, Pm.Level.NumValue.Get());
            Assert.True(GameState.Notifications.Get());
            // The split the server sent keeps its group; the other takes the library default.
            Assert.Equal(3, GameState.UserProfile.Splits[4]);
            Assert.Equal(2, GameState.UserProfile.Splits[5]);
        }
    }
}
