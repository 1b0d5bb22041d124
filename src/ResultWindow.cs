/*
 * Controls the win or loss window. On Start it decides whether the one-time offer is pending, may
 * show an interstitial, records the survival score, fills the purchase button and takes over the
 * back action. OpenMap, Restart and Leaderboards first divert to a pending offer and store
 * themselves, so closing the offer resumes them. Purchases go through ShopManager with
 * PurchasePrize as the callback. The loading flag blocks purchases and further loads once a scene
 * load has begun.
 */
using UnityEngine;

public class ResultWindow : MonoBehaviour 
{
	public ResultType type;
	public PurchaseButton purchaseButton;
	public GameObject purchaseText;
	public TextMesh score;
	public TextMesh oneTimeOfferText;
	public OneTimeOfferController oneTimeOfferWindow;
	bool openLeaderboards;
	bool loading;
	bool showOneTime;
	System.Action actionAfterOneTimeOffer;

	void Start()
	{
		// The offer only appears after the 4th and the 10th counted game; gameCount is not changed
		// here.
		if(Global.gameCount == 4 || Global.gameCount == 10)
		{
			showOneTime = true;
		}

		RatingManager.TryShowing();
		Global.justRated = true;

		// An interstitial follows odd game counts such as 1, 3 and 5.
		if(Global.gameCount % 2 == 1)
		{
			AdManager.instance.ShowInGameInterstitialAfterDelay();
		}
		AdManager.instance.showInGame = false;

		SetPurchaseButtons();

		if(Global.survival)
		{
			score.text = LanguageData.GetText("Your Score");
			score.text += ": ";
			score.text += PlayerController.instance.points;

			// Sends the score to the leaderboard when logged in, and otherwise stores it locally
			// under the score key.
			if (GPSManager.instance.IsLoggedIn()) 
			{
				GPSManager.instance.SetScore(PlayerController.instance.points);
			}
			else 
			{
				PlayerPrefs.SetInt(Global.PlayerPrefsName.score, PlayerController.instance.points);
			}
		}
		oneTimeOfferText.text = ShopManager.instace.GetPrice(ShopManager.PurchaseType.all);
		// After a win Escape opens the map; after a loss it goes to the menu through
		// GameInterface.Menu.
		if(type == ResultType.win)
		{
			GameInterface.instance.BackAction = OpenMap;
		}
		else
		{ 
			GameInterface.instance.BackAction = GameInterface.instance.Menu;
		} 
	}

	void Update()
	{
		// Set by Leaderboards when it starts a login; checked every frame until the login
		// succeeds, then the board opens once.
		if(openLeaderboards)
		{
			if(GPSManager.instance.IsLoggedIn())
			{
				GPSManager.instance.OpenLeaderboards();
				openLeaderboards = false;
			}
		}
	}

	void BuyOneTimeOffer()
	{
		if(loading)
		{
			return;
		}

		ShopManager.instace.purchaseAction = PurchasePrize;
		ShopManager.instace.Buy(ShopManager.PurchaseType.all);
	}
	
	void Buy()
	{
		if(loading)
		{
			return;
		}

		ShopManager.instace.purchaseAction = PurchasePrize;
		ShopManager.instace.Buy(purchaseButton.GetPurchaseType());
	}

	/// <summary>
	/// Shows this window again, hides the offer and resumes the diverted action. It runs from
	/// Escape, from the offer's close and after an all-items purchase.
	/// </summary>
	public void CloseOneTimeOffer()
	{
		gameObject.SetActive(true);
		oneTimeOfferWindow.gameObject.SetActive(false);
		if(actionAfterOneTimeOffer != null)
		{
			actionAfterOneTimeOffer();
		}
	}

	void ShowOneTimeOffer()
	{
		gameObject.SetActive(false);
		oneTimeOfferWindow.gameObject.SetActive(true);
		oneTimeOfferWindow.resultWindow = this;
		// Hands this window to the offer and its buy button; clearing showOneTime lets the stored
		// action run normally when it is resumed.
		oneTimeOfferWindow.buyButton.control = this;
		GameInterface.instance.BackAction = CloseOneTimeOffer;
		showOneTime = false;
	}

	void OpenMap()
	{
		if(showOneTime)
		{
			// Stores itself, so closing the offer re-enters OpenMap with showOneTime now false.
			actionAfterOneTimeOffer = OpenMap;
			ShowOneTimeOffer();
			return;
		}

		if(loading)
		{
			return;
		}
		Global.mapFirst = true;
		Application.LoadLevelAsync("menu");
		StartCoroutine(GameInterface.instance.Loading());
		loading = true;
	}

	void Restart()
	{
		if(showOneTime)
		{
			actionAfterOneTimeOffer = Restart;
			ShowOneTimeOffer();
			return;
		}

		if(loading)
		{
			return;
		}

		// Campaign restarts reload the level's scene through SceneName; survival always loads sc1.
		if(!Global.survival)
		{
			Application.LoadLevelAsync(SceneName(Global.currentLevelIndex));
		}
		else
		{
			Application.LoadLevelAsync("sc1");
		}
		StartCoroutine(GameInterface.instance.Loading());
		loading = true;
	}

