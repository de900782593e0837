/*
 * Checks the SimpleJSON reader and writer: parsing and writing back, reads through absent keys,
 * creating keys by assignment, and FormatException on broken text.
 */
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
    public class JsonTests
    {
        [Fact]
        public void ParsesAndWritesBack()
        {
            var node = JSON.Parse("{\"a\":[1,2.5,\"x\\n\"],\"b\":{\"c\":true,\"d\":null}}");
            Assert.Equal(3, node["a"].Count);
            Assert.Equal(2.5, node["a"][1].AsDouble);
            Assert.Equal("x\n", node["a"][2].Value);
            Assert.True(node["b"]["c"].AsBool);
            // The text is compared with itself after one more parse, not with the input, so only a
            // stable round trip is required.
            Assert.Equal(node.ToString(), JSON.Parse(node.ToString()).ToString());
        }

        [Fact]
        public void AbsentKeysReadEmptyAndEqualNull()
        {
            var node = JSON.Parse("{\"a\":null}");
            Assert.True(node["missing"] == null);
            Assert.True(node["a"] == null);
            // An absent key reads as a node that equals null yet can still be indexed, and it
            // gives 0.
            Assert.Equal(0, node["missing"]["deeper"].AsInt);
            Assert.Empty(node["missing"].AsArray);
            Assert.Null((string) node["missing"]);
        }

        [Fact]
        public void WritingThroughAnAbsentKeyCreatesIt()
        {
            var obj = new JSONObject();
            // Assigning through the absent "user" creates the nested object.
            obj["user"]["name"] = "x";
            Assert.Equal("{\"user\":{\"name\":\"x\"}}", obj.ToString());
        }

        [Fact]
        public void BadTextThrows()
        {
            Assert.Throws<System.FormatException>(() => JSON.Parse("{\"a\":}"));
            Assert.Throws<System.FormatException>(() => JSON.Parse("[1,2"));
        }
    }
}
