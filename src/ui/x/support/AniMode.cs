namespace ui.x.support
{
    /// <summary>
    /// Animation modes. Infinite and HideAfter are the modes without "Single" in their names; HideAfter plays once,
    /// then hides.
    /// </summary>
    public enum AniMode
    {
        SingleLoop,
        SingleLoopWait,
        Infinite,
        HideAfter
    }
}
