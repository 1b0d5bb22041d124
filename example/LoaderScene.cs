using UnityEngine;

/// <summary>
/// The first scene: the loader with its loading text, and the objects kept for the whole run (ads,
/// shop, button sound, keep-awake, cursor keys).
/// </summary>
public static class LoaderScene
{
    public static void Register()
    {
        Host.RegisterScene("loader", () =>
        {
            Loader loader = Make.Object("Loader", null).AddComponent<Loader>();
            loader.loadingText = Make.Text("Loading text", loader.gameObject, 0, 0);

            AdManager ads = Make.Object("AdManager", null).AddComponent<AdManager>();
            ads.entryAdUnitId = "entry";
            ads.inGameAdUnitId = "in-game";
            ads.videoAdUnitId = "video";

            ShopManager shop = Make.Object("ShopManager", null).AddComponent<ShopManager>();
            shop.purchaseSprites = new Sprite[System.Enum.GetValues(typeof(ShopManager.PurchaseType)).Length];
            for (int i = 0; i < shop.purchaseSprites.Length; i++)
                shop.purchaseSprites[i] = new Sprite();

            GameObject sound = Make.Object("Button sound", null);
            sound.AddComponent<AudioSource>();
            sound.AddComponent<TouchButtonSound>();

            Make.Object("Keep app on", null).AddComponent<KeepAppOn>();
            Make.Object("Lock cursor", null).AddComponent<LockCursor>();
        });
    }
}
