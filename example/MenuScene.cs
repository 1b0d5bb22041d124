/*
 * Registers the "menu" scene, built under one root that carries MenuController. The panes array
 * keeps the order main, modes, weapons, genetic, stages, and the Play and Next buttons all call
 * NextPain. Around the panes come settings, the top bar, a screen-wide blocker, a hidden loading
 * text, the purchase bar and three popups. Each popup is filled before it is deactivated, and each
 * is stored on the menu. The camera comes last.
 */
using UnityEngine;

/// <summary>
/// The menu: five panes (main, modes, weapons, genetic, stages), settings, the top bar, popups, the
/// purchase bar and the interface camera. Panes start hidden: MenuController shows one. The
/// input blocker sits at z=-1 in front of the panes, the popups at z=-2 in front of both. The
/// purchase bar waits off screen at x=-14 and slides 14 to the right onto the modes pane.
/// </summary>
public static class MenuScene
{
    public static void Register()
    {
        Host.RegisterScene("menu", () =>
        {
            // The root has no parent, so it stays on the default layer. Touchables and popups set
            // the interface layer themselves.
            MenuController menu = Make.Object("Menu", null).AddComponent<MenuController>();
            GameObject root = menu.gameObject;
            menu.menuMusic = new AudioClip();

            GameObject main = Make.Hidden("Main pane", root);
            // The buttons are stacked one unit apart, at y 1.5, 0.5, -0.5 and -1.5.
            Make.Button("Play", main, 0, 1.5f, menu, "NextPain");
            Make.Button("Armory", main, 0, 0.5f, menu, "Armory");
            Make.Button("Settings", main, 0, -0.5f, menu, "Settings");
            Make.Button("Leaderboards", main, 0, -1.5f, menu, "Leaderboards");

            GameObject modes = Make.Hidden("Modes pane", root);
            // The Normal and Survival buttons call MenuController, while the "selected" marks
            // above them belong to GameModeController on this pane.
            GameModeController gameMode = modes.AddComponent<GameModeController>();
            Make.Button("Normal", modes, -3, 0, menu, "SelectNormal");
            Make.Button("Survival", modes, 3, 0, menu, "SelectSurvival");
            gameMode.normalSelected = Make.Text("Normal selected", modes, -3, 1, "selected", true).gameObject;
            gameMode.survivalSelected = Make.Text("Survival selected", modes, 3, 1, "selected", true).gameObject;

            // Each shop pane gets a Next button at the lower right, (6.5, -3.5), calling the same
            // NextPain as Play.
            GameObject weapons = Shop("Weapons pane", root, ShopController.ShopType.weapons, "Gun", "Grenade");
            Make.Button("Next", weapons, 6.5f, -3.5f, menu, "NextPain");
            GameObject genetic = Shop("Genetic pane", root, ShopController.ShopType.genetic, "Health", "Armor");
            Make.Button("Next", genetic, 6.5f, -3.5f, menu, "NextPain");

            // MenuController refers to panes by their place in this array, so reordering it
            // changes which pane each position means.
            menu.panes = new[] { main, modes, weapons, genetic, Stages(root) };

            menu.paneSettings = Make.Hidden("Settings pane", root);
            // The three sliders sit at y 2, 0.5 and -1; only the sensitivity slider gets a value
            // text, at x 4 on its row.
            SettingSlider(menu.paneSettings, "Music", 2, Slider.SliderMode.music);
            SettingSlider(menu.paneSettings, "Sound", 0.5f, Slider.SliderMode.sound);
            SettingSlider(menu.paneSettings, "Sensitivity", -1, Slider.SliderMode.sensitivity).valueText =
                Make.Text("Sensitivity value", menu.paneSettings, 4, -1);

            menu.topBar = Make.Hidden("Top bar", root);
            Make.Button("Back", menu.topBar, -7, 4, menu, "Back");
            menu.paneName = Make.Text("Pane name", menu.topBar, 0, 4.2f);
            menu.paneDescription = Make.Text("Pane description", menu.topBar, 0, 3.6f);

            // The blocker at z = -1 is 20 by 12, larger than the 10-unit-high view. Its collider
            // is on the interface layer, so it can catch touches meant for the panes at z 0.
            menu.collider = Make.Object("Blocker", root, 0, 0, -1);
            menu.collider.layer = Make.InterfaceLayer;
            menu.collider.AddComponent<BoxCollider>().size = new Vector3(20, 12, 0.1f);
            menu.loadingText = Make.Text("Loading text", root, 0, 0);
            menu.loadingText.gameObject.SetActive(false);

            // Eight wide at x = -14, the bar spans -18 to -10, outside a view about 17.8 wide at
            // 16:9. After the 14-unit slide it spans -4 to 4.
            PurchaseBar bar = Make.Touchable<PurchaseBar>("Purchase bar", root, -14, -3.5f, 8, 1.2f);
            bar.xDelta = 14;
            bar.spriteRenderer = Make.Picture("Bar picture", bar.gameObject, -3.2f, 0);
            bar.topText = Make.Text("Bar top", bar.gameObject, 0, 0.25f);
            bar.bottomText = Make.Text("Bar bottom", bar.gameObject, 0, -0.25f);
            menu.purchaseBar = bar;

            GameObject popup = Make.Popup("Two buttons popup", root);
            TwoButtonsPopup two = popup.AddComponent<TwoButtonsPopup>();
            two.popupText = Make.Text("Popup question", popup, 0, 1);
            // Each label is a child of its button at local (0, 0), so it sits on the button.
            two.leftButtonText = Make.Text("Left button text", Make.Button("Left button", popup, -2, -1, two, "LeftButtonPressed").gameObject, 0, 0);
            two.rightButtonText = Make.Text("Right button text", Make.Button("Right button", popup, 2, -1, two, "RightButtonPressed").gameObject, 0, 0);
            popup.SetActive(false);
            menu.twoButtonsPopup = two;

            popup = Make.Popup("One button popup", root);
            OneButtonPopup one = popup.AddComponent<OneButtonPopup>();
            one.popupText = Make.Text("Popup text", popup, 0, 1);
            one.buttonText = Make.Text("Popup OK text", Make.Button("Popup OK", popup, 0, -1, one, "ButtonPressed").gameObject, 0, 0);
            // Deactivated after its children are built; they stay hidden with it until shown.
            popup.SetActive(false);
            menu.oneButtonPopup = one;

            popup = Make.Popup("Bought popup", root);
            BoughtPopup bought = popup.AddComponent<BoughtPopup>();
            bought.spriteRenderer = Make.Picture("Bought picture", popup, 0, 2.5f);
            bought.popupTopText = Make.Text("Bought top", popup, 0, 1.2f);
            bought.popupBottomText = Make.Text("Bought bottom", popup, 0, 0.6f);
            Make.Button("Bought OK", popup, 0, -1.5f, bought, "ButtonPressed");
            popup.SetActive(false);
            menu.boughtPopup = bought;

            // Last, so the sliders clamp their knobs before the release reaches them.
            Make.InterfaceCamera();
        });
    }

