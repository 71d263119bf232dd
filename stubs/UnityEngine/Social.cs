// Stand-in for Unity's UnityEngine.Social (leaderboards and achievements): prints each call and reports success.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: ReportScore " + board + " " + score);
            // Always reports success after printing, where Unity hands the score to the active
            // social platform.
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social: ReportProgress " + achievementID + " " + progress);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social: ShowLeaderboardUI");
        }
    }
}
