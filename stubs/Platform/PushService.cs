// Stand-in for the push service com.raltero.nmpush.NMPushService (named in NMConfigSetting): the device's push registration and its scheduled local notifications.
using System;
using System.Collections.Generic;

namespace JavaSide
{
    /// <summary>
    /// Keeps local notifications in memory (nothing is shown); the SDK bridge schedules and cancels through it
    /// and NativeUtils reads the registration id.
    /// </summary>
    public static class PushService
    {
        public const string ClassName = "com.raltero.nmpush.NMPushService";

        public sealed class LocalNotification
        {
            public int LocalPushID;
            public DateTime FireAtUtc;
            public string Message;
            public int NotificationID;
            public string SoundFileName;
            public string ExtrasJson;
        }

        static readonly List<LocalNotification> scheduled = new List<LocalNotification>();
        static int nextLocalPushID = 1;

        public static readonly string RegistrationID = "local-push-" + Guid.NewGuid().ToString("N");

        public static object Call(string method, object[] args)
        {
            switch (method)
            {
                case "getRegistrationId": return RegistrationID;
                case "setLocalNotification":
                    return Schedule(JavaBridge.Int(args, 0), JavaBridge.Str(args, 1), JavaBridge.Int(args, 2), JavaBridge.Str(args, 3), JavaBridge.Str(args, 4));
                case "cancelLocalNotification": return Cancel(JavaBridge.Int(args, 0));
            }
            // Unknown methods throw MissingMethodException here, unlike Unity's AndroidJavaClass,
            // which raises AndroidJavaException.
            throw new MissingMethodException(ClassName, method);
        }

        internal static int Schedule(int seconds, string message, int notificationID, string soundFileName, string extrasJson)
        {
            LocalNotification notification = new LocalNotification
            {
                LocalPushID = nextLocalPushID++,
                FireAtUtc = DateTime.UtcNow.AddSeconds(seconds),
                Message = message,
                NotificationID = notificationID,
                SoundFileName = soundFileName,
                ExtrasJson = extrasJson,
            };
            scheduled.Add(notification);
            Console.WriteLine("[Java stand-in] local notification #{0} in {1}s: {2}", notification.LocalPushID, seconds, message);
            return notification.LocalPushID;
        }

        internal static bool Cancel(int localPushID)
        {
            return scheduled.RemoveAll(n => n.LocalPushID == localPushID) > 0;
        }
    }
}
