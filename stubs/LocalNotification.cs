// Stand-in for the device's local notifications: a repeating notification is printed, not scheduled.
using UnityEngine;

public static class LocalNotification
{
    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message,
        Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        System.Console.WriteLine("notification " + id + ": " + title + " | " + message + " | after " + delay + " s, every " + timeout + " s");
    }
}
