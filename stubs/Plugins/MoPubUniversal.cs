// Stand-in for the MoPub ad network plug-in: interstitial and rewarded video ads. No ads are
// fetched or drawn; requests succeed when the device is online (Application.internetReachability)
// and every step is logged. Events fire synchronously, inside the call that causes them.
using System.Collections.Immutable;
using UnityEngine;

public static class MoPubUniversal
{
    public static event System.Action InterstitialReceiveFailedEvent;
    public static event System.Action InterstitialReceivedEvent;
    public static event System.Action InterstitialClosedEvent;
    public static event System.Action VideoInterstitialReceivedEvent;
    public static event System.Action VideoInterstitialClosedEvent;
    public static event System.Action<string> VideoAdFinishedEvent;

    // Interstitial and video ad units loaded and not yet shown. Replaced, never changed in place.
    static ImmutableHashSet<string> readyInterstitials = ImmutableHashSet<string>.Empty;
    static ImmutableHashSet<string> readyVideos = ImmutableHashSet<string>.Empty;

    static bool Online
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public static void Init()
    {
        Debug.Log("MoPub: initialised");
    }

    public static void RequestInterstitial(string adUnitId)
    {
        if (Online)
        {
            readyInterstitials = readyInterstitials.Add(adUnitId);
            Debug.Log("MoPub: interstitial " + adUnitId + " received");
            InterstitialReceivedEvent?.Invoke();
        }
        else
        {
            Debug.Log("MoPub: interstitial " + adUnitId + " failed to load (offline)");
            InterstitialReceiveFailedEvent?.Invoke();
        }
    }

    public static void ShowInterstitial(string adUnitId)
    {
        if (adUnitId == null || !readyInterstitials.Contains(adUnitId))
        {
            Debug.Log("MoPub: no interstitial " + adUnitId + " ready to show");
            return;
        }
        readyInterstitials = readyInterstitials.Remove(adUnitId);
        Debug.Log("MoPub: interstitial " + adUnitId + " shown");
        Debug.Log("MoPub: interstitial " + adUnitId + " closed");
        InterstitialClosedEvent?.Invoke();
    }

    public static void RequestVideoInterstitial(string adUnitId)
    {
        if (!Online)
        {
            Debug.Log("MoPub: video " + adUnitId + " not loaded (offline)");
            return;
        }
        readyVideos = readyVideos.Add(adUnitId);
        Debug.Log("MoPub: video " + adUnitId + " received");
        VideoInterstitialReceivedEvent?.Invoke();
    }

    public static bool IsVideoInterstitialReady(string adUnitId)
    {
        return adUnitId != null && readyVideos.Contains(adUnitId);
    }

    public static void ShowVideoInterstitial(string adUnitId)
    {
        if (!IsVideoInterstitialReady(adUnitId))
        {
            Debug.Log("MoPub: no video " + adUnitId + " ready to show");
            return;
        }
        readyVideos = readyVideos.Remove(adUnitId);
        Debug.Log("MoPub: video " + adUnitId + " shown and watched to the end");
        VideoAdFinishedEvent?.Invoke("finished");
        Debug.Log("MoPub: video " + adUnitId + " closed");
        VideoInterstitialClosedEvent?.Invoke();
    }
}

namespace MoPubInternal.ThirdParty.MiniJSON
{
    // AdManager only names this namespace in a using; nothing in it is called.
    public static class Json
    {
    }
}
