// Stand-in for the ad network's SDK: there is no ad server, so an interstitial is only printed and
// a rewarded video is always ready and plays to its end at once.
using System;

namespace Ads
{
    public static class AdService
    {
        public static void ShowInterstitial()
        {
            Console.WriteLine("Ads: interstitial shown");
        }

        public static bool VideoReady()
        {
            return true;
        }

        /// <summary>
        /// Plays a rewarded video and reports whether it was watched to the end.
        /// </summary>
        public static void ShowRewardedVideo(Action<bool> Finished)
        {
            Console.WriteLine("Ads: rewarded video played");
            Finished(true);
        }
    }
}
