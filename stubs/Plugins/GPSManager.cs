// Stand-in for the game services plug-in (sign-in and leaderboards): signs in when the device
// is online, keeps the best score sent to it, and logs the board instead of showing it.
using UnityEngine;

public class GPSManager
{
    static GPSManager current;

    // Made at first use.
    public static GPSManager instance
    {
        get
        {
            if (current == null)
                current = new GPSManager();
            return current;
        }
    }

    bool loggedIn;
    int bestScore;

    public bool IsLoggedIn()
    {
        return loggedIn;
    }

    public void LogIn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GPS: sign-in failed (offline)");
            return;
        }
        loggedIn = true;
        Debug.Log("GPS: signed in");
    }

    public void SetScore(int score)
    {
        if (score > bestScore)
            bestScore = score;
        Debug.Log("GPS: score " + score + " sent; best " + bestScore);
    }

    public void OpenLeaderboards()
    {
        Debug.Log("GPS: leaderboard shown; your best score " + bestScore);
    }
}