    /// <summary>A shop pane: per column button 0 (hidden), 1 (video, with countdown and owned marks), 2 (buy, with price).</summary>
    static GameObject Shop(string name, GameObject root, ShopController.ShopType type, string left, string right)
    {
        // minX and maxX of -7 and 7 are passed to ShopController; the two columns sit at x -4 and
        // 4.
        GameObject pane = Make.Hidden(name, root);
        ShopController shop = pane.AddComponent<ShopController>();
        shop.shopType = type;
        shop.minX = -7;
        shop.maxX = 7;
        shop.leftButtons = Column(shop, left, -4, "WatchLeft", "BuyLeft");
        shop.rightButtons = Column(shop, right, 4, "WatchRight", "BuyRight");
        return pane;
    }

    static ActiveButton[] Column(ShopController shop, string item, float x, string watch, string buy)
    {
        // The hidden button calls the buy method and starts inactive.
        ActiveButton hidden = Active(shop, item + " hidden", x, 1.8f, buy);
        hidden.gameObject.SetActive(false);

        ActiveButton video = Active(shop, item + " video", x, 0.5f, watch);
        // Countdown, video label and OWNED share the spot 0.5 above the button. The label is in
        // activeObjects, the countdown and OWNED in noActiveObjects, so ActiveButton's state
        // decides which show.
        video.textMesh = Make.Text(item + " countdown", video.gameObject, 0, 0.5f);
        video.activeObjects = new[] { Make.Text(item + " video label", video.gameObject, 0, 0.5f, "Watch movie and unlock", true).gameObject };
        video.noActiveObjects = new[] { video.textMesh.gameObject, Make.Text(item + " owned", video.gameObject, 0, 0.5f, "OWNED", true).gameObject };

        ActiveButton buyButton = Active(shop, item + " buy", x, -0.7f, buy);
        buyButton.textMesh = Make.Text(item + " price", buyButton.gameObject, 0, -0.5f);
        buyButton.activeObjects = new[] { buyButton.textMesh.gameObject };
        // The order hidden, video, buy gives indices 0, 1, 2 in leftButtons and rightButtons.
        return new[] { hidden, video, buyButton };
    }

