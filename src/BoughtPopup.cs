/*
 * Fills a confirmation popup for a finished purchase and passes its button press to a callback.
 * MenuController.ShowBoughtPopup turns the object on, stores the back action in buttonAction and
 * then calls SetPopupType, which writes the localized top and bottom lines and picks the item
 * icon. The bought types (gun, grenade, hp, armor) get the "for ever" line, and their video
 * variants get the "for 60 minutes" line.
 */
using UnityEngine;

public class BoughtPopup : MonoBehaviour
{
    /// <summary>
    /// Callback run by ButtonPressed; MenuController sets it to the same action it installs as the
    /// Back action, so the button and the back key close the popup the same way.
    /// </summary>
    public System.Action buttonAction;
    public TextMesh popupTopText;
    public TextMesh popupBottomText;

    public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Builds the top line from three pieces: the localized "You recive" key, a space, and an item
    /// key whose last digit differs between bought (3) and video (2) items. For example, gunVideo
    /// gives GetText("You recive") + " " + GetText("Weapon2"). Types with no case, such as none,
    /// leave the texts and the sprite as they were.
    /// </summary>
    public void SetPopupType(ShopManager.PurchaseType type)
    {
        switch (type)
        {
            case ShopManager.PurchaseType.gun:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("Weapon3");
                popupBottomText.text = LanguageData.GetText("for ever");
                // The sprite table is indexed by the enum's integer value, so
                // ShopManager.purchaseSprites must keep one entry per PurchaseType in enum order.
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.gun];
                break;
            case ShopManager.PurchaseType.gunVideo:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("Weapon2");
                popupBottomText.text = LanguageData.GetText("for 60 minutes");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.gunVideo];
                break;
            case ShopManager.PurchaseType.grenade:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("Grenade3");
                popupBottomText.text = LanguageData.GetText("for ever");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.grenade];
                break;
            case ShopManager.PurchaseType.grenadeVideo:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("Grenade2");
                popupBottomText.text = LanguageData.GetText("for 60 minutes");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.grenadeVideo];
                break;
            case ShopManager.PurchaseType.hp:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("HP3");
                popupBottomText.text = LanguageData.GetText("for ever");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.hp];
                break;
            case ShopManager.PurchaseType.hpVideo:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("HP2");
                popupBottomText.text = LanguageData.GetText("for 60 minutes");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.hpVideo];
                break;
            case ShopManager.PurchaseType.armor:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("Armor3");
                popupBottomText.text = LanguageData.GetText("for ever");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.armor];
                break;
            case ShopManager.PurchaseType.armorVideo:
                popupTopText.text = LanguageData.GetText("You recive");
                popupTopText.text += " ";
                popupTopText.text += LanguageData.GetText("Armor2");
                popupBottomText.text = LanguageData.GetText("for 60 minutes");
                spriteRenderer.sprite = ShopManager.instace.purchaseSprites[(int)ShopManager.PurchaseType.armorVideo];
                break;
        }
    }

    /// <summary>
    /// Runs the stored callback if one is set; with none assigned, a press does nothing.
    /// </summary>
    private void ButtonPressed()
    {
        if(buttonAction != null)
            buttonAction();
    }
}
