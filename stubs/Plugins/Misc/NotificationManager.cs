// Stand-in for the local-notifications plug-in's Assets.SimpleAndroidNotifications.NotificationManager (device): keeps the scheduled notifications in a list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static readonly List<NotificationParams> _scheduled = new List<NotificationParams>();
        private static int _nextId = 1;

        static NotificationManager()
        {
            // A reset engine starts a fresh device with nothing scheduled.
            Engine.Resetting += () =>
            {
                _scheduled.Clear();
                _nextId = 1;
            };
        }

        // Stand-in state for hosts and tests: what is waiting to be shown, in scheduling order.
        public static IReadOnlyList<NotificationParams> Scheduled
        {
            get { return _scheduled.AsReadOnly(); }
        }

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor,
            NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            var notification = new NotificationParams
            {
                Id = _nextId++,
                Delay = delay,
                Title = title,
                Message = message,
                Ticker = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor,
                LargeIcon = "app_icon"
            };
            _scheduled.Add(notification);
            System.Console.Out.WriteLine("[notification] in " + delay + ": " + title + " - " + message);
            return notification.Id;
        }

        public static void CancelAll()
        {
            _scheduled.Clear();
            System.Console.Out.WriteLine("[notification] all cancelled");
        }
    }
}
