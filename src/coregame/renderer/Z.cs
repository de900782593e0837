namespace coregame.renderer
{
    /// <summary>
    /// Layers rise in steps of 200, leaving gaps for new layers; Underlay and CharacterBase share
    /// 400.
    /// </summary>
    public static class Z
    {
        /* Background objects should have 200 value */
        public const int Base = 200;
        public const int Underlay = 400;
        public const int CharacterBase = 400;
        
        /* Dynamic objects should have 600 value */
        public const int Character = 600;
        public const int CharacterAttrBase = 800;
        public const int CharacterAttrValue = 1000;
        
        /* UI should have 1200 value */
        public const int Fog = 1200;
        public const int Effects = 1400;
        public const int Controls = 1600;
    }
}
