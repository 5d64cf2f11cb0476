// The two scenes that the scripts load by name, built in code as Unity's editor would have them: the objects,
// their components and the references between them. Missing art is a blank: sprite names only.
using UnityEngine;

/// <summary>
/// Register itself builds nothing: it only passes each builder method to Engine.Register, so the
/// objects below exist only once Engine runs a builder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The first argument is the name a script loads by, so it must match that text exactly,
        // including case: the gameplay scene is "gameplay1", in lower case.
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("gameplay1", Gameplay);
    }

    static void MainMenu()
    {
        var root = new GameObject("MainMenu");
        // The buttons below name a MainMenuScript method as a plain string, which EventDelegate
        // resolves on the target's type when the delegate is built, so renaming a handler in
        // MainMenuScript needs the string here changed too.
        var menu = root.AddComponent<MainMenuScript>();
        root.AddComponent<UIButton>();
        menu.musicSource = root.AddComponent<AudioSource>();
        menu.purchasedClip = new AudioClip();
        menu.invalidClip = new AudioClip();
        // Obj's third argument is false, so the blocker exists but starts inactive.
        menu.sceneBlocker = Obj("SceneBlocker", root, false);

        // The chained assignment stores the panel in the menu's field and keeps it in a local for
        // the child buttons.
        var main = menu.mainMenu = Panel(root, "MainPanel");
        Button(Obj("Play", main), menu, "loadWorldSelection");
        Button(Obj("Settings", main), menu, "toggleSettings");
        Button(Obj("Shop", main), menu, "loadShopMenu");
        Button(Obj("Profile", main), menu, "showProfile");
        Button(Obj("Achievements", main), menu, "achievementButtonOnClickListener");
        Button(Obj("Leaderboard", main), menu, "leaderboardButtonOnClickListener");
        // This button targets the OpenLinkScript on its own object, not the menu, so OpenURL reads
        // the URL set on the next line.
        var link = Obj("MoreGames", main).AddComponent<OpenLinkScript>();
        link.URL = "https://example.com/more-games";
        Button(link.gameObject, link, "OpenURL");
        menu.SocialBtn = Sprite(main, "Social", "social");
        menu.femaleEyes = Sprite(main, "FemaleEyes", "female eyes");
        menu.maleEyes = Sprite(main, "MaleEyes", "male eyes");
        // Both eye sprites are built but start with their UISprite disabled.
        menu.femaleEyes.enabled = menu.maleEyes.enabled = false;

        var settings = menu.settings = Panel(root, "SettingsPanel");
        menu.musicSprite = Sprite(settings, "Music", "");
        // The sprite's own object is the button, so tapping the icon calls ToggleMusic; its sprite
        // name starts blank.
        Button(menu.musicSprite.gameObject, menu, "ToggleMusic");
        menu.soundSprite = Sprite(settings, "Sound", "");
        Button(menu.soundSprite.gameObject, menu, "ToggleSound");

        var worlds = menu.worldSelection = Panel(root, "WorldPanel");
        foreach (var world in new[] { "Breakfast", "FastFood" })
        {
            var go = Obj(world, worlds);
            go.AddComponent<Animation>();
            // Each world button passes its own GameObject as the argument to onWorldSelection, so
            // the one handler can tell Breakfast from FastFood.
            Button(go, menu, "onWorldSelection", go);
        }
        Button(Obj("BackToMenu", worlds), menu, "loadMainMenu");

        var levels = menu.levelSelection = Panel(root, "LevelPanel");
        // The array length and the loop bound are both 40, and levels are 1-based: index 0 becomes
        // object "Level1" with levelToLoad 1, and index 39 becomes "Level40" with levelToLoad 40.
        menu.levelInfoScript = new LevelsInfoScript[40];
        for (int i = 0; i < 40; i++)
        {
            var go = Obj("Level" + (i + 1), levels);
            var info = menu.levelInfoScript[i] = go.AddComponent<LevelsInfoScript>();
            info.levelToLoad = i + 1;
            info.completed = Sprite(go, "Completed", "completed").gameObject;
            info.notCompleted = Sprite(go, "Open", "not completed").gameObject;
            info.locked = Sprite(go, "Locked", "locked").gameObject;
            info.levelname = Label(go, "Name", (i + 1).ToString()).gameObject;
            for (int s = 0; s < 3; s++)
            {
                // starsobjects is indexed, not allocated, here, so LevelsInfoScript must already
                // hold an array with room for three entries.
                info.starsobjects[s] = Sprite(go, "Star" + (s + 1), "stardull").gameObject;
            }
            // The level button targets its own LevelsInfoScript, not the menu, so onPress runs
            // with that level's levelToLoad.
            Button(go, info, "onPress");
        }
        Button(Obj("BackToWorlds", levels), menu, "loadWorldSelection");

        var profile = menu.chefsProfile = Panel(root, "ChefsProfile");
        menu.chefsName = Label(profile, "ChefName", "");
        menu.ordersServed = Label(profile, "OrdersServed", "");
        menu.levelAchieved = Label(profile, "LevelAchieved", "");
        menu.coinsEarned = Label(profile, "CoinsEarned", "");
        // Close receives the profile panel as its argument, the same handler that the offers and
        // the shop pass their own panels to.
        Button(Obj("CloseProfile", profile), menu, "Close", profile);

        menu.chefsHelperPack = Offer(root, menu, "ChefsHelp", Assets.CHEF_HELPER_PACK_ID);
        menu.unlockEverything = Offer(root, menu, "UnlockEverything", Assets.UNLOCK_EVERYTHING_ID);
        menu.limitedTimeOffer = Offer(root, menu, "StarterPack", Assets.LIMITED_TIME_OFFER_ID);

        // Shop is the same builder the gameplay scene uses; here its close button calls the menu's
        // Close with the shop panel, while gameplay wires a different close path.
        menu.ShopMenu = Shop(root);
        Button(Obj("CloseShop", menu.ShopMenu), menu, "Close", menu.ShopMenu);
    }

    static void Gameplay()
    {
        var root = new GameObject("GameManager");
        var gm = root.AddComponent<GameManager>();
        gm.musicAudioSource = root.AddComponent<AudioSource>();
        gm.timeUpAudioSource = Obj("TimeUpSound", root).AddComponent<AudioSource>();
        // Two named clips; the game manager gets them as an array, index 0 "music 1" and index 1
        // "music 2".
        gm.audioMusics = new[] { new AudioClip { name = "music 1" }, new AudioClip { name = "music 2" } };
        gm.timeFreezeSound = new AudioClip();
        gm.purchaseClip = new AudioClip();
        gm.coinClip = new AudioClip();

        var hud = Panel(root, "HUD");
        // GamePlayScreenScript sits on the HUD panel's own object, beside its GUIAnimNGUI.
        var screen = gm.gameplayScreenScript = hud.gameObject.AddComponent<GamePlayScreenScript>();
        screen.timeLabel = TweenLabel(hud, "Time");
        screen.customersServedLabel = TweenLabel(hud, "Served");
        screen.totalCustomers = Label(hud, "Total", "");
        screen.coinsLabel = TweenLabel(hud, "Coins");
        // Pause and the side buttons start inactive, and both objects are also handed to the info
        // panel below as pauseButton and sideBtns.
        var pause = Obj("Pause", hud, false);
        Button(pause, gm, "pauseGame");
        var side = Obj("SideButtons", hud, false);
        screen.autoTrash = PowerUp(side, "AutoTrashButton", screen, "OnAutoTrashPress");
        screen.autoShutdown = PowerUp(side, "AutoStopButton", screen, "OnAutoStopPress");
        screen.timeStop = PowerUp(side, "TimeStopButton", screen, "OnTimeStopPress");
        screen.timefreezeActivated = Obj("TimeFreezeBanner", hud).AddComponent<TweenPosition>();
        screen.autoStopActivated = Obj("AutoStopBanner", hud).AddComponent<TweenPosition>();
        screen.autoTrashActivated = Obj("AutoTrashBanner", hud).AddComponent<TweenPosition>();

        var infoPanel = Panel(root, "InfoPanel");
        var info = gm.infoPanel = infoPanel.gameObject.AddComponent<InfoPanelScript>();
        info.header = Label(infoPanel, "Header", "");
        info.message = Label(infoPanel, "Message", "");
        info.showOtherButtons = true;
        // The order matters: index 0 is the watch-video button and index 1 the store button, as
        // wired on the next two lines.
        info.Buttons = new[] { Obj("WatchVideo", infoPanel), Obj("Store", infoPanel) };
        Button(info.Buttons[0], info, "watchVideo");
        Button(info.Buttons[1], info, "openStore");
        Button(Obj("Ok", infoPanel), info, "OkPress");
        info.pauseButton = pause;
        info.sideBtns = side;

        var pausePanel = Panel(root, "PausePanel");
        var paused = gm.pauseScreen = pausePanel.gameObject.AddComponent<PauseScreenScript>();
        paused.gameManagerHandler = gm;
        paused.musicSprite = Sprite(pausePanel, "Music", "");
        Button(paused.musicSprite.gameObject, paused, "ToggleMusic");
        paused.soundSprite = Sprite(pausePanel, "Sound", "");
        Button(paused.soundSprite.gameObject, paused, "ToggleSound");
        Button(Obj("Resume", pausePanel), paused, "onResume");
        Button(Obj("Restart", pausePanel), paused, "onRestart");
        Button(Obj("Home", pausePanel), paused, "OnHome");

        var completePanel = Panel(root, "LevelComplete");
        var complete = gm.levelCompleteScreen = completePanel.gameObject.AddComponent<LevelCompleteScreenScript>();
        complete.gameManagerHandler = gm;
        complete.coinsLabel = TweenLabel(completePanel, "CoinsEarned");
        complete.timeLabel = TweenLabel(completePanel, "TimeLeft");
        complete.totalCoinsLabel = TweenLabel(completePanel, "TotalCoins");
        // Button returns the GameObject it was given, so these fields hold the objects, not their
        // UIButtons.
        complete.NextButton = Button(Obj("Next", completePanel), complete, "Next");
        complete.RestartButton = Button(Obj("Replay", completePanel), complete, "restart");
        complete.HomeButton = Button(Obj("Menu", completePanel), complete, "home");
        // The three buttons' objects stay active, but each starts with its UIButton component
        // disabled.
        foreach (var button in new[] { complete.NextButton, complete.RestartButton, complete.HomeButton })
        {
            button.GetComponent<UIButton>().enabled = false;
        }
        for (int s = 0; s < 3; s++)
        {
            // Stars start inactive; stars is indexed, not allocated, so LevelCompleteScreenScript
            // must already hold three slots.
            complete.stars[s] = Obj("Star" + (s + 1), completePanel, false);
            complete.stars[s].AddComponent<GAngui>();
            complete.stars[s].AddComponent<UISprite>().spriteName = "star";
        }

        var shop = gm.storeScreen = Shop(root);
        var close = Button(Obj("CloseShop", shop), shop, "MoveOut");
        // This second delegate is appended after MoveOut, and Execute runs the list in order, so
        // one tap slides the shop out and then shows the info panel.
        EventDelegate.Add(close.GetComponent<UIButton>().onClick, new EventDelegate(info, "showPanel"));
    }

    // The shop of both scenes: a tab of items and upgrades, a tab of coin packs, the balance and a message.
    static GUIAnimNGUI Shop(GameObject root)
    {
        // The shop panel is made inactive at once, so both scenes open with the shop hidden.
        var shop = Panel(root, "ShopPanel");
        shop.gameObject.SetActive(false);
        var store = shop.gameObject.AddComponent<StoreScreenScript>();
        store.coinsLabel = Label(shop, "Balance", "");
        store.itemsTab = Obj("ItemsTab", shop);
        store.coinsTab = Obj("CoinsTab", shop);
        Button(Obj("Items", shop), store, "OpenDefaultStore");
        Button(Obj("CoinPacks", shop), store, "OpenCoins");
        // The message panel sits inside the shop, and its Ok button calls MoveOut on that message
        // panel itself.
        var message = store.notEnoughCoins = Panel(shop, "NotEnoughCoins");
        Label(message, "Text", "Not enough coins");
        Button(Obj("OkNotEnoughCoins", message), message, "MoveOut");

        foreach (var id in new[] { Assets.SMALLCOINSID, Assets.MEDIUMCOINSID, Assets.LARGECOINSID })
        {
            // Coin packs use the id as both the object name and the item id.
            Item<StoreItem>(store.coinsTab, id, id);
        }
        foreach (var id in new[] { Assets.UNLOCK_EVERYTHING_ID, Assets.CHEF_HELPER_PACK_ID, Assets.LIMITED_TIME_OFFER_ID,
                                   Assets.NO_ADS_ID, Assets.PAN2_ITEM_ID, Assets.PAN3_ITEM_ID, Assets.PAN4_ITEM_ID,
                                   Assets.PAN5_ITEM_ID, Assets.PAN6_ITEM_ID })
        {
            // PAN2 to PAN6 appear here and again as upgrades below; the upgrade copies are named
            // "Upgrade" plus the id, so the two objects in itemsTab stay distinct.
            Item<StoreItem>(store.itemsTab, id, id);
        }
        foreach (var id in new[] { Assets.AUTO_SHUTDOWN_ID, Assets.AUTO_TRASH_ID, Assets.TIME_STOP_ID,
                                   Assets.PACKAGE_AUTO_SHUTDOWN_ID, Assets.PACKAGE_AUTO_TRASH_ID, Assets.PACKAGE_TIME_STOP_ID })
        {
            var item = Item<StoreItem>(store.itemsTab, id, id);
            // Only these six items get an Owned label.
            item.totalLabel = Label(item.gameObject, "Owned", "");
        }
        foreach (var id in new[] { Assets.PLATE_ID, Assets.PAN1_ITEM_ID, Assets.PAN2_ITEM_ID, Assets.PAN3_ITEM_ID, Assets.PAN4_ITEM_ID,
                                   Assets.PAN5_ITEM_ID, Assets.PAN6_ITEM_ID, Assets.ALL_PAN_UPGRADE_ID })
        {
            var item = Item<StoreItemUpgradeAble>(store.itemsTab, "Upgrade" + id, id);
            item.price = Label(item.gameObject, "Price", "");
            // Four lights per upgrade, each starting on the "upgrad-bar-off" sprite.
            item.upgradeLights = new UISprite[4];
            for (int i = 0; i < 4; i++)
            {
                item.upgradeLights[i] = Sprite(item.gameObject, "Light" + (i + 1), "upgrad-bar-off");
            }
            // Three icon names per level, made from the id: for an id "x" they are "x 1", "x 2"
            // and "x 3".
            item.iconSprites = new[] { id + " 1", id + " 2", id + " 3" };
        }
        return shop;
    }

    /// <summary>
    /// T must be StoreItem or a subclass with a parameterless constructor, so StoreItemUpgradeAble
    /// items get the same id, icon and purchase button as plain ones.
    /// </summary>
    static T Item<T>(GameObject tab, string name, string id) where T : StoreItem, new()
    {
        var item = Obj(name, tab).AddComponent<T>();
        item.itemID = id;
        item.icon = Sprite(item.gameObject, "Icon", id);
        // The purchase button targets the item itself, so OnPurchaseClicked runs with that item's
        // own itemID.
        Button(item.gameObject, item, "OnPurchaseClicked");
        return item;
    }

    static GUIAnimNGUI Offer(GameObject root, MainMenuScript menu, string name, string itemId)
    {
        // For name "ChefsHelp" this builds panel "ChefsHelpOffer" with buttons "BuyChefsHelp",
        // which calls Purchase with the item id, and "CloseChefsHelp", which calls Close with the
        // panel.
        var offer = Panel(root, name + "Offer");
        Button(Obj("Buy" + name, offer), menu, "Purchase", itemId);
        Button(Obj("Close" + name, offer), menu, "Close", offer);
        return offer;
    }

    static UISprite PowerUp(GameObject parent, string name, MonoBehaviour target, string method)
    {
        // The sprite name equals the object name, and the added TweenScale starts disabled.
        var sprite = Sprite(parent, name, name);
        sprite.gameObject.AddComponent<TweenScale>().enabled = false;
        Button(sprite.gameObject, target, method);
        return sprite;
    }

    static GameObject Obj(string name, Object parent, bool active = true)
    {
        var go = new GameObject(name);
        // parent may be a GameObject or any Component, whose object is then used; any other Object
        // type makes the cast throw InvalidCastException.
        go.transform.parent = (parent as GameObject ?? ((Component)parent).gameObject).transform;
        // Parent is set before SetActive, so an object built inactive is already placed in the
        // tree.
        go.SetActive(active);
        return go;
    }

    static GUIAnimNGUI Panel(Object parent, string name) => Obj(name, parent).AddComponent<GUIAnimNGUI>();

    static UILabel Label(Object parent, string name, string text)
    {
        var label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UILabel TweenLabel(Object parent, string name)
    {
        // Every tween label starts with empty text and carries both a scale tween and a color
        // tween.
        var label = Label(parent, name, "");
        label.gameObject.AddComponent<TweenScale>();
        label.gameObject.AddComponent<TweenColor>();
        return label;
    }

    static UISprite Sprite(Object parent, string name, string spriteName)
    {
        var sprite = Obj(name, parent).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A tappable button on the object: its UIButton's onClick calls the method, with its argument if it takes one.
    static GameObject Button(GameObject go, MonoBehaviour target, string method, object argument = null)
    {
        // The collider is added with the button, so every object passed here gets both.
        go.AddComponent<BoxCollider>();
        var del = new EventDelegate(target, method);
        if (argument != null)
        {
            // Only the first parameter is set, so a handler that takes an argument needs at least
            // one parameter; with a null argument the value is left unset.
            del.parameters[0].value = argument;
        }
        EventDelegate.Add(go.AddComponent<UIButton>().onClick, del);
        return go;
    }
}
