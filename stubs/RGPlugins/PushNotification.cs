// Stand-in for the RGPlugins push notifications: local notifications are printed.
using UnityEngine;

namespace RGPlugins
{
    public class PushNotificationData
    {
        public string message;
        public string pushData;
        public int pnid;

        public string DataForDeveloper
        {
            get { return pushData; }
        }
    }
}

namespace RGPlugins.PushNotification
{
    public static class RGPushNotification
    {
        public static void ScheduleLocalNotification(PushNotificationData data, double delayMilliseconds)
        {
            Debug.Log("Notification: #" + data.pnid + " \"" + data.message + "\" in " + (delayMilliseconds / 1000.0) + " s");
        }

        public static void CancelLocalNotification(int id)
        {
            Debug.Log("Notification: #" + id + " cancelled");
        }
    }
}
