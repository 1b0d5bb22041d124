/*
 * Drives one of two shop panes: weapons (gun on the left, grenade on the right) or genetic (hp on
 * the left, armor on the right). Each side has three buttons: 0 is always turned off, 1 unlocks by
 * watching a video, and 2 buys with the shown price. UpdateButtons sets their state from
 * PlayerPrefs, and Update keeps a countdown on a locked video button until the lock ends. The buy
 * and watch handlers register SetPrize with ShopManager, which updates the buttons and opens the
 * bought popup after a purchase.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public enum ShopType
    {
        weapons,
        genetic
    }
    public ShopType shopType;

    /// <summary>
    /// Each array needs at least three ActiveButtons, and button 1 needs at least two
    /// noActiveObjects, because those indices are used directly.
    /// </summary>
    public ActiveButton[] leftButtons;

    public ActiveButton[] rightButtons;

    /// <summary>
    /// Only the left buttons are raised to minX and only the right ones lowered to maxX; for
    /// example, a left button at -300 with minX -250 moves to -250.
    /// </summary>
    public float minX;
    public float maxX;


    // Use this for initialization
    void Start()
    {
        // Keeps buttons' local x within the range minX..maxX.
        for (int i = 0; i < leftButtons.Length; ++i)
        {
            if(leftButtons[i].transform.localPosition.x  < minX)
            {
                Vector3 pos = leftButtons[i].transform.localPosition;
                pos.x = minX;
                leftButtons[i].transform.localPosition = pos;
            }
        }

        for (int i = 0; i < rightButtons.Length; ++i)
        {
            if(rightButtons[i].transform.localPosition.x > maxX)
            {
                Vector3 pos = rightButtons[i].transform.localPosition;
                pos.x = maxX;
                rightButtons[i].transform.localPosition = pos;
            }
        }

        UpdateButtons();
    }

    public void UpdateButtons()
    {
        // Buying everything hides both the video and buy buttons on both sides, the same state as
        // owning each item.
        if(PlayerPrefs.GetInt(Global.PlayerPrefsName.buyAll, 0) == 1)
        {
            leftButtons[1].SetActive(false);
            leftButtons[1].noActiveObjects[0].SetActive(false);
            leftButtons[2].SetActive(false);

            rightButtons[1].SetActive(false);
            rightButtons[1].noActiveObjects[0].SetActive(false);
            rightButtons[2].SetActive(false);

            return;
        }


        leftButtons[0].SetActive(false);
        
        // An owned item hides buttons 1 and 2 for good; otherwise the buy button shows the price
        // from ShopManager.
        if (PlayerPrefs.GetInt(shopType == ShopType.weapons ? Global.PlayerPrefsName.gun : Global.PlayerPrefsName.health, 0) == 1)
        {
            leftButtons[1].SetActive(false);
            leftButtons[1].noActiveObjects[0].SetActive(false);
            leftButtons[2].SetActive(false);
        }
        else
        {
            leftButtons[2].SetActive(true);
            leftButtons[2].SetText(ShopManager.instace.GetPrice(shopType == ShopType.weapons ? ShopManager.PurchaseType.gun : ShopManager.PurchaseType.hp));

            string time = PlayerPrefs.GetString(shopType == ShopType.weapons ? Global.PlayerPrefsName.gunTime : Global.PlayerPrefsName.healthTime, string.Empty);
            // While the last video unlock is younger than Global.lockTime, the video button is
            // turned off and its second noActive object is hidden, the same state SetPrize leaves
            // after a video.
            if (time != string.Empty && ShopManager.instace.GetDeltaTime(time) < Global.lockTime)
            {
                leftButtons[1].SetActive(false);
                leftButtons[1].noActiveObjects[1].SetActive(false);
            }
            else
            {
                leftButtons[1].SetActive(true);
            }
        }

        rightButtons[0].SetActive(false);
        if (PlayerPrefs.GetInt(shopType == ShopType.weapons ? Global.PlayerPrefsName.grenade : Global.PlayerPrefsName.armor, 0) == 1)
        {

            rightButtons[1].SetActive(false);
            rightButtons[1].noActiveObjects[0].SetActive(false);
            rightButtons[2].SetActive(false);
        }
        else
        {
            rightButtons[2].SetActive(true);
            rightButtons[2].SetText(ShopManager.instace.GetPrice(shopType == ShopType.weapons ? ShopManager.PurchaseType.grenade : ShopManager.PurchaseType.armor));

            string time = PlayerPrefs.GetString(shopType == ShopType.weapons ? Global.PlayerPrefsName.grenadeTime : Global.PlayerPrefsName.armorTime, string.Empty);
            if (time != string.Empty && ShopManager.instace.GetDeltaTime(time) < Global.lockTime)
            {
                rightButtons[1].SetActive(false);
                rightButtons[1].noActiveObjects[1].SetActive(false);
            }
            else
            {
                rightButtons[1].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Buy active but video inactive means the item is not owned and is locked from a video, so
        // only that state gets a countdown; once the lock has passed, the video button is turned
        // back on.
        if (leftButtons[1].IsActive() == false && leftButtons[2].IsActive() == true)
        {
            string time = PlayerPrefs.GetString(shopType == ShopType.weapons ? Global.PlayerPrefsName.gunTime : Global.PlayerPrefsName.healthTime, string.Empty);
            if (time != string.Empty && ShopManager.instace.GetDeltaTime(time) < Global.lockTime)
            {
                System.TimeSpan diff = ShopManager.instace.GetDeltaTime(time);
                // Remaining time is lockTime minus elapsed. For example, with a 60-minute lock and
                // 15:30 elapsed, the label shows "44:30"; hours are not shown by the format.
                diff = Global.lockTime - diff;
                string timeToGo = string.Format("{0:D2}:{1:D2}", diff.Minutes, diff.Seconds);
                leftButtons[1].SetText(timeToGo);
            }
            else
            {
                leftButtons[1].SetActive(true);
            }
        }

        if (rightButtons[1].IsActive() == false && rightButtons[2].IsActive() == true)
        {
            string time = PlayerPrefs.GetString(shopType == ShopType.weapons ? Global.PlayerPrefsName.grenadeTime : Global.PlayerPrefsName.armorTime, string.Empty);
            if (time != string.Empty && ShopManager.instace.GetDeltaTime(time) < Global.lockTime)
            {
                System.TimeSpan diff = ShopManager.instace.GetDeltaTime(time);
                diff = Global.lockTime - diff;
                string timeToGo = string.Format("{0:D2}:{1:D2}", diff.Minutes, diff.Seconds);
                rightButtons[1].SetText(timeToGo);
            }
            else
            {
                rightButtons[1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Needs network and a ready video before asking ShopManager to buy the video variant; each
    /// failed check shows its own popup instead.
    /// </summary>
    private void WatchLeft()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MenuController.instance.ShowNoInternetPopup();
            return;
        } 
        if(!AdManager.instance.IsVideoReady())
        {
            MenuController.instance.ShowNoVideoPopup();
            return;
        }
        // Overwrites any callback another buyer left on ShopManager, so this pane's SetPrize gets
        // the result.
        ShopManager.instace.purchaseAction = SetPrize;


        ShopManager.instace.Buy(shopType == ShopType.weapons ? ShopManager.PurchaseType.gunVideo : ShopManager.PurchaseType.hpVideo);
    }

    private void WatchRight()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MenuController.instance.ShowNoInternetPopup();
            return;
        } 
        if(!AdManager.instance.IsVideoReady())
        {
            MenuController.instance.ShowNoVideoPopup();
            return;
        }
        ShopManager.instace.purchaseAction = SetPrize;


        ShopManager.instace.Buy(shopType == ShopType.weapons ? ShopManager.PurchaseType.grenadeVideo : ShopManager.PurchaseType.armorVideo);
    }

    /// <summary>
    /// The bought item needs only network; no video check is done.
    /// </summary>
    private void BuyLeft()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MenuController.instance.ShowNoInternetPopup();
            return;
        }
        ShopManager.instace.purchaseAction = SetPrize;

        ShopManager.instace.Buy(shopType == ShopType.weapons ? ShopManager.PurchaseType.gun : ShopManager.PurchaseType.hp);
    }

    private void BuyRight()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MenuController.instance.ShowNoInternetPopup();
            return;
        }
        ShopManager.instace.purchaseAction = SetPrize;

        ShopManager.instace.Buy(shopType == ShopType.weapons ? ShopManager.PurchaseType.grenade : ShopManager.PurchaseType.armor);
    }

    /// <summary>
    /// Video types lock button 1 until Update or UpdateButtons sees the lock time pass. Bought
    /// types hide both buttons, as UpdateButtons does for owned items.
    /// </summary>
    private void SetPrize(ShopManager.PurchaseType type)
    {
        switch (type)
        {
            case ShopManager.PurchaseType.gunVideo:
                leftButtons[1].SetActive(false);
                leftButtons[1].noActiveObjects[1].SetActive(false);
                break;
            case ShopManager.PurchaseType.hpVideo:
                leftButtons[1].SetActive(false);
                leftButtons[1].noActiveObjects[1].SetActive(false);
                break;
            case ShopManager.PurchaseType.grenadeVideo:
                rightButtons[1].SetActive(false);
                rightButtons[1].noActiveObjects[1].SetActive(false);
                break;
            case ShopManager.PurchaseType.armorVideo:
                rightButtons[1].SetActive(false);
                rightButtons[1].noActiveObjects[1].SetActive(false);
                break;
            case ShopManager.PurchaseType.gun:
                leftButtons[1].SetActive(false);
                leftButtons[1].noActiveObjects[0].SetActive(false);
                leftButtons[2].SetActive(false);
                break;
            case ShopManager.PurchaseType.hp:
                leftButtons[1].SetActive(false);
                leftButtons[1].noActiveObjects[0].SetActive(false);
                leftButtons[2].SetActive(false);
                break;
            case ShopManager.PurchaseType.grenade:
                rightButtons[1].SetActive(false);
                rightButtons[1].noActiveObjects[0].SetActive(false);
                rightButtons[2].SetActive(false);
                break;
            case ShopManager.PurchaseType.armor:
                rightButtons[1].SetActive(false);
                rightButtons[1].noActiveObjects[0].SetActive(false);
                rightButtons[2].SetActive(false);
                break;
        }

        // Closing the bought popup restores the Back action that was active before it opened.
        MenuController.instance.ShowBoughtPopup(type, MenuController.instance.CloseBoughtPopup);
    }
}
