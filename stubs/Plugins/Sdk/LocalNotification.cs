// Stand-in for the Android local-notifications plug-in (LocalNotification): it keeps the
// notifications the app schedules, with the device time each is due; nothing reaches a device.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public sealed class Notification
    {
        public int id;
        public DateTime due;
        public string title, message, bigIcon, soundName, channel;
        public Color32 bgColor;
        public bool sound, vibrate, lights;
    }

    // Scheduled notifications, in the order they were sent.
    public static readonly List<Notification> Scheduled = new List<Notification>();
    static LocalNotification() { StandIn.ResetHooks += () => Scheduled.Clear(); }

    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel)
    {
        // A notification sent again under the same id replaces the earlier one.
        Scheduled.RemoveAll(n => n.id == id);
        Scheduled.Add(new Notification
        {
            id = id, due = DateTime.Now.AddMilliseconds(delayMs), title = title, message = message, bgColor = bgColor,
            sound = sound, vibrate = vibrate, lights = lights, bigIcon = bigIcon, soundName = soundName, channel = channel,
        });
    }

    public static void CancelNotification(int id)
    {
        Scheduled.RemoveAll(n => n.id == id);
    }

    // Removes the app's notifications already shown (due); pending ones stay until cancelled.
    public static void ClearNotifications()
    {
        Scheduled.RemoveAll(n => n.due <= DateTime.Now);
    }
}
