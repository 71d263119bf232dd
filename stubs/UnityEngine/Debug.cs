// Stand-in for Unity's UnityEngine.Debug: logs to standard output / error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Read from UNITY_DEBUG, not Unity's development-build flag.
            get { return Environment.GetEnvironmentVariable("UNITY_DEBUG") == "1"; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message ?? "Null");
        }
    }
}
