// Stand-in for Unity's UnityEngine.Random: random numbers for game logic.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float value
        {
            get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + value * (max - min);
        }
    }
}
