// Stand-in for the device's local notifications plug-in: Set schedules a come-back reminder;
// nothing is delivered here, the reminder is only logged.
using UnityEngine;

public static class Notifications
{
    public static void Set()
    {
        Debug.Log("Notifications: come-back reminder scheduled for " +
                  System.DateTime.Now.AddHours(24).ToString("yyyy-MM-dd HH:mm") + " (in 24 hours)");
    }
}
