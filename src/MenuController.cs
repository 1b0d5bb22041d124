/*
 * Drives the menu as a row of panes that Next and Previous step through: 0 is the root pane where
 * Back asks to quit, 1 is game modes, 2 is weapons, 3 is genetic and 4 is stages. BackAction holds
 * what the Escape key does; popups save it in previousAction and their Close methods restore it.
 * The controller also plays looping menu music, shows interstitials after the loader finishes or
 * on odd game counts, and starts scene loads. Shops and the purchase bar reach it through the
 * static instance.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour
{
    private System.Action BackAction;
    /// <summary>
    /// Holds a single saved action, so each Show...Popup must be matched by its Close before
    /// another popup opens, or the earlier saved action is lost.
    /// </summary>
    private System.Action previousAction;

    public static MenuController instance;

    public GameObject[] panes;

    public GameObject topBar;

	public GameObject paneSettings;
	
	public GameObject collider;
	
    public TextMesh paneName;
    public TextMesh paneDescription;

    public TextMesh loadingText;

    public TwoButtonsPopup twoButtonsPopup;
    public OneButtonPopup oneButtonPopup;
    public PurchaseBar purchaseBar;
    public BoughtPopup boughtPopup;
	
	public AudioClip menuMusic;
	
    AudioSource musicAudioSource;
	
	
	
    /// <summary>
    /// Index into panes of the visible pane; it starts at 0 unless Start jumps to pane 1 or 4.
    /// </summary>
    private int currentPainIndex;

    private bool openLeaderboards = false;

    private bool loading = false;

    private void Awake()
    {
        instance = this;
        LanguageData.Initialize();

		Global.adAvailable = true;

        musicAudioSource = gameObject.AddComponent<AudioSource>();
        musicAudioSource.clip = menuMusic;
        musicAudioSource.loop = true;

        AudioListener.pause = false;
    }

    // Use this for initialization
    void Start()
    {
        // Loader sets showEntry back to true later if its entry ad was not ready in time.
        AdManager.instance.showEntry = false;
        Touchable.globalResize = false;
		
        if (Global.loaderDone)
            collider.SetActive(false);
		
        // Returning from a game can reopen the stages pane (4) or the game-mode pane (1) instead
        // of the root. Each flag is cleared so that only the next menu visit uses it.
        if (Global.mapFirst)
        {
            currentPainIndex = 4;
			
			BackAction = PreviousPane;
			
            Global.mapFirst = false;
            topBar.SetActive(true);
			
			panes[currentPainIndex].GetComponent<StagesController>().SetPurchaseButtons();
			
		}
		else if(Global.gameModeFirst)
		{
            currentPainIndex = 1;
			
			BackAction = PreviousPane;
			
            Global.gameModeFirst=false;
            topBar.SetActive(true);
			

		}
		else
		{
			BackAction = Quit;
		}

		panes[currentPainIndex].SetActive(true);
        // The saved volume defaults to 0.5, which SetMusicVolume scales to 0.125.
        SetMusicVolume(PlayerPrefs.GetFloat(Global.PlayerPrefsName.musicVolume, 0.5f));
        musicAudioSource.Play();

        // Shows an interstitial on odd game counts (1, 3, 5...) when the ad is already ready;
        // clearing showInGame stops Update from showing it a second time.
        if(Global.gameCount % 2 == 1 && AdManager.instance.showInGame && AdManager.instance.IsInterstitialAdReady())
        {
            AdManager.instance.showInGame = false;
            AdManager.instance.ShowEntryInterstitialAfterDelay();
        }

        if(!Global.justRated)
            RatingManager.TryShowing();
        else
            Global.justRated = false;

        SetNameAndDescription();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
            Back();

        // Shows ads that were requested earlier but were not ready at the time; each flag is
        // cleared before showing, so each request leads to one ad.
        if (Global.loaderDone && AdManager.instance.IsInterstitialAdReady())
        {
            if (AdManager.instance.showEntry)
            {
                AdManager.instance.showEntry = false;
                AdManager.instance.ShowInterstitial();
            }

            if (AdManager.instance.showInGame && Global.gameCount % 2 == 1)
            {
                AdManager.instance.showInGame = false;
                AdManager.instance.ShowInterstitial();
            }
        }

        // Finishes a leaderboard request that had to wait for login first.
        if (openLeaderboards && GPSManager.instance.IsLoggedIn())
        {
            GPSManager.instance.OpenLeaderboards();
            
            openLeaderboards = false;
        }
    }
    /// <summary>
    /// Hides the top bar and current pane and shows the loading label. The label's dot count cycles
    /// 1, 2, 3 (count % 3 + 1; count 4 gives two dots) while Global.loaderDone is false.
    /// </summary>
    public IEnumerator Loading()
    {
       
        int count = 0;

        topBar.SetActive(false);
        panes[currentPainIndex].SetActive(false);
        loadingText.gameObject.SetActive(true);

        while (!Global.loaderDone)
        {
            loadingText.text = LanguageData.GetText("LOADING");
            

            for (int i = 0; i <= count % 3; ++i)
                loadingText.text += ".";

            ++count;

           
            yield return new WaitForSeconds(0.35f);
        }

    }

    private void Back()
    {
        if(BackAction != null)
            BackAction();
    }

    /// <summary>
    /// Both button callbacks are given, plus a separate back action that replaces BackAction until
    /// the popup is closed.
    /// </summary>
    private void ShowTwoButtonsPopup(string text, string leftText, string rightText, System.Action left, System.Action right, System.Action back)
    {
        twoButtonsPopup.gameObject.SetActive(true);
        twoButtonsPopup.leftAction = left;
        twoButtonsPopup.rightAction = right;
        twoButtonsPopup.popupText.text = LanguageData.GetText(text);
        twoButtonsPopup.leftButtonText.text = LanguageData.GetText(leftText);
        twoButtonsPopup.rightButtonText.text = LanguageData.GetText(rightText);

        previousAction = BackAction;
        BackAction = back;
    }

    private void ShowOneButtonPopup(string text, string buttonText, System.Action back)
    {
        oneButtonPopup.gameObject.SetActive(true);
        oneButtonPopup.buttonAction = back;
        oneButtonPopup.popupText.text = LanguageData.GetText(text);
        oneButtonPopup.buttonText.text = LanguageData.GetText(buttonText);

        previousAction = BackAction;
        BackAction = back;
    }

    public void ShowBoughtPopup(ShopManager.PurchaseType type, System.Action back)
    {
        boughtPopup.gameObject.SetActive(true);
        boughtPopup.buttonAction = back;
        boughtPopup.SetPopupType(type);

        previousAction = BackAction;
        BackAction = back;
    }

    /// <summary>
    /// The loading flag stops repeated calls from starting a second load; the collider object is
    /// turned on, and Loading is started next to the load.
    /// </summary>
    public void LoadScene(string stageName)
    {
        if(!loading)
        {
            Application.LoadLevelAsync(stageName);
            collider.SetActive(true);
            StartCoroutine(Loading());
            loading=true;
        }

    }

    private void NextPain()
    {
        if(currentPainIndex < panes.Length - 1)
        {
            // In survival mode the stages pane is skipped: moving on from pane 3 loads "sc1"
            // directly. Normal mode goes from 3 to 4.
            if(currentPainIndex == 3 &&  Global.survival)
            {
                Global.survival = true;
                LoadScene("sc1");
                return;
            }
			panes[currentPainIndex].SetActive(false);
            panes[++currentPainIndex].SetActive(true);
			
			topBar.SetActive(true);
			
			BackAction = PreviousPane;
			
			// Only the game-mode pane shows the purchase bar; the shop panes refresh their buttons
			// and the stages pane its purchase buttons on entry.
			if(currentPainIndex == 1)
				purchaseBar.Show();
			else
			{
				purchaseBar.Hide();
				
				if(currentPainIndex == 2 || currentPainIndex == 3)
					panes[currentPainIndex].GetComponent<ShopController>().UpdateButtons();
				else if(currentPainIndex == 4)
					panes[currentPainIndex].GetComponent<StagesController>().SetPurchaseButtons();
			}
				
            SetNameAndDescription();
        }
    }

    /// <summary>
    /// Called by ShopManager through purchaseAction after a buy from the purchase bar; the bar is
    /// hidden while the bought popup is shown.
    /// </summary>
    public void OnPurchaseBarSucceed(ShopManager.PurchaseType type)
    {
        purchaseBar.Hide();

        ShowBoughtPopup(type, ShowBarAgain);
    }

    private void ShowBarAgain()
    {
        CloseBoughtPopup();

        // The bar comes back only if the player is still on the game-mode pane.
        if(panes[1].activeSelf)
            purchaseBar.Show();
    }

    private void Armory()
    {
        panes[currentPainIndex].SetActive(false);
        // Jumps straight to the weapons pane from whichever pane is open, without passing through
        // the panes in between.
        currentPainIndex = 2;
        panes[currentPainIndex].SetActive(true);

        topBar.SetActive(true);

        BackAction = PreviousPane;

        SetNameAndDescription();
    }

    private void SetNameAndDescription()
    {
        switch (currentPainIndex)
        {
            case 1: paneName.text = LanguageData.GetText("Game Modes"); paneDescription.text = LanguageData.GetText("Choose you game mode"); break;
            case 2: paneName.text = LanguageData.GetText("Weapons"); paneDescription.text = LanguageData.GetText("Choose your weapon and grenade"); break;
            case 3: paneName.text = LanguageData.GetText("Genetic"); paneDescription.text = LanguageData.GetText("Choose your health points and grenade"); break;
            case 4: paneName.text = LanguageData.GetText("Stages"); paneDescription.text = LanguageData.GetText("Choose mission"); break;
        }
    }

    private void PreviousPane()
    {
        if(currentPainIndex > 0)
        {
            panes[currentPainIndex].SetActive(false);
            panes[--currentPainIndex].SetActive(true);

            // Reaching the root pane hides the top bar and makes Back ask to quit again.
            if(currentPainIndex == 0)
            {
                topBar.SetActive(false);

                BackAction = Quit;
            }

            if (currentPainIndex == 1)
                purchaseBar.Show();
            else
            {
                purchaseBar.Hide();

                if(currentPainIndex == 2 || currentPainIndex == 3)
                    panes[currentPainIndex].GetComponent<ShopController>().UpdateButtons();
            }

            SetNameAndDescription();
        }
    }
    private void Quit()
    {
        // YES quits; NO and the back key both close the popup and restore the saved back action.
        ShowTwoButtonsPopup("Are you sure you want quit?", "YES", "NO", ExitGame, CloseTwoButtonsPopup, CloseTwoButtonsPopup);
    }

    private void ExitGame()
    {
        Application.Quit();
    }

    private void CloseTwoButtonsPopup()
    {
        twoButtonsPopup.gameObject.SetActive(false);

        BackAction = previousAction;
    }

    private void CloseOneButtonPopup()
    {
        oneButtonPopup.gameObject.SetActive(false);

        BackAction = previousAction;
    }

    public void CloseBoughtPopup()
    {
        boughtPopup.gameObject.SetActive(false);

        BackAction = previousAction;
    }

    public void ShowNoInternetPopup()
    {
        ShowOneButtonPopup("No internet connection", "OK", CloseOneButtonPopup);
    }

    public void ShowNoVideoPopup()
    {
        ShowOneButtonPopup("No video available", "OK", CloseOneButtonPopup);
    }

    /// <summary>
    /// Settings is a separate object outside panes, so currentPainIndex stays 0 and SettingsBack
    /// returns to the root.
    /// </summary>
    private void Settings()
    {
        panes[0].SetActive(false);
        paneSettings.SetActive(true);

        topBar.SetActive(true);

        paneName.text = LanguageData.GetText("Settings");
        paneDescription.text = LanguageData.GetText("Customize");

        BackAction = SettingsBack;
    }

    private void SettingsBack()
    {
        panes[0].SetActive(true);
        paneSettings.SetActive(false);

        topBar.SetActive(false);

        BackAction = Quit;
    }

    private void Leaderboards()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
            instance.ShowNoInternetPopup();
        else
        {
            // When not logged in, it starts a login and sets openLeaderboards, so Update opens the
            // board after login succeeds.
            if (GPSManager.instance.IsLoggedIn())
                GPSManager.instance.OpenLeaderboards();
            else
            {
                GPSManager.instance.LogIn();
                openLeaderboards = true;
            }
        }
    }

    private void SelectNormal()
    {
        Global.survival = false;
        panes[1].GetComponent<GameModeController>().SelectMode(false);
        NextPain();
    }

    private void SelectSurvival()
    {
        Global.survival = true;

        panes[1].GetComponent<GameModeController>().SelectMode(true);
        NextPain();
    }

    public void SetMusicVolume(float value)
    {
        // Scales the slider value by 0.25, so a full 1.0 plays at a volume of 0.25.
        musicAudioSource.volume = value*0.25f;
    }

}
