/*
 * Holds the settings for one Android notification as public fields, with sound, vibration and
 * light on by default, plus a fixed set of small-icon choices.
 */
using UnityEngine;
using System;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams

    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }

    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }
}