	/// <summary>
	/// Builds "sc" plus a number. Most indexes use (index % 10) + 1, so 0 and 10 both give sc1 and
	/// 13 gives sc4. Indexes 21, 22, 25 and 26 are set directly to sc2, sc1, sc6 and sc5.
	/// </summary>
	public static string SceneName(int levelIndex)
	{
		string name = "sc";
		switch(levelIndex)
		{
		case 21:
			name += "2";
			break;
		case 22:
			name += "1";
			break;
		case 25:
			name += "6";
			break;
		case 26:
			name += "5";
			break;
		default:
			name += ((levelIndex % 10) + 1).ToString();
			break;
		}
		
		return name;
	}

	void Leaderboards()
	{
		if(showOneTime)
		{
			actionAfterOneTimeOffer = Leaderboards;
			ShowOneTimeOffer();
			return;
		}

		// Without internet it shows a popup through MenuController and stops before any login
		// attempt.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			MenuController.instance.ShowNoInternetPopup();
			return;
		}

		if (GPSManager.instance.IsLoggedIn()) 
		{
			GPSManager.instance.OpenLeaderboards();
		} 
		else 
		{
			GPSManager.instance.LogIn();
			openLeaderboards = true;
		}
	}

	/// <summary>
	/// Buying the all-items bundle closes the offer and resumes the pending action; any other
	/// purchase refreshes the button to the next item.
	/// </summary>
	void PurchasePrize(ShopManager.PurchaseType type)
	{
		if(type == ShopManager.PurchaseType.all)
		{
			CloseOneTimeOffer();
		}
		else
		{
			SetPurchaseButtons();
		}
	}

	public void SetPurchaseButtons()
	{
		SetPurchaseButtons(purchaseButton, purchaseText);
	}

	/// <summary>
	/// Chooses what the single purchase button offers. With buyAll set, button and text are hidden.
	/// The first pass goes through gun, grenade, armor, then health, and offers the video version
	/// of the first item that is not owned, is past its lock time and has a video ready. Otherwise
	/// the first unowned item is offered for sale. If all four are owned, both are hidden.
	/// </summary>
	public static void SetPurchaseButtons(PurchaseButton purchaseButton, GameObject purchaseText)
	{
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.buyAll, 0) == 1)
		{
			purchaseButton.gameObject.SetActive(false);
			purchaseText.SetActive(false);
			return;
		}

		//Set video button
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.gun, 0) == 0)
		{
			string lockTime = PlayerPrefs.GetString(Global.PlayerPrefsName.gunTime, string.Empty);
			// An empty stored time means no video has been watched yet, so the item can be offered
			// by video right away.
			if(lockTime == string.Empty || ShopManager.instace.GetDeltaTime(lockTime) > Global.lockTime)
			{
				//video is ready
				if(AdManager.instance.IsVideoReady())
				{
					purchaseButton.SetPurchaseType(ShopManager.PurchaseType.gunVideo);
					return;
				}
			}
		}

		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.grenade, 0) == 0)
		{
			string lockTime = PlayerPrefs.GetString(Global.PlayerPrefsName.grenadeTime, string.Empty);
			if(lockTime == string.Empty || ShopManager.instace.GetDeltaTime(lockTime) > Global.lockTime)
			{
				//video is ready
				if(AdManager.instance.IsVideoReady())
				{
					purchaseButton.SetPurchaseType(ShopManager.PurchaseType.grenadeVideo);
					return;
				}
			}
		}

		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.armor, 0) == 0)
		{
			string lockTime = PlayerPrefs.GetString(Global.PlayerPrefsName.armorTime, string.Empty);
			if(lockTime == string.Empty || ShopManager.instace.GetDeltaTime(lockTime) > Global.lockTime)
			{
				//video is ready
				if(AdManager.instance.IsVideoReady())
				{
					purchaseButton.SetPurchaseType(ShopManager.PurchaseType.armorVideo);
					return;
				}
			}
		}

		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.health, 0) == 0)
		{
			string lockTime = PlayerPrefs.GetString(Global.PlayerPrefsName.healthTime, string.Empty);
			if(lockTime == string.Empty || ShopManager.instace.GetDeltaTime(lockTime) > Global.lockTime)
			{
				//video is ready
				if(AdManager.instance.IsVideoReady())
				{
					purchaseButton.SetPurchaseType(ShopManager.PurchaseType.hpVideo);
					return;
				}
			}
		}

		//set web button
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.gun, 0) == 0)
		{
			purchaseButton.SetPurchaseType(ShopManager.PurchaseType.gun);
			return;
		}
		
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.grenade, 0) == 0)
		{
			purchaseButton.SetPurchaseType(ShopManager.PurchaseType.grenade);
			return;
		}
		
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.armor, 0) == 0)
		{
			purchaseButton.SetPurchaseType(ShopManager.PurchaseType.armor);
			return;
		}
		
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.health, 0) == 0)
		{
			purchaseButton.SetPurchaseType(ShopManager.PurchaseType.hp);
			return;
		}
		
		// Reached only when all four items are owned while buyAll is not set.
		purchaseButton.gameObject.SetActive(false);
		purchaseText.SetActive(false);

	}

	public enum ResultType
	{
		win,
		loose
	}
}
