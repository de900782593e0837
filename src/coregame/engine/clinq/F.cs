namespace coregame.engine.clinq
{
    /// <summary>
    /// Public aliases keep callers off the raw team numbers: Ally 1, Enemy 2.
    /// </summary>
    public static class F
    {
        private const int TeamA = 1; // A Team is always Hero's team with 1
        private const int TeamB = 2; // B Team is always enemy's team with 2

        public const int Enemy = TeamB;
        public const int Ally = TeamA;        
    }
}
