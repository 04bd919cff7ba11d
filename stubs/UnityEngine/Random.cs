// A stand-in for Unity, not Unity's code: the game's random numbers.

namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // A seed gives System.Random's sequence here, not the numbers Unity's generator gives
            // for the same seed.
            generator = new System.Random(seed);
        }

        // An int in [min, max).
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
