/*
 * Persistent store and reward bridge. Buy records the requested PurchaseType and either starts a
 * Unibill purchase or shows a video ad. BuyResult turns the current type into PlayerPrefs entries,
 * a permanent flag plus noAds for paid items or a timestamp for video rewards, which
 * PlayerController reads at Start. Unibill's completion event maps the bought item back to a type
 * and runs BuyResult; video rewards rely on BuyResult running with the type Buy stored. GetPrice
 * and GetDeltaTime serve the shop tiles and the reward expiry checks.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {
    /// <summary>
    /// Only the first instance is kept; Awake destroys later copies.
    /// </summary>
    public static ShopManager instace;

    /// <summary>
    /// The first eight values are in the order PurchaseButton uses for sprite indices 0–7; none
    /// marks a store item this class does not recognize.
    /// </summary>
    public enum PurchaseType {
        gun,
        gunVideo,
        grenade,
        grenadeVideo,
        hp,
        hpVideo,
        armor,
        armorVideo,
        all,
        none
    }

    public delegate void PurchaseAction(PurchaseType type);

    /// <summary>
    /// Written by Buy and by a completed store purchase, read by BuyResult.
    /// </summary>
    PurchaseType currentPurchase;
    /// <summary>
    /// Null until the biller reports ready; GetPrice returns an empty string for a null item.
    /// </summary>
    PurchasableItem purchaseGun;
    PurchasableItem purchaseGrenade;
    PurchasableItem purchaseHealth;
    PurchasableItem purchaseArmor;
    PurchasableItem purchaseAll;

    #region UI
    public Sprite[] purchaseSprites;
    #endregion

    /// <summary>
    /// Called at the end of BuyResult with the type just granted, when anything is subscribed.
    /// </summary>
    public PurchaseAction purchaseAction;

    void Awake() {
        // Returning before the subscriptions keeps a duplicate from attaching a second set of
        // handlers.
        if (instace != null) {
            Destroy(gameObject);
            return;
        }
        instace = this;
        DontDestroyOnLoad(gameObject);

        // Handlers are attached before Initialise, so the ready event has a listener whenever it
        // fires.
        Unibiller.onBillerReady += HandleonBillerReady;
        Unibiller.onPurchaseCancelled += HandleonPurchaseCancelled;
        Unibiller.onPurchaseComplete += HandleonPurchaseComplete;
        Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
        Unibiller.onTransactionsRestored += HandleonTransactionsRestored;
        Unibiller.Initialise();
    }

    void HandleonBillerReady (UnibillState obj) {
        // These ids must match the ones GetPurchaseType switches on.
        purchaseGun = Unibiller.GetPurchasableItemById("Gun");
        purchaseGrenade = Unibiller.GetPurchasableItemById("Grenade");
        purchaseHealth = Unibiller.GetPurchasableItemById("Health");
        purchaseArmor = Unibiller.GetPurchasableItemById("Armor");
        purchaseAll = Unibiller.GetPurchasableItemById("All");
    }

    void HandleonTransactionsRestored (bool obj) {
    }

    void HandleonPurchaseFailed (PurchasableItem obj) {
    }

    void HandleonPurchaseComplete (PurchasableItem obj) {
        // Unknown or null items are ignored; otherwise the store's item replaces what Buy recorded
        // before the flags are written.
        PurchaseType completed = GetPurchaseType(obj);
        if (completed == PurchaseType.none) {
            return;
        }
        currentPurchase = completed;
        BuyResult();
    }

    PurchaseType GetPurchaseType(PurchasableItem item) {
        if (item == null) {
            return PurchaseType.none;
        }
        switch (item.Id) {
            case "Gun":
                return PurchaseType.gun;
            case "Grenade":
                return PurchaseType.grenade;
            case "Health":
                return PurchaseType.hp;
            case "Armor":
                return PurchaseType.armor;
            case "All":
                return PurchaseType.all;
        }
        return PurchaseType.none;
    }

    void HandleonPurchaseCancelled (PurchasableItem obj) {
    }

    /// <summary>
    /// Only the five paid types have a store price; video types and none give an empty string.
    /// </summary>
    public string GetPrice(PurchaseType type) {
        switch (type) {
            case PurchaseType.gun:
                return (purchaseGun != null ? purchaseGun.localizedPriceString : string.Empty);
            case PurchaseType.grenade:
                return (purchaseGrenade != null ? purchaseGrenade.localizedPriceString : string.Empty);
            case PurchaseType.hp:
                return (purchaseHealth != null ? purchaseHealth.localizedPriceString : string.Empty);
            case PurchaseType.armor:
                return (purchaseArmor != null ? purchaseArmor.localizedPriceString : string.Empty);
            case PurchaseType.all:
                return (purchaseAll != null ? purchaseAll.localizedPriceString : string.Empty);
        }

        return string.Empty;
    }

    public System.TimeSpan GetDeltaTime(string timeText) {
        System.DateTime lastTime;
        System.TimeSpan result;
        // Parses with the current culture, as DateTime.Now.ToString did when BuyResult stored it;
        // a time stored 10 minutes ago gives 00:10:00, and text that does not parse counts as 365
        // days old.
        if (System.DateTime.TryParse(timeText, out lastTime)) {
            result = System.DateTime.Now.Subtract(lastTime);
        } else {
            result = new System.TimeSpan(365, 0, 0, 0);
        }
        return result;
    }

	public void Buy(PurchaseType type) {
		currentPurchase = type;
		// For none nothing starts, but currentPurchase is still overwritten.
		switch (type) {
			case PurchaseType.gun:
				Unibiller.initiatePurchase(purchaseGun);
				break;
			case PurchaseType.grenade:
				Unibiller.initiatePurchase(purchaseGrenade);
				break;
			case PurchaseType.hp:
				Unibiller.initiatePurchase(purchaseHealth);
				break;
			case PurchaseType.armor:
				Unibiller.initiatePurchase(purchaseArmor);
				break;
			case PurchaseType.gunVideo:
				AdManager.instance.ShowVideoAd();
				break;
			case PurchaseType.grenadeVideo:
				AdManager.instance.ShowVideoAd();
				break;
			case PurchaseType.hpVideo:
				AdManager.instance.ShowVideoAd();
				break;
			case PurchaseType.armorVideo:
				AdManager.instance.ShowVideoAd();
				break;
			case PurchaseType.all:
				Unibiller.initiatePurchase(purchaseAll);
				break;
		}
	}

    public void BuyResult() {
        // all also writes buyAll, while none persists nothing; purchaseAction is still called in
        // every case.
        switch (currentPurchase) {
            case PurchaseType.gun:
                PlayerPrefs.SetInt(Global.PlayerPrefsName.gun, 1);
                PlayerPrefs.SetInt(Global.PlayerPrefsName.noAds, 1);
                break;
            case PurchaseType.grenade:
                PlayerPrefs.SetInt(Global.PlayerPrefsName.grenade, 1);
                PlayerPrefs.SetInt(Global.PlayerPrefsName.noAds, 1);
                break;
            case PurchaseType.hp:
                PlayerPrefs.SetInt(Global.PlayerPrefsName.health, 1);
                PlayerPrefs.SetInt(Global.PlayerPrefsName.noAds, 1);
                break;
            case PurchaseType.armor:
                PlayerPrefs.SetInt(Global.PlayerPrefsName.armor, 1);
                PlayerPrefs.SetInt(Global.PlayerPrefsName.noAds, 1);
                break;
            case PurchaseType.all:
                PlayerPrefs.SetInt(Global.PlayerPrefsName.buyAll, 1);
                PlayerPrefs.SetInt(Global.PlayerPrefsName.noAds, 1);
                break;
            case PurchaseType.gunVideo:
                // Stores the current local time so PlayerController can compare the reward's age
                // against Global.lockTime.
                PlayerPrefs.SetString(Global.PlayerPrefsName.gunTime, System.DateTime.Now.ToString());
                break;
            case PurchaseType.grenadeVideo:
                PlayerPrefs.SetString(Global.PlayerPrefsName.grenadeTime, System.DateTime.Now.ToString());
                break;
            case PurchaseType.hpVideo:
                PlayerPrefs.SetString(Global.PlayerPrefsName.healthTime, System.DateTime.Now.ToString());
                break;
            case PurchaseType.armorVideo:
                PlayerPrefs.SetString(Global.PlayerPrefsName.armorTime, System.DateTime.Now.ToString());
                break;
        }

        if (purchaseAction != null) {
            purchaseAction(currentPurchase);
        }
    }
}
