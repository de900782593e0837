/*
 * One ranking reward row: the PlaceMin and PlaceMax bounds and three reward amounts, all read as
 * ints exactly as configured, with no check that PlaceMin is at most PlaceMax.
 */
namespace library.settings.pvpArena.pvpArenaTopAward {
    using utils.SimpleJSON;

    public class TopAwardRow {
        public readonly int PlaceMin;
        public readonly int PlaceMax;
        public readonly int Gold;
        public readonly int PvpCoin;
        public readonly int Ruby;

        public TopAwardRow(JSONNode config) {
            PlaceMin = config["placeMin"].AsInt;
            PlaceMax = config["placeMax"].AsInt;
            Gold = config["gold"].AsInt;
            PvpCoin = config["pvpCoin"].AsInt;
            Ruby = config["ruby"].AsInt;
        }
    }
}