    static ActiveButton Active(ShopController shop, string name, float x, float y, string method)
    {
        // Each shop button has a 2.5 by 0.8 box and its shop as control.
        ActiveButton button = Make.Touchable<ActiveButton>(name, shop.gameObject, x, y, 2.5f, 0.8f);
        button.control = shop;
        button.methodToCall = method;
        // Empty arrays, not null, for buttons that are given no marks.
        button.activeObjects = new GameObject[0];
        button.noActiveObjects = new GameObject[0];
        return button;
    }

    /// <summary>The stages pane: 30 stage buttons in rows of six, each with its mark (locked, done, selected) and number; the offer on the right.</summary>
    static GameObject Stages(GameObject root)
    {
        GameObject pane = Make.Hidden("Stages pane", root);
        StagesController stages = pane.AddComponent<StagesController>();
        stages.stageButtons = new StageButton[30];
        for (int i = 0; i < 30; i++)
        {
            // Column is i % 6 and row is i / 6 by integer division, so x runs from -7 to 0.5 and y
            // from 2.5 down to -2.3. Stage 14 (i = 13) sits at (-5.5, 0.1).
            StageButton stage = Make.Touchable<StageButton>("Stage" + (i + 1), pane, -7 + (i % 6) * 1.5f, 2.5f - (i / 6) * 1.2f);
            // The three marks share one name and one spot and differ only by their text key.
            stage.locked = Make.Text("Stage" + (i + 1) + " mark", stage.gameObject, 0, 0.25f, "locked", true).gameObject;
            stage.done = Make.Text("Stage" + (i + 1) + " mark", stage.gameObject, 0, 0.25f, "done", true).gameObject;
            stage.active = Make.Text("Stage" + (i + 1) + " mark", stage.gameObject, 0, 0.25f, "selected", true).gameObject;
            stage.numberText = Make.Text("Stage" + (i + 1) + " number", stage.gameObject, 0, -0.1f);
            stages.stageButtons[i] = stage;
        }

        // The 3 by 2 offer sits at (5.5, -0.5), right of the grid's last column at x = 0.5.
        PurchaseButton offer = Make.Touchable<PurchaseButton>("Stage offer", pane, 5.5f, -0.5f, 3, 2);
        offer.control = stages;
        offer.methodToCall = "Buy";
        GameObject go = offer.gameObject;
        offer.spriteRenderer = Make.Picture("Stage offer picture", go, 0, 0.3f);
        offer.nameText = Make.Text("Stage offer name", go, 0, 0.7f);
        offer.descriptionText = Make.Text("Stage offer description", go, 0, 0.3f);
        offer.priceText = Make.Text("Stage offer price", go, 0, -0.3f);
        offer.watchMovie = Make.Text("Stage offer watch", go, 0, -0.3f, "Watch movie and unlock", true).gameObject;
        offer.noAds = Make.Text("Stage offer no ads", go, 0, -0.7f, "NO ADS", true).gameObject;
        stages.purchaseButton = offer;
        // The offer title hangs on the pane at y 1.2, above the offer button rather than inside
        // it.
        stages.purchaseText = Make.Text("Stage offer title", pane, 5.5f, 1.2f, "SPECIAL OFFER", true).gameObject;
        return pane;
    }

    /// <summary>A slider: a bar 6 wide (its renderer bounds the knob), the fill and the knob.</summary>
    static Slider SettingSlider(GameObject pane, string name, float y, Slider.SliderMode mode)
    {
        // Each slider root sits at its row's y, and its bar, fill and knob start at its center.
        Slider slider = Make.Object(name + " slider", pane, 0, y).AddComponent<Slider>();
        slider.sliderMode = mode;
        slider.blackBar = Make.Surface(name + " bar", slider.gameObject).gameObject;
        slider.blackBar.transform.localScale = new Vector3(6, 0.3f, 1);
        slider.greenBar = Make.Surface(name + " fill", slider.gameObject).gameObject;
        // Bar and fill share the same 6 by 0.3 scale and spot.
        slider.greenBar.transform.localScale = new Vector3(6, 0.3f, 1);
        // The knob's 0.6 by 0.8 box is the slider's touch target; it starts at the bar's middle.
        SliderButton knob = Make.Touchable<SliderButton>(name + " knob", slider.gameObject, 0, 0, 0.6f, 0.8f);
        knob.slider = slider;
        slider.sliderButton = knob.gameObject;
        return slider;
    }
}
