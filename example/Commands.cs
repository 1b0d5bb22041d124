/*
 * Runs one typed line at a time: Execute splits it into words, skips blanks and lines starting
 * with '#', echoes it, then Run dispatches on the first word. Input goes through Host. Touch sets
 * a single touch with fingerId 1, Host.Frame advances one frame, SetTouches with no touches lets
 * go, and Host.Run advances time. Parse and lookup failures are printed with a leading "? "
 * instead of stopping the run.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The typed commands: touches and keys as a person gives them, time, network, app pause, the
/// answer to the rating dialog, and what the screen shows.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Seconds the game runs after a tap, a drag or a key before the next command.
    /// </summary>
    const float AfterTap = 0.6f;

    public static void Execute(string line)
    {
        // RemoveEmptyEntries drops the gaps from repeated spaces, so "tap   Play" gives ["tap",
        // "Play"].
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        Host.Out.WriteLine("> " + line.Trim());
        try
        {
            Run(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException)
        {
            Host.Out.WriteLine("? " + e.Message);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                // Every word after the command forms the name, so "tap Gun Clip" looks up "Gun
                // Clip".
                Vector2 spot = Spot(string.Join(" ", words, 1, words.Length - 1));
                Touch(spot, TouchPhase.Began);
                Host.Frame();
                Host.SetTouches();
                Host.Run(AfterTap);
                break;
            case "hold":
                // Hold takes raw screen coordinates, not a name.
                Vector2 at = new Vector2(Number(words[1]), Number(words[2]));
                Touch(at, TouchPhase.Began);
                Host.Frame();
                Touch(at, TouchPhase.Stationary);
                Host.Run(Number(words[3]));
                Host.SetTouches();
                Host.Frame();
                break;
            case "drag":
                int to = Array.IndexOf(words, "to");
                float x;
                // With "to" at index 3 and a number in word 1, the start is X Y. Otherwise the
                // words before "to" form a name, so "drag Gun Clip to 100 200" starts at "Gun
                // Clip". Without "to", IndexOf gives -1 and Join raises an ArgumentException.
                Vector2 from = to == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) ? new Vector2(x, Number(words[2])) : Spot(string.Join(" ", words, 1, to - 1));
                Vector2 end = new Vector2(Number(words[to + 1]), Number(words[to + 2]));
                Touch(from, TouchPhase.Began);
                Host.Frame();
                // Twenty moved frames, with i/20 reaching exactly 1 on the last. From (0, 0) to
                // (100, 0) the touch advances 5 per frame.
                for (int i = 1; i <= 20; i++)
                {
                    Touch(Vector2.Lerp(from, end, i / 20f), TouchPhase.Moved);
                    Host.Frame();
                }
                Host.SetTouches();
                Host.Run(AfterTap);
                break;
            case "key":
                // Matching ignores case, so "key escape" gives KeyCode.Escape.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Host.Run(AfterTap);
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "net":
                // Any word other than "off" turns the network on.
                Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                Host.Out.WriteLine("Network " + words[1]);
                break;
            case "app":
                // Any word other than "pause" resumes.
                Host.ApplicationPause(words[1] == "pause");
                Host.Frame();
                break;
            case "rate":
                RatingAndroid.Answer(words[1]);
                Host.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Host.Out.WriteLine("? commands: tap NAME, hold X Y SECONDS, drag NAME|X Y to X Y, key NAME, wait SECONDS, net on|off, app pause|resume, rate Yes|No|Remind, show");
                break;
        }
    }

    static float Number(string word)
    {
        // InvariantCulture makes "0.5" parse the same way whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Touch(Vector2 position, TouchPhase phase)
    {
        // The same fingerId on every call makes successive phases describe one finger.
        Host.SetTouches(new Touch { position = position, phase = phase, fingerId = 1 });
    }

    /// <summary>The screen spot of an active object, seen through the interface camera.</summary>
    public static Vector2 Spot(string name)
    {
        // GameObject.Find sees only active objects; when several share a name, it returns one of
        // them.
        GameObject target = GameObject.Find(name);
        if (target == null)
            throw new ArgumentException("nothing active is named " + name);
        // The position is projected through the interface camera that the TouchManager reports.
        Vector3 screen = TouchManager.instance.GetInterfaceCamera().WorldToScreenPoint(target.transform.position);
        return new Vector2(screen.x, screen.y);
    }

    /// <summary>Lists the active texts and the active touchable objects of the screen.</summary>
    public static void Show()
    {
        // FindObjectsOfType returns only active objects; texts with an empty string are skipped
        // and line breaks print as " / ".
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (!string.IsNullOrEmpty(text.text))
                Host.Out.WriteLine("text " + text.name + ": " + text.text.Replace("\n", " / "));
        foreach (Touchable touchable in UnityEngine.Object.FindObjectsOfType<Touchable>())
            Host.Out.WriteLine("button " + touchable.name);
    }
}
