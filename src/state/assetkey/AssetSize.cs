/*
 * A fixed set of three asset sizes, each carrying the string suffix for its variant. The private
 * constructor blocks other instances.
 */
namespace state.assetkey {
    public class AssetSize {
        public readonly string Suffix;
        private AssetSize(string suffix) {
            Suffix = suffix;
        }
        
        public static AssetSize Normal = new AssetSize("normal");
        public static AssetSize Small = new AssetSize("small");
        public static AssetSize Tiny = new AssetSize("tiny");
    }
}
