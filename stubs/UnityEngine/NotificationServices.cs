// Stand-in for Unity's UnityEngine.iOS.NotificationServices: there is no device to notify, so
// cancelling the scheduled local notifications is only printed.
using System;

namespace UnityEngine.iOS
{
    public static class NotificationServices
    {
        public static void CancelAllLocalNotifications()
        {
            Console.WriteLine("Notifications: local notifications cancelled");
        }
    }
}
