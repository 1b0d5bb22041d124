// Stand-in for the Unibill store billing plug-in: five products (Gun, Grenade, Health, Armor,
// All). The store here never takes money: every purchase is answered unpaid (onPurchaseFailed).
// Only a test's own code may set paidByTest to have a purchase complete.
using UnityEngine;

public enum UnibillState
{
    SUCCESS
}

public class PurchasableItem
{
    public PurchasableItem(string id, string localizedPriceString)
    {
        Id = id;
        this.localizedPriceString = localizedPriceString;
    }

    public string Id { get; private set; }
    public string localizedPriceString { get; private set; }
}

public static class Unibiller
{
    public static event System.Action<UnibillState> onBillerReady;
#pragma warning disable 0067 // the store stand-in never cancels or restores
    public static event System.Action<PurchasableItem> onPurchaseCancelled;
    public static event System.Action<bool> onTransactionsRestored;
#pragma warning restore 0067
    public static event System.Action<PurchasableItem> onPurchaseComplete;
    public static event System.Action<PurchasableItem> onPurchaseFailed;

    // Only a test's own call sets this; nothing in src/ or example/ does. When false (the
    // default) every purchase is answered unpaid.
    public static bool paidByTest = false;

    public static void Initialise()
    {
        Debug.Log("Unibill: store ready");
        onBillerReady?.Invoke(UnibillState.SUCCESS);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        switch (id)
        {
            case "Gun": return new PurchasableItem(id, "$1.99");
            case "Grenade": return new PurchasableItem(id, "$0.99");
            case "Health": return new PurchasableItem(id, "$0.99");
            case "Armor": return new PurchasableItem(id, "$0.99");
            case "All": return new PurchasableItem(id, "$4.99");
        }
        return null;
    }

    public static void initiatePurchase(PurchasableItem item)
    {
        if (item == null)
        {
            Debug.Log("Unibill: purchase of an unknown item failed");
            onPurchaseFailed?.Invoke(null);
            return;
        }
        if (paidByTest)
        {
            Debug.Log("Unibill: " + item.Id + " bought for " + item.localizedPriceString + " (paid by a test)");
            onPurchaseComplete?.Invoke(item);
            return;
        }
        Debug.Log("Unibill: " + item.Id + " (" + item.localizedPriceString + ") not paid; purchase failed");
        onPurchaseFailed?.Invoke(item);
    }
}
