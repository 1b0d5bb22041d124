using UnityEngine;
using MoPubInternal.ThirdParty.MiniJSON;

/// <summary>
/// Our AdManger that shows interstitial and video ads using the OnEvent delegates.
/// </summary>
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Single instance kept across scenes. Awake destroys any later copy before it initializes the
    /// SDK or subscribes, so each ad event is handled once.
    /// </summary>
    public static AdManager instance;

    // The ad unit Ids used to load different types of ads.
    public string entryAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string inGameAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string videoAdUnitId = "YOUR_VIDEO_AD_UNIT_ID";
    public float entryInterstitialDelay = 1.3f;
    public float inGameInterstitialDelay;
    [System.NonSerialized]
    public bool showEntry = true;
    bool once = true;

    private bool isInterstitialAdReady = false;
    private bool isVideoInterstitialAdReady = false;

    [System.NonSerialized]
    public bool showInGame = false;

    /// <summary>
    /// Unit used by ShowInterstitial and by the 30-second retry. Only the Request methods set it,
    /// so a retry reloads whichever unit was requested last.
    /// </summary>
    private string currentAdUnitId;

    /// <summary>
    /// start up and setup all callback listeners (these handle what to do once an ad actions happen (success, error, closed etc)).
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        // This line must be called to initialize the ad SDK.
        MoPubUniversal.Init();

        //Set up the listeners for ads
        MoPubUniversal.InterstitialReceiveFailedEvent += InterstitialReceiveFailed;
        MoPubUniversal.InterstitialReceivedEvent += InterstitialAdReceived;
        MoPubUniversal.InterstitialClosedEvent += InterstitialAdClosed;

        MoPubUniversal.VideoInterstitialReceivedEvent += VideoAdReceived;
        MoPubUniversal.VideoInterstitialClosedEvent += VideoInterstitialAdClosed;

        MoPubUniversal.VideoAdFinishedEvent += VideoAdFinished;

        RequestEntryInterstitial();

        DontDestroyOnLoad(gameObject);

    }

    void LoadVideo()
    {
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
    }

    void Start()
    {
        // Runs after Awake, so instance is set. Rating results are sent to the object with this
        // name and arrive in ButtonPressed.
        RatingAndroid.SetCallbackName(instance.gameObject.name);
    }

    public void ButtonPressed(string option)
    {
        // Any answer except "Remind" stores the rated flag, so only "Remind" leaves the player
        // eligible to be asked again.
        if (!option.Equals("Remind"))
        {//May be yes or no
            PlayerPrefs.SetInt(Global.PlayerPrefsName.rated, 1);
        }
    }

        void OnDestroy()
    {
        // Remove event handlers
        MoPubUniversal.InterstitialReceiveFailedEvent -= InterstitialReceiveFailed;
        MoPubUniversal.VideoInterstitialReceivedEvent -= VideoAdReceived;

        MoPubUniversal.InterstitialClosedEvent -= InterstitialAdClosed;
        MoPubUniversal.VideoInterstitialClosedEvent -= VideoInterstitialAdClosed;
        MoPubUniversal.InterstitialReceivedEvent -= InterstitialAdReceived;

        MoPubUniversal.VideoAdFinishedEvent -= VideoAdFinished;

    }
    public void ShowEntryInterstitialAfterDelay()
    {
        // Invoke finds the method by its name, so renaming ShowInterstitial, LoadVideo or
        // RequestInterstitialAgain quietly stops these delayed calls.
        Invoke("ShowInterstitial", entryInterstitialDelay);
    }
    public void ShowInGameInterstitialAfterDelay()
    {
        Invoke("ShowInterstitial", inGameInterstitialDelay);
    }

    public void ShowInterstitial()
    {
        // Only shows when ads are available and the no-ads flag is still 0.
        if (Global.adAvailable && PlayerPrefs.GetInt(Global.PlayerPrefsName.noAds, 0) == 0)
        {
            MoPubUniversal.ShowInterstitial(currentAdUnitId);
        }
    }
    void RequestEntryInterstitial()
    {
        currentAdUnitId = entryAdUnitId;
        
        MoPubUniversal.RequestInterstitial(entryAdUnitId);
    }
    void RequestInGameInterstitial()
    {
        currentAdUnitId = inGameAdUnitId;
        
        MoPubUniversal.RequestInterstitial(inGameAdUnitId);
    }

    /// <summary>
    /// Did we receive an interstital
    /// </summary>
    /// <returns>returns true if we did</returns>
    public bool IsInterstitialAdReady()
    {
        return isInterstitialAdReady;
    }

    /// <summary>
    /// Interstitial ad event delegates 
    /// </summary>
    private void InterstitialAdReceived()
    {
        isInterstitialAdReady = true;
    }

    private void InterstitialAdClosed()
    {
        isInterstitialAdReady = false;
        // Once any interstitial closes, the in-game unit replaces the entry unit for every later
        // load.
        RequestInGameInterstitial();
        showInGame = false;
        // The first video is requested only once, 3 seconds after the first interstitial closes.
        // Later videos are requested again when one closes or finishes.
        if (once)
        {
            Invoke("LoadVideo", 3);
            once = false;
        }
    }

    private void InterstitialReceiveFailed()
    {
        isInterstitialAdReady = false;
        Invoke("RequestInterstitialAgain", 30f);
        // * Lets retry loading another ad in 30 seconds
    }

    private void RequestInterstitialAgain()
    {
        MoPubUniversal.RequestInterstitial(currentAdUnitId);
    }
    private void VideoAdReceived()
    {
        if (MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId))
        {
            /*Video ad is loaded */
        }
    }

    private void VideoInterstitialAdClosed()
    {
        // You can load another ad once this one has closed
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
    }

    private void VideoAdFinished(string status)
    {
		// You can load an ad after the current ad has finished
		MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
		// A finished video grants its reward through the shop. Another video has already been
		// requested.
		ShopManager.instace.BuyResult();
    }

    public bool IsVideoReady()
    {
        return MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId);
    }

    public void ShowVideoAd ()
    {
        MoPubUniversal.ShowVideoInterstitial(videoAdUnitId);
    }

    void VideoAgain()
    {
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
    }
}
