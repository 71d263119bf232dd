// Stand-in for Unity's UnityEngine.Time: game time, advanced by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Seconds since the start: the frames' time, plus the seconds let pass while paused.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)(Engine.time + Engine.background); }
        }
    }
}
