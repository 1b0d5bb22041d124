/*
 * Runs once at startup: it sets frame rate and sleep settings, initializes language and content
 * data, then loads the "menu" scene asynchronously while animating a loading label. Once the scene
 * is loaded, it waits up to adLoadTimeout seconds for an interstitial ad, sets Global.loaderDone,
 * which ends the label animation, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour
{
    public TextMesh loadingText;

    public float adLoadTimeout = 5;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        // -1 is the value of SleepTimeout.NeverSleep, so the screen does not dim while the game
        // runs.
        Screen.sleepTimeout = -1;
        LanguageData.Initialize();
        ContentData.Initialize();
        // Keeps this object alive through the menu scene load, so its coroutines can finish inside
        // the menu.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        Notifications.Set();
        StartCoroutine("Load");
        StartCoroutine("Loading");
    }

    private IEnumerator Load()
    {
        AsyncOperation asyncOp = Application.LoadLevelAsync("menu");
        while(!asyncOp.isDone)
            yield return null;

        yield return StartCoroutine("WaitForInterstitialCache");
    }

    private IEnumerator Loading()
    {
        int count = 0;
        while (!Global.loaderDone)
        {
            loadingText.text = LanguageData.GetText("LOADING");

            for (int i = 0; i <= count % 3; ++i)
                loadingText.text += ".";

            ++count;

            yield return new WaitForSeconds(0.35f);
        }
    }

    private IEnumerator WaitForInterstitialCache()
    {
        float timeout = adLoadTimeout;
        // Counts down by frame time, so with the default 5 the loop ends after about 5 seconds
        // even if no ad becomes ready.
        while (!AdManager.instance.IsInterstitialAdReady() && timeout > 0)
        {
            timeout -= Time.deltaTime;
            yield return null;
        }

        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(1);

        // When the ad is still not ready, setting showEntry hands it to MenuController.Update,
        // which shows it once it is ready.
        if (AdManager.instance.IsInterstitialAdReady()) 
            AdManager.instance.ShowEntryInterstitialAfterDelay();
        else
            AdManager.instance.showEntry = true;

        Global.loaderDone = true;

        // MenuController.instance exists at this point because the menu scene has finished
        // loading.
        MenuController.instance.collider.SetActive(false);
        Destroy(gameObject);
    }

}
