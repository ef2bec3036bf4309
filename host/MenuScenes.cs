/*
 * Builds the main menu and the three shop scenes in code, each starting from Kit.Basics() and
 * handing its Save, UI and Camera to one controller component. Every button's click goes straight
 * to a controller or view method, and every view is stored in a list on its controller. In the
 * level and hat shops, each view's ManualStart is added to the controller's
 * ControllerChildDependenciesOnReady, so those views set themselves up only when the controller
 * raises that event. The hat shop also links its camera snap points into a previous/next chain in
 * creation order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for "Main Menu", "LevelShop", "HatShop" and "upgrade_shop", wired as the scenes wire them.
/// </summary>
public static class MenuScenes
{
    /// <summary>
    /// The camera moves between the two mode waypoints; each mode has its panel, and the shops, level
    /// selection and settings are reached from here.
    /// </summary>
    public static void MainMenu()
    {
        var b = Kit.Basics();
        var ui = b.UI;
        var menu = Kit.Obj("Main Menu Controller").AddComponent<MainMenuController>();
        menu._SaveController = b.Save;

        // The two waypoints are 30 units apart on x, at the same height and depth. Their
        // WaypointID strings are the keys that DefaultWaypoint below is matched against.
        var eat = Kit.Obj("Waypoint Let The Cat Eat", null, new Vector3(0, 1, -10)).AddComponent<Waypoint>();
        eat.WaypointID = "let_the_cat_eat";
        var heist = Kit.Obj("Waypoint Fruit Heist", null, new Vector3(30, 1, -10)).AddComponent<Waypoint>();
        heist.WaypointID = "fruit_heist";
        // Only these two sides are linked, which gives a two-stop row: let_the_cat_eat has nothing
        // to its left and fruit_heist nothing to its right.
        eat.Right = heist;
        heist.Left = eat;

        var mover = b.Camera.gameObject.AddComponent<WaypointMover>();
        // Must equal one of the WaypointID values above. Here it is the Let The Cat Eat waypoint,
        // so the camera starts at that mode.
        mover.DefaultWaypoint = "let_the_cat_eat";
        mover.WaypointList.Add(eat);
        mover.WaypointList.Add(heist);
        // The mover raises these events, and forwarding them is how the menu learns when a move
        // starts and when it ends.
        mover.OnWaypointArriveEvent.AddListener(menu.OnWaypointArriveEvent);
        mover.OnWaypointStartMoveEvent.AddListener(menu.OnWaypointStartMoveEvent);
        menu._WaypointMover = mover;

        // Both panels are children of the UI root, and the buttons inside them call menu methods
        // directly.
        menu.LetTheCatEatPanel = Kit.Image("Let The Cat Eat Panel", ui).gameObject;
        Kit.Label("Let The Cat Eat Title", menu.LetTheCatEatPanel, "Let the Cat Eat");
        Kit.Button("Play", menu.LetTheCatEatPanel, menu.OnPlayClick, "Play");
        Kit.Button("Levels", menu.LetTheCatEatPanel, menu.OnLevelSelectionClick, "Levels");
        menu.CatFruitHeistPanel = Kit.Image("Fruit Heist Panel", ui).gameObject;
        Kit.Label("Fruit Heist Title", menu.CatFruitHeistPanel, "Cat Fruit Heist");
        Kit.Button("Fruit Heist", menu.CatFruitHeistPanel, menu.OnFruitHeistClick, "Play");
        // Only the Let The Cat Eat panel is visible at start, which matches the default waypoint
        // chosen above.
        menu.CatFruitHeistPanel.SetActive(false);
        // The arrow buttons are stored on the menu as well as wired, so the menu can reach them
        // later.
        menu.LeftButton = Kit.Button("Left", ui, menu.OnLeftButtonClick, "<");
        menu.RightButton = Kit.Button("Right", ui, menu.OnRightButtonClick, ">");
        Kit.Button("Hat Shop", ui, menu.OnHatShopClick, "Hats");
        Kit.Button("Upgrade Shop", ui, menu.OnUpgradeShopClick, "Upgrades");

        // The settings modal is built once from the UI root and the basics. The Settings button
        // only calls its OnModalActivate.
        var settings = Kit.Settings(ui, b);
        Kit.Button("Settings", ui, settings.OnModalActivate, "Settings");

        var music = Kit.Sound<MusicPlayer>("Music Player", null, SoundType.BGM);
        // Two clips are queued on the music player, each made by Kit.Clip from a name and a
        // number.
        music.AudioClipList.Add(Kit.Clip("Menu Theme", 90));
        music.AudioClipList.Add(Kit.Clip("Menu Theme 2", 75));

        Kit.Obj("FPS Display").AddComponent<FPSDisplay>().FPSDisplayText = Kit.Label("FPS", ui);
        // Both helpers get their own object outside the UI. The FPS text is a label on the UI
        // root, and the frame rate is set to 30.
        Kit.Obj("Frame Rate Manager").AddComponent<FrameRateManager>().FrameRate = 30;
    }

    /// <summary>
    /// One row per level: "Level 1" (level id 0, scene "Gameplay") and "Level 2" (level id 1, "Gameplay 2").
    /// </summary>
    public static void LevelShop()
    {
        var b = Kit.Basics();
        var store = Kit.Obj("Level Store Controller").AddComponent<LevelStoreController>();
        store._SaveController = b.Save;
        // titles is indexed by level id, so the loop bound of 2 has to stay equal to its length.
        string[] titles = { "Level 1: The Tower", "Level 2: Bugs on the Tower" };
        for (int id = 0; id < 2; id++)
        {
            // For id 0 this gives "Level 1", so the objects are "Level 1 View", "Level 1 Title",
            // the button "Level 1" and its label "Level 1 Text". The view's LevelId stays the
            // zero-based id.
            string name = "Level " + (id + 1);
            var view = Kit.Obj(name + " View", b.UI).AddComponent<LevelStoreItemView>();
            view.StoreController = store;
            view.LevelId = id;
            Kit.Label(name + " Title", view.gameObject, titles[id]);
            view.UnlockButton = Kit.Button(name, view.gameObject, view.OnActivateLevelButtonClick);
            // The label is created under the button itself, so the view can change the text shown
            // on the button.
            view.ButtonLabel = Kit.Label(name + " Text", view.UnlockButton.gameObject);
            store.ItemViewList.Add(view);
            // The view does not start by itself: ManualStart runs only when the store raises
            // ControllerChildDependenciesOnReady.
            store.ControllerChildDependenciesOnReady.AddListener(view.ManualStart);
        }
        Kit.Button("Exit", b.UI, store.OnExitStore, "Back");
    }

    /// <summary>
    /// Six hats a few units apart, each with its view and camera snap location; the camera glides between
    /// them with "Prev" and "Next". Per hat NAME: buttons "Buy Gems NAME", "Watch Ad NAME", "Equip NAME".
    /// </summary>
    public static void HatShop()
    {
        var b = Kit.Basics();
        var shop = Kit.Obj("Hat Shop Controller").AddComponent<HatShopController>();
        shop._SaveController = b.Save;

        var snapper = b.Camera.gameObject.AddComponent<CameraMovementSnapper>();
        snapper.OnCameraMovementStart.AddListener(shop.OnCameraMovementBegin);
        snapper.OnCameraArrive.AddListener(shop.OnCameraMovementDone);
        shop.CameraMovement = snapper;

        // ids and names are parallel arrays read with the same index, so they must stay the same
        // length and in the same order.
        HatIdentifier[] ids = { HatIdentifier.Cup, HatIdentifier.SoftDrinks, HatIdentifier.BreadLoaf,
            HatIdentifier.Siopao, HatIdentifier.Hamburger, HatIdentifier.Ramen };
        string[] names = { "Cup", "Soft Drinks", "Bread Loaf", "Siopao", "Hamburger", "Ramen" };
        for (int i = 0; i < ids.Length; i++)
        {
            // Hats are spaced 4.5 units apart on x: index 0 is at 0 and index 5 (Ramen) is at
            // 22.5.
            var pos = new Vector3(i * 4.5f, 0, 0);
            var hat = Kit.Box(names[i] + " Hat", null, pos, Vector3.one).AddComponent<Hat>();
            hat.HatId = ids[i];
            // The price rises by 5 per position: Cup costs 10, Soft Drinks 15, up to Ramen at 10 +
            // 5 × 5 = 35 gems.
            hat.GemCost = 10 + 5 * i;

            // The view is placed at the hat's position but is a separate object, not a child of
            // the hat box.
            var view = Kit.Obj(names[i] + " View", null, pos).AddComponent<HatShopItemView>();
            view.HatItem = hat;
            view._HatShopController = shop;
            // Both controller fields point at the same shop.
            view.ParentController = shop;
            var go = view.gameObject;
            Kit.Label(names[i] + " Title", go, names[i]);
            view.ItemsRemainingUI = Kit.Label(names[i] + " Remaining", go);
            view.GemPriceUI = Kit.Label(names[i] + " Price", go);
            view.BuyGemButton = Kit.Button("Buy Gems " + names[i], go, view.OnBuyGems, "Buy");
            view.WatchAdsButton = Kit.Button("Watch Ad " + names[i], go, view.OnBuyAds, "Watch Ad");
            view.EquipButton = Kit.Button("Equip " + names[i], go, view.OnEquip);
            view.EquipTextUI = Kit.Label("Equip " + names[i] + " Text", view.EquipButton.gameObject);

            // Each snap point is 1 up and 10 back from its hat, so Cup's snap point is at (0, 1,
            // -10).
            view.CameraSnapLocation = Kit.Obj(names[i] + " Snap", null, pos + new Vector3(0, 1, -10)).AddComponent<CameraSnapLocation>();
            view.CameraSnapLocation.ReferenceObject = view;
            // The previous view is read from ItemViewList before this one is added below, so index
            // i - 1 is the hat just built. The first hat gets no previous snap location and the
            // last gets no next one.
            if (i > 0)
            {
                var prev = shop.ItemViewList[i - 1];
                view.CameraPrevSnapLocation = prev.CameraSnapLocation;
                prev.CameraNextSnapLocation = view.CameraSnapLocation;
            }
            shop.ItemViewList.Add(view);
            shop.ControllerChildDependenciesOnReady.AddListener(view.ManualStart);
        }

        // The gem count, the arrows and Back sit on the UI root and are shared by all hats.
        shop.GemCountText = Kit.Label("Gem Count", b.UI);
        shop.PrevButton = Kit.Button("Prev", b.UI, shop.OnPrevButtonClick, "<");
        shop.NextButton = Kit.Button("Next", b.UI, shop.OnNextButtonClick, ">");
        Kit.Button("Exit", b.UI, shop.OnExitClick, "Back");
        shop.DialogueModalController = Kit.Dialogue(b);
        // The ads controller is built on the shop's own object and is given the shop, with
        // rewarded video as its type.
        shop.AdsController = Kit.Ads(shop.gameObject, b, shop, AdType.RewardVideo);
    }

    /// <summary>
    /// Three single-use upgrades, in the profile's order; per upgrade NAME: texts "NAME Title",
    /// "NAME Description", "NAME Cost", "NAME Quantity", buttons "Buy Gems NAME" and "Watch Ad NAME".
    /// </summary>
    public static void UpgradeShop()
    {
        var b = Kit.Basics();
        var shop = Kit.Obj("Upgrade Shop Controller").AddComponent<SingleUseUpgradeShopController>();
        shop._SaveController = b.Save;
        // The loop order sets the order of SingleUserViewList. The names are used only for object
        // names; no text is passed to the title, description, cost or quantity labels here.
        foreach (var name in new[] { "Poop Recoup", "Not Getting Fat", "Extra Life" })
        {
            var view = Kit.Obj(name + " View", b.UI).AddComponent<SingeUseItemView>();
            var go = view.gameObject;
            view.UpgradeTitleText = Kit.Label(name + " Title", go);
            view.UpgradeDescriptionText = Kit.Label(name + " Description", go);
            view.GemCostText = Kit.Label(name + " Cost", go);
            view.QuantityText = Kit.Label(name + " Quantity", go);
            view.BuyViaGemButton = Kit.Button("Buy Gems " + name, go, view.OnBuyViaGem, "Buy");
            view.BuyViaAdsButton = Kit.Button("Watch Ad " + name, go, view.OnBuyViaAd, "Watch Ad");
            shop.SingleUserViewList.Add(view);
        }
        shop.GemTextUI = Kit.Label("Gem Count", b.UI);
        Kit.Button("Exit", b.UI, shop.OnExitClick, "Back");
        shop.DialogueModalController = Kit.Dialogue(b);
        // Same dialogue and rewarded-video ads setup as the hat shop.
        shop.AdsController = Kit.Ads(shop.gameObject, b, shop, AdType.RewardVideo);
    }
}
