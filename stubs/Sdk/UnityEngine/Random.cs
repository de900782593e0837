// Stand-in for UnityEngine.Random: a shared pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _rnd = new System.Random();

        public static float value
        {
            get { return (float)_rnd.NextDouble(); }
        }

        /// <summary>Min inclusive, max exclusive, as Unity's integer Range.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _rnd.Next(min, max);
        }
    }
}
