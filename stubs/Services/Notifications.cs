// Stand-in for the device's local notifications: not the device, it keeps what is scheduled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CalendarUnit { None, Day }

    public class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody;
        public CalendarUnit repeatInterval;
    }

    public static class NotificationServices
    {
        static readonly List<LocalNotification> scheduled = new List<LocalNotification>();
        public static LocalNotification[] scheduledLocalNotifications { get { return scheduled.ToArray(); } }
        /// <summary>
        /// Only kept here; nothing is ever delivered, unlike on the device.
        /// </summary>
        public static void ScheduleLocalNotification(LocalNotification notification) { scheduled.Add(notification); }
        public static void CancelAllLocalNotifications() { scheduled.Clear(); }
    }
}
