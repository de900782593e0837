/*
 * Fixed draw-layer numbers, consecutive integers from LayerBase 0 through LayerEffects 6. Each is
 * defined from the one before, so inserting a layer shifts all that follow.
 */
namespace coregame.engine.zlayers
{
    public class ZLayers
    {
        public static readonly int LayerBase = 0;
        public static readonly int LayerCharacterFrames = LayerBase + 1;
        public static readonly int LayerCharacters = LayerCharacterFrames + 1;
        public static readonly int LayerAttributeBase = LayerCharacters + 1;
        public static readonly int LayerAttributeValues = LayerAttributeBase + 1;
        public static readonly int LayerFog = LayerAttributeValues + 1;
        public static readonly int LayerEffects = LayerFog + 1;
    }
}
