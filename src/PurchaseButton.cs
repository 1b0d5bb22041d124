/*
 * Shop tile for one PurchaseType. SetPurchaseType stores the type and fills the name and
 * description from LanguageData, the sprite from ShopManager.instace.purchaseSprites and either a
 * store price or a watch-video badge. A tap goes through the inherited Button behaviour, and
 * GetPurchaseType returns the stored type afterwards.
 */
using UnityEngine;

public class PurchaseButton : Button {
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Not serialized, so it holds the enum default gun until SetPurchaseType runs.
    /// </summary>
    ShopManager.PurchaseType type;

    public TextMesh nameText;
    public TextMesh descriptionText;
    public TextMesh priceText;

    /// <summary>
    /// watchMovie marks video-reward tiles and noAds marks paid ones; each case turns exactly one
    /// of them on.
    /// </summary>
    public GameObject watchMovie;
    public GameObject noAds;

    public void SetPurchaseType(ShopManager.PurchaseType purchaseType) {
        type = purchaseType;
        // Each case uses the sprite index equal to the type's position in the enum, gun 0 through
        // armorVideo 7; all and none match no case, so the tile keeps its previous contents while
        // type still changes.
        switch(type) {
            case ShopManager.PurchaseType.gun:
                nameText.text = LanguageData.GetText("Weapon3");
                descriptionText.text = LanguageData.GetText("Weapon3 desc");
                watchMovie.SetActive(false);
                priceText.gameObject.SetActive(true);
                // Paid items show the store's localized price, which is an empty string until the
                // store has loaded that item.
                priceText.text = ShopManager.instace.GetPrice(type);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[0];
                noAds.SetActive(true);
                break;
            case ShopManager.PurchaseType.gunVideo:
                nameText.text = LanguageData.GetText("Weapon2");
                descriptionText.text = LanguageData.GetText("Weapon2 desc");
                watchMovie.SetActive(true);
                // Video items hide the price text; GetPrice has no price for video types.
                priceText.gameObject.SetActive(false);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[1];
                noAds.SetActive(false);
                break;
            case ShopManager.PurchaseType.grenade:
                nameText.text = LanguageData.GetText("Grenade3");
                descriptionText.text = LanguageData.GetText("Grenade3 desc");
                watchMovie.SetActive(false);
                priceText.gameObject.SetActive(true);
                priceText.text = ShopManager.instace.GetPrice(type);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[2];
                noAds.SetActive(true);
                break;
            case ShopManager.PurchaseType.grenadeVideo:
                nameText.text = LanguageData.GetText("Grenade2");
                descriptionText.text = LanguageData.GetText("Grenade2 desc");
                watchMovie.SetActive(true);
                priceText.gameObject.SetActive(false);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[3];
                noAds.SetActive(false);
                break;
            case ShopManager.PurchaseType.hp:
                nameText.text = LanguageData.GetText("HP3");
                descriptionText.text = LanguageData.GetText("HP3 desc");
                watchMovie.SetActive(false);
                priceText.gameObject.SetActive(true);
                priceText.text = ShopManager.instace.GetPrice(type);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[4];
                noAds.SetActive(true);
                break;
            case ShopManager.PurchaseType.hpVideo:
                nameText.text = LanguageData.GetText("HP2");
                descriptionText.text = LanguageData.GetText("HP2 desc");
                watchMovie.SetActive(true);
                priceText.gameObject.SetActive(false);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[5];
                noAds.SetActive(false);
                break;
            case ShopManager.PurchaseType.armor:
                nameText.text = LanguageData.GetText("Armor3");
                descriptionText.text = LanguageData.GetText("Armor3 desc");
                watchMovie.SetActive(false);
                priceText.gameObject.SetActive(true);
                priceText.text = ShopManager.instace.GetPrice(type);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[6];
                noAds.SetActive(true);
                break;
            case ShopManager.PurchaseType.armorVideo:
                nameText.text = LanguageData.GetText("Armor2");
                descriptionText.text = LanguageData.GetText("Armor2 desc");
                watchMovie.SetActive(true);
                priceText.gameObject.SetActive(false);
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[7];
                noAds.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Returns the type set last, or gun if SetPurchaseType was never called.
    /// </summary>
    public ShopManager.PurchaseType GetPurchaseType() {
        return type;
    }
}
