// Stand-in for the Android rating dialog plug-in: "Show" logs the dialog; the person's answer
// (Yes, No or Remind) comes from the host through Answer, and goes back as
// SendMessage("ButtonPressed", answer) to the object named by SetCallbackName.
using UnityEngine;

public static class RatingAndroid
{
    static string callbackName;
    static bool dialogOpen;

    public static void SetCallbackName(string name)
    {
        callbackName = name;
        Debug.Log("Rating: answers go to " + name);
    }

    public static bool Show(string shopType, string productId)
    {
        dialogOpen = true;
        Debug.Log("Rating: dialog shown (store " + shopType + ", product '" + productId + "'): Yes / No / Remind");
        return true;
    }

    public static bool ShowWithManualLink(string link)
    {
        dialogOpen = true;
        Debug.Log("Rating: dialog shown (link " + link + "): Yes / No / Remind");
        return true;
    }

    // Called by the host with the person's answer: Yes, No or Remind.
    public static void Answer(string option)
    {
        if (!dialogOpen)
        {
            Debug.Log("Rating: no dialog open; answer " + option + " ignored");
            return;
        }
        dialogOpen = false;
        Debug.Log("Rating: answered " + option);
        GameObject target = string.IsNullOrEmpty(callbackName) ? null : GameObject.Find(callbackName);
        if (target == null)
        {
            Debug.Log("Rating: no object '" + callbackName + "' to receive the answer");
            return;
        }
        target.SendMessage("ButtonPressed", option);
    }
}
