/*
 * Builds the battle and registers the prefabs it and its controllers load by path. Build runs the
 * same way for all ten scene names. It puts the interface under one root at height InterfaceY with
 * its own camera, then adds the player, the windows, the tutorial and the city. It wires each part
 * by assigning controller fields, so controllers reach their parts through references set here.
 * Yaw feeds both the player's startRotation table and each numbered wave manager's root rotation.
 * That shared source keeps the two lined up level by level.
 */
using UnityEngine;

/// <summary>
/// The battle: one scene registered as sc1..sc10 (the player with camera, guns and radar, the
/// interface with its windows and tutorial, the scenery) and the prefabs it loads: the guns, a
/// zombie for each enemy id of the tables, the wave managers and the radar's point. The world sits
/// around the origin and the interface at y = 1000, so no shot meets it. Each level's wave manager
/// turns its spawns to the level's start rotation: the zombies come straight at the player's sight.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// The interface camera is made at (0, InterfaceY, -10) and the Interface root at (0,
    /// InterfaceY, 0), so the camera looks along +z straight at the root.
    /// </summary>
    const float InterfaceY = 1000;
    /// <summary>
    /// Sizes both the run of numbered wave managers and the player's startRotation array. Manager n
    /// uses Yaw(n - 1) and startRotation[n - 1] also holds Yaw(n - 1), so the two stay
    /// index-aligned.
    /// </summary>
    const int Levels = 30;

    public static void Register()
    {
        // Every name gets the same Build delegate, so sc1 through sc10 produce an identical scene;
        // Build does not depend on the name.
        for (int i = 1; i <= 10; i++)
            Host.RegisterScene("sc" + i, Build);
        // Arguments are damage, shotPeriod, clipSize and reloadTime. gun1 deals 25 per shot every
        // 0.2 s with 30 rounds and a 2 s reload; gun2 deals 50 every 0.15 s with 40 rounds and a
        // 1.5 s reload.
        Host.RegisterPrefab("Prefabs/Weapons/gun1", () => Gun("gun1", 25, 0.2f, 30, 2));
        Host.RegisterPrefab("Prefabs/Weapons/gun2", () => Gun("gun2", 50, 0.15f, 40, 1.5f));
        for (int id = 1; id <= 3; id++)
        {
            // A C# for-loop variable is one variable shared by all iterations. A lambda capturing
            // id directly would see its final value 4, and every path would build Zombie4; the
            // per-iteration copy gives each lambda its own id.
            int enemy = id;
            Host.RegisterPrefab("Prefabs/Enemies/Zombie" + enemy, () => Zombie(enemy));
        }
        for (int level = 1; level <= Levels; level++)
        {
            // Same per-iteration copy as for the zombies. Capturing level itself would leave every
            // lambda with 31 and Yaw(30) = 360.
            int number = level;
            // Example: WaveManager5 is built with Yaw(4) = 48 degrees, the same value the player's
            // startRotation[4] holds.
            Host.RegisterPrefab("Prefabs/WaveManagers/WaveManager" + number, () => Waves<NormalWavesController>(number, Yaw(number - 1)).gameObject);
        }
        Host.RegisterPrefab("Prefabs/WaveManagers/WaveManager31", () =>
        {
            // Survival keeps the player's scene rotation, so its spawns face straight ahead.
            SurvivalWavesController waves = Waves<SurvivalWavesController>(31, 0);
            // These three values are set on the returned SurvivalWavesController after the shared
            // Waves builder has made its spawns.
            waves.wavesCountToProgress = 2;
            waves.hpProgress = 10;
            waves.damageProgress = 1;
            return waves.gameObject;
        });
        // The path matches the one Build hands to Resources.Load for the navigator's point. The
        // picture has no parent, so it keeps the default layer.
        Host.RegisterPrefab("Prefabs/Point", () => Make.Picture("Point", null).gameObject);
    }

    /// <summary>The direction the player faces at the start of a level (index 0..29).</summary>
    static float Yaw(int levelIndex)
    {
        // Twelve degrees per level: index 0 faces 0, index 4 faces 48, index 29 faces 348. The
        // thirty levels spread round the circle without two sharing a heading.
        return levelIndex * 12f;
    }

    /// <summary>
    /// Makes a bare GunController object and copies the four values from Register into its fields;
    /// the GameObject takes the given name.
    /// </summary>
    static GameObject Gun(string name, float damage, float shotPeriod, int clipSize, float reloadTime)
    {
        GunController gun = new GameObject(name).AddComponent<GunController>();
        gun.damage = damage;
        gun.shotPeriod = shotPeriod;
        gun.clipSize = clipSize;
        gun.reloadTime = reloadTime;
        return gun.gameObject;
    }

    /// <summary>A zombie on the Default layer; the wave sets its values from the table.</summary>
    static GameObject Zombie(int id)
    {
        // The name carries the id, so Zombie1 to Zombie3 differ only in name; EnemyController gets
        // its values later from the wave.
        GameObject zombie = new GameObject("Zombie" + id);
        zombie.AddComponent<EnemyController>();
        BoxCollider body = zombie.AddComponent<BoxCollider>();
        // A 1 by 2 by 1 box with its center raised by 1 spans y 0 to 2 above the pivot, so the
        // zombie stands on its origin. The camera's eye height of 1.6 falls inside that span.
        body.size = new Vector3(1, 2, 1);
        body.center = new Vector3(0, 1, 0);
        return zombie;
    }

    /// <summary>A wave manager with four spawns in a line, 6 to 12 units ahead along the yaw.</summary>
    static T Waves<T>(int number, float yaw) where T : WavesController, new()
    {
        // With a null parent, Make.Object leaves the root on the default layer and at the origin.
        GameObject root = Make.Object("WaveManager" + number, null);
        // The rotation is set on the root, so the children added next get their world positions
        // from it. With yaw 90, Spawn0 at local (0, 0, 6) ends up at world (6, 0, 0).
        root.transform.rotation = Quaternion.Euler(0, yaw, 0);
        T waves = root.AddComponent<T>();
        waves.spawns = new SpawnController[4];
        for (int i = 0; i < waves.spawns.Length; i++)
        {
            // Local z is 6 + 2i, so the four spawns sit at 6, 8, 10 and 12 along the root's
            // forward axis.
            waves.spawns[i] = Make.Object("Spawn" + i, root, 0, 0, 6 + 2 * i).AddComponent<SpawnController>();
            waves.spawns[i].spawnAreaSize = 0.2f;
        }
        return waves;
    }

    static void Build()
    {
        // Make gives this camera the interface layer, an orthographic half-height of 5 and the
        // TouchManager.
        Camera interfaceCamera = Make.InterfaceCamera(0, InterfaceY);
        GameObject ui = new GameObject("Interface");
        // Make.Object copies a parent's layer to each new child, so everything later created under
        // ui inherits this layer.
        ui.layer = Make.InterfaceLayer;
        ui.transform.position = new Vector3(0, InterfaceY, 0);
        ui.AddComponent<AudioSource>();
        GameInterface game = ui.AddComponent<GameInterface>();
        // Left and right elements hang under these two groups so UIFloatingElement, using the
        // interface camera, moves each set toward its own edge.
        GameObject left = Side("Left Side", ui, interfaceCamera, UIFloatingElement.UIFloatSide.Left);
        GameObject right = Side("Right Side", ui, interfaceCamera, UIFloatingElement.UIFloatSide.Right);

        PlayerController player = Player();
        Navigator navigator = player.gameObject.AddComponent<Navigator>();
        // The radar sits at (-5.2, 3.2) inside the left group, so it moves with the left side. The
        // navigator itself lives on the player.
        navigator.map = Make.Object("Radar", left, -5.2f, 3.2f);
        // Loads the Point prefab that Register set up.
        navigator.point = Resources.Load<GameObject>("Prefabs/Point");
        navigator.scale = 0.1f;

        // y = 4.5 is near the top of the view, whose half-height is 5.
        game.enemyLeft = Make.Text("Enemy Left", ui, 0, 4.5f);
        // Bar sets x = -5.2 inside the left group; the two bars stack at y -3.8 and -4.4.
        game.healthBar = Bar("Health Bar", left, -3.8f);
        game.armorBar = Bar("Armor Bar", left, -4.4f);
        game.gunCircle = Make.Picture("Gun Circle", right, 5.2f, 3.2f);
        // The clip text shares the gun circle's spot, (5.2, 3.2), so it is drawn over the picture.
        game.gunClipSizeText = Make.Text("Gun Clip", right, 5.2f, 3.2f);
        GrenadeButton grenade = Make.Touchable<GrenadeButton>("Grenade", right, 5.2f, -3.4f, 1.2f, 1.2f);
        grenade.control = player;
        // The player's method is looked up by this name as spelled, so it must match the
        // PlayerController method exactly.
        grenade.methodToCall = "ThrowGranade";
        // Circle and timer are children of the grenade button and sit at its center.
        game.grenadeCircle = Make.Picture("Grenade Circle", grenade.gameObject);
        game.grenadeTimeText = Make.Text("Grenade Time", grenade.gameObject, 0, 0);
        // The blood surfaces hang directly under ui at x = -4 and 4, not under the side groups, so
        // they do not float with the screen edges.
        game.leftBlood = Blood("Left Blood", ui, -4);
        game.rightBlood = Blood("Right Blood", ui, 4);

        game.flashRenderer = Make.Surface("Flash", ui);
        // The flash starts inactive; flashTime holds its length of 0.5 s.
        game.flashRenderer.gameObject.SetActive(false);
        game.flashTime = 0.5f;
        // The fade surface sits at local z = -2, in front of the interface parts at z 0.
        game.fadeController = Make.Surface("Fade", ui, 0, 0, -2).gameObject.AddComponent<FadeController>();
        // A null parent puts the sandbags in the world, 1.2 along +z from the origin, rather than
        // on the interface.
        game.sandbaxRenderer = Make.Surface("Sandbags", null, 0, 0, 1.2f);
        GrenadeEffect effect = Make.Surface("Grenade Effect", null).gameObject.AddComponent<GrenadeEffect>();
        // The scale of 4 by 1 by 4 spreads the effect flat; it starts inactive until used.
        effect.transform.localScale = new Vector3(4, 1, 4);
        effect.growTime = 0.3f;
        effect.fadeOutTime = 0.6f;
        effect.maxAlpha = 0.8f;
        effect.gameObject.SetActive(false);
        game.grenadeEffect = effect;

        // The pause window comes in front of the tutorial's touch area, which may be showing, and its
        // screen-wide box keeps taps off the grenade button.
        game.pauseWindow = Make.Popup("Pause Window", ui);
        // Children are added after deactivation; they inherit the window's inactive state until it
        // is shown.
        game.pauseWindow.SetActive(false);
        Make.Text("Pause Title", game.pauseWindow, 0, 2, "PAUSE", true);
        Make.Button("Resume", game.pauseWindow, 0, 0, game, "Pause");
        Make.Button("Menu", game.pauseWindow, 0, -1, game, "Menu");
        game.loadingWindow = Make.Hidden("Loading Window", ui);
        game.loadingText = Make.Text("Loading", game.loadingWindow, 0, 0);

        // One offer window serves the three result windows; the one that opens it takes it over.
        GameObject offerWindow = Make.Hidden("One Time Offer", ui);
        OneTimeOfferController offer = offerWindow.AddComponent<OneTimeOfferController>();
        Make.Text("Offer Title", offerWindow, 0, 2, "ONE TIME OFFER", true);
        TextMesh offerPrice = Make.Text("Offer Price", offerWindow, 0, 1);
        offer.buyButton = Make.Button("Buy", offerWindow, -1.5f, -1, null, "BuyOneTimeOffer");
        Make.Button("Close", offerWindow, 1.5f, -1, offer, "CloseOneTimeOffer");

        // The win window and both loss windows receive the same offer controller and price text.
        ResultWindow win = Result("Win Window", ui, ResultWindow.ResultType.win, "YOU WIN", offer, offerPrice);
        Make.Button("Map", win.gameObject, -1.5f, -2, win, "OpenMap");
        Make.Button("Next", win.gameObject, 1.5f, -2, win, "Restart");
        game.winWindow = win.gameObject;
        ResultWindow loss = Result("Loss Window", ui, ResultWindow.ResultType.loose, "YOU LOSE", offer, offerPrice);
        Make.Button("Map", loss.gameObject, -1.5f, -2, loss, "OpenMap");
        Make.Button("Restart", loss.gameObject, 1.5f, -2, loss, "Restart");
        game.looseWindowNormal = loss.gameObject;
        // The survival loss window has three buttons at x -2.5, 0 and 2.5. Its Menu button calls
        // GameInterface, not the window.
        ResultWindow lossSurvival = Result("Survival Loss Window", ui, ResultWindow.ResultType.loose, "YOU LOSE", offer, offerPrice);
        Make.Button("Menu", lossSurvival.gameObject, -2.5f, -2, game, "Menu");
        Make.Button("Leaderboards", lossSurvival.gameObject, 0, -2, lossSurvival, "Leaderboards");
        Make.Button("Restart", lossSurvival.gameObject, 2.5f, -2, lossSurvival, "Restart");
        game.looseWindowSurvival = lossSurvival.gameObject;

        // Tutorial returns the controller already inactive; only its GameObject is stored.
        game.tutorial = Tutorial(ui).gameObject;
        // Built last, with no parent, so the scenery sits in the world around the origin.
        City();
    }

    static PlayerController Player()
    {
        GameObject body = Make.Object("Player", null);
        PlayerController player = body.AddComponent<PlayerController>();
        // Starting values: 100 hp and 25 armor.
        player.hp = 100;
        player.armor = 25;
        // The camera is a child of the player at eye height 1.6, so it turns with the body's yaw.
        player.playerCamera = Make.Object("Main Camera", body, 0, 1.6f).AddComponent<Camera>();
        GameObject view = player.playerCamera.gameObject;
        // Both gun parents sit under the camera at the same right-low offset, one at depth 0.5 and
        // one at 0.6, so guns follow the view.
        player.gunParents = new[] { Make.Object("Gun Parent 1", view, 0.3f, -0.3f, 0.5f), Make.Object("Gun Parent 2", view, 0.3f, -0.3f, 0.6f) };
        player.startRotation = new Vector3[Levels];
        // Fills all 30 entries from Yaw, the same function the numbered wave managers use.
        for (int i = 0; i < Levels; i++)
            player.startRotation[i] = new Vector3(0, Yaw(i), 0);
        player.hitClips = new[] { new AudioClip(), new AudioClip() };
        player.grenadeClips = new[] { new AudioClip() };
        return player;
    }

    /// <summary>A group of side elements, moved toward its side by the screen's ratio.</summary>
    static GameObject Side(string name, GameObject ui, Camera interfaceCamera, UIFloatingElement.UIFloatSide side)
    {
        GameObject group = Make.Object(name, ui);
        UIFloatingElement floating = group.AddComponent<UIFloatingElement>();
        floating.cam = interfaceCamera;
        floating.side = side;
        // Relative is the float type given to both groups.
        floating.type = UIFloatingElement.UIFloatType.Relative;
        return group;
    }

    static BarController Bar(string name, GameObject parent, float y)
    {
        // x = -5.2 is the left-hand position inside the parent; the caller gives only y.
        BarController bar = Make.Object(name, parent, -5.2f, y).AddComponent<BarController>();
        bar.fill = Make.Picture("Fill", bar.gameObject).gameObject;
        // The fill is 2 wide and 0.3 high; BarController receives it as a GameObject.
        bar.fill.transform.localScale = new Vector3(2, 0.3f, 1);
        return bar;
    }

    static BloodController Blood(string name, GameObject parent, float x)
    {
        BloodController blood = Make.Object(name, parent, x).AddComponent<BloodController>();
        blood.blood = Make.Surface("Blood", blood.gameObject);
        return blood;
    }

    static ResultWindow Result(string name, GameObject ui, ResultWindow.ResultType type, string title, OneTimeOfferController offer, TextMesh offerPrice)
    {
        // Every result window starts hidden.
        GameObject window = Make.Hidden(name, ui);
        ResultWindow result = window.AddComponent<ResultWindow>();
        result.type = type;
        result.oneTimeOfferWindow = offer;
        result.oneTimeOfferText = offerPrice;
        Make.Text(name + " Title", window, 0, 3.5f, title, true);
        result.score = Make.Text("Score", window, 0, 2.8f);
        // Layout from top down: title at 3.5, score at 2.8, offer caption at 1.6, then the 5 by
        // 1.4 purchase button at 0.5.
        result.purchaseText = Make.Text("Purchase Text", window, 0, 1.6f, "SPECIAL OFFER", true).gameObject;

        PurchaseButton purchase = Make.Touchable<PurchaseButton>("Purchase", window, 0, 0.5f, 5, 1.4f);
        purchase.control = result;
        purchase.methodToCall = "Buy";
        // Inside the button the picture sits at the left (-2), name and description in the middle,
        // price and its alternatives at x = 2.
        purchase.spriteRenderer = Make.Picture("Purchase Picture", purchase.gameObject, -2);
        purchase.nameText = Make.Text("Purchase Name", purchase.gameObject, 0, 0.3f);
        purchase.descriptionText = Make.Text("Purchase Description", purchase.gameObject, 0, -0.2f);
        purchase.priceText = Make.Text("Price", purchase.gameObject, 2, 0);
        purchase.watchMovie = Make.Text("Watch Movie", purchase.gameObject, 2, 0, "Watch movie and unlock", true).gameObject;
        purchase.noAds = Make.Text("No Ads", purchase.gameObject, 2, -0.4f, "NO ADS", true).gameObject;
        result.purchaseButton = purchase;
        return result;
    }

    /// <summary>The tutorial: its touch area covers the screen in front of the rest; five steps point at the parts they explain.</summary>
    static TutorialController Tutorial(GameObject ui)
    {
        TutorialController tutorial = Make.Touchable<TutorialController>("Tutorial", ui, 0, 0, 18, 10);
        // Make places the touchable at z 0. Moving it to z = -1 puts the 18 by 10 area, which
        // covers the full 10-unit view height, in front of the interface parts at z 0.
        tutorial.transform.localPosition = new Vector3(0, 0, -1);
        tutorial.maxTimeForTape = 5;
        tutorial.tutorialText = Make.Text("Tutorial Text", tutorial.gameObject, 0, 1);
        // Each row holds the (x, y) spot of one step.
        float[,] spots = { { -5, -3 }, { -5, 2 }, { -3, 0 }, { 5, 0 }, { 5, -2.5f } };
        tutorial.tutorialObjects = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject step = Make.Hidden("Tutorial Step " + (i + 1), tutorial.gameObject, spots[i, 0], spots[i, 1]);
            TutorialStep arrow = step.AddComponent<TutorialStep>();
            // Arrows point down for negative y and up otherwise. Steps 1 and 5 (y -3 and -2.5)
            // point down; steps 2, 3 and 4 (y 2, 0, 0) point up.
            arrow.direction = spots[i, 1] < 0 ? TutorialStep.ArrowDirection.down : TutorialStep.ArrowDirection.up;
            arrow.distanace = 0.3f;
            arrow.speed = 1;
            tutorial.tutorialObjects[i] = step;
        }
        // The tutorial starts inactive.
        tutorial.gameObject.SetActive(false);
        return tutorial;
    }

    /// <summary>The scenery that CityController chooses by level.</summary>
    static void City()
    {
        GameObject city = Make.Object("City", null);
        // CityController and SkyManager both sit on the City root; the flare, rain, cylinder city
        // and sky are its children.
        CityController scenery = city.AddComponent<CityController>();
        scenery.fakeFlare = Make.Object("Flare", city);
        scenery.rain = Make.Object("Rain", city);
        scenery.cyllinderCity = Make.Object("Cylinder City", city);
        scenery.skyManager = city.AddComponent<mset.SkyManager>();
        scenery.sky = Make.Object("Sky", city).AddComponent<mset.Sky>();
        // The sky and fog textures are created empty.
        scenery.skies = new Texture();
        scenery.sunset = new Texture();
        scenery.fogTex = new Texture2D();
        scenery.dayTex = new Texture2D();
        scenery.sunsetTex = new Texture2D();
    }
}
