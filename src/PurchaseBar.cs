/*
 * Slides an offer bar on screen that proposes a video unlock for the first item that is free to
 * unlock, and buys that item when the bar is touched. Show checks for internet and an available
 * offer, then slides the bar by xDelta. Hide slides it back only if it was shown. A touch plays
 * the button sound and resize from Touchable, then after resizeTime calls BuyAction, which sends
 * the stored type to ShopManager with MenuController.OnPurchaseBarSucceed as the callback.
 */
using UnityEngine;

public class PurchaseBar : Touchable
{
    public SpriteRenderer spriteRenderer;
    public TextMesh topText;
    public TextMesh bottomText;

    /// <summary>
    /// Horizontal offset in world units that Show adds and Hide subtracts; with 640, a bar at x =
    /// -640 moves to 0 and back.
    /// </summary>
    public float xDelta = 640;

    /// <summary>
    /// Set by Show and cleared by Hide; Hide moves the bar only when a Show has moved it.
    /// </summary>
    private bool showed = false;

    ShopManager.PurchaseType type = ShopManager.PurchaseType.none;


    public void Show()
    {
        Vector3 pos = transform.position;
        // With no network, or no offer from UpdatePurchase, the bar stays where it is and showed
        // stays unchanged.
        if(Application.internetReachability == NetworkReachability.NotReachable)
            return;

        if(!UpdatePurchase())
            return;
        
        pos.x += xDelta;
        iTween.MoveTo(gameObject, pos, 0.5f);

        showed = true;
    }

    public void Hide()
    {
        Vector3 pos = transform.position;

        if(!showed)
            return;
        
        pos.x -= xDelta;
        iTween.MoveTo(gameObject, pos, 0.5f);

        showed = false;
    }

    /// <summary>
    /// Checks gun, grenade, armor and health in that order and offers the first one that is not
    /// owned, whose last video unlock is missing or older than Global.lockTime, and for which a
    /// video is ready. Returns false when buyAll is set or when nothing qualifies.
    /// </summary>
    private bool UpdatePurchase()
    {
        if(PlayerPrefs.GetInt(Global.PlayerPrefsName.buyAll, 0) == 1)
            return false;

        if (PlayerPrefs.GetInt(Global.PlayerPrefsName.gun, 0) == 0)
        {
            string time = PlayerPrefs.GetString(Global.PlayerPrefsName.gunTime, string.Empty);
            // An empty saved time means the item was never unlocked by video; otherwise the
            // elapsed time since that unlock must exceed the lock time.
            if(time == string.Empty || ShopManager.instace.GetDeltaTime(time) > Global.lockTime)
            {
                if(AdManager.instance.IsVideoReady())
                {
                    SetPurchase(ShopManager.PurchaseType.gunVideo);
                    return true;
                }
            }
        }
        if (PlayerPrefs.GetInt(Global.PlayerPrefsName.grenade, 0) == 0)
        {
            string time = PlayerPrefs.GetString(Global.PlayerPrefsName.grenadeTime, string.Empty);
            if(time == string.Empty || ShopManager.instace.GetDeltaTime(time) > Global.lockTime)
            {
                if(AdManager.instance.IsVideoReady())
                {
                    SetPurchase(ShopManager.PurchaseType.grenadeVideo);
                    return true;
                }
            }
        }
        if (PlayerPrefs.GetInt(Global.PlayerPrefsName.armor, 0) == 0)
        {
            string time = PlayerPrefs.GetString(Global.PlayerPrefsName.armorTime, string.Empty);
            if(time == string.Empty || ShopManager.instace.GetDeltaTime(time) > Global.lockTime)
            {
                if(AdManager.instance.IsVideoReady())
                {
                    SetPurchase(ShopManager.PurchaseType.armorVideo);
                    return true;
                }
            }
        }
        if (PlayerPrefs.GetInt(Global.PlayerPrefsName.health, 0) == 0)
        {
            string time = PlayerPrefs.GetString(Global.PlayerPrefsName.healthTime, string.Empty);
            if(time == string.Empty || ShopManager.instace.GetDeltaTime(time) > Global.lockTime)
            {
                if(AdManager.instance.IsVideoReady())
                {
                    SetPurchase(ShopManager.PurchaseType.hpVideo);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only the four video types set the sprite, the texts and type; any other value leaves the
    /// previous offer in place.
    /// </summary>
    private void SetPurchase(ShopManager.PurchaseType purchaseType)
    {
        switch (purchaseType)
        {
            case ShopManager.PurchaseType.gunVideo:
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.gunVideo];
                topText.text = LanguageData.GetText("Watch movie and unlock");
                bottomText.text = LanguageData.GetText("WEAPON2");
                type = purchaseType;
                break;
            case ShopManager.PurchaseType.grenadeVideo:
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.grenadeVideo];
                topText.text = LanguageData.GetText("Watch movie and unlock");
                bottomText.text = LanguageData.GetText("GRENADE2");
                type = purchaseType;
                break;
            case ShopManager.PurchaseType.hpVideo:
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.hpVideo];
                topText.text = LanguageData.GetText("Watch movie and unlock");
                bottomText.text = LanguageData.GetText("HPVideo");
                type = purchaseType;
                break;
            case ShopManager.PurchaseType.armorVideo:
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.armorVideo];
                topText.text = LanguageData.GetText("Watch movie and unlock");
                bottomText.text = LanguageData.GetText("ARMOR2");
                type = purchaseType;
                break;
        }

    }

    public override void OnTouchUp()
    {
        // The buy is delayed by resizeTime so the touch resize can play first.
        Invoke("BuyAction", resizeTime);

        TouchButtonSound.instance.Play();
        Resize();
    }
 
    private void BuyAction()
    {

        if(Application.internetReachability == NetworkReachability.NotReachable)
        {			
			MenuController.instance.ShowNoInternetPopup();
			return;
		}
        // The callback is set before Buy, so a successful purchase is routed to the menu's bought
        // popup.
        ShopManager.instace.purchaseAction = MenuController.instance.OnPurchaseBarSucceed;
        ShopManager.instace.Buy(type);
    }
}
