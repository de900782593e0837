namespace ui.x.support
{
    /// <summary>
    /// Animation modes. Infinite is the only mode without "Single" in its name.
    /// </summary>
    public enum AniMode
    {
        SingleLoop,
        SingleLoopWait,
        Infinite
    }
}
