/*
 * Runs the main menu scene: it restores the sound and music settings, starts the in-app store, and
 * slides NGUI panels in and out as the player moves between the main menu, world selection, level
 * selection, shop, settings and profile. Start reads a stored panel name and hands it to
 * whatToShowRoutine, which either calls a load routine or shows a purchase offer. lastMenu records
 * which panel is up and isSettingsOn records whether settings are open. Store events subscribed in
 * OnEnable send completed purchases to PurchaseSuccessful, which grants coins or items and then
 * rechecks the perfect kitchen achievement. Leaving or pausing the screen writes the main menu
 * back as the panel to load next.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public UISprite femaleEyes;
    public UISprite maleEyes;

    public UILabel chefsName;
    public UILabel ordersServed;
    public UILabel levelAchieved;
    public UILabel coinsEarned;

    /// <summary>
    /// lastMenu holds whichever of these a load routine last moved in, so the next transition can
    /// move it out first.
    /// </summary>
    public GUIAnimNGUI levelSelection, mainMenu, worldSelection, ShopMenu, lastMenu, chefsHelperPack, limitedTimeOffer,
                       unlockEverything;

    private int fastFoodTotalLevels;
    private int breafastTotalLevels;

    public GUIAnimNGUI settings, chefsProfile;
    /// <summary>
    /// Offer panel names picked at random. Each one matches a case in whatToShowRoutine that shows
    /// the offer only while its balance is zero.
    /// </summary>
    private string[] listOfThingsToShow = {"chefshelp", "unlockeverything", "starterpack"};
    public UISprite SocialBtn;

    public LevelsInfoScript[] levelInfoScript;


    /// <summary>
    /// isSettingsOn mirrors whether the settings panel is moved in. Every navigation method checks
    /// it and moves settings out before showing something else.
    /// </summary>
    private bool isMusicOn, isSoundOn, isSettingsOn;
    public UISprite musicSprite;
    public UISprite soundSprite;

    public AudioClip purchasedClip, invalidClip;
    public GameObject sceneBlocker;
    public AudioSource musicSource;
    /// <summary>
    /// Assigned in Start, so it is only set once this script's Start has run.
    /// </summary>
    public static MainMenuScript instance;

    /// <summary>
    /// Set when the main menu is loaded through whatToShowRoutine. The next Close consumes it to
    /// decide whether to prompt for a chef name.
    /// </summary>
    private bool showProfileBool;


    public void PurchaseFailed(string sku)
    {
    }

    /// <summary>
    /// Grants the reward for a purchased SKU. Coin pack SKUs add coins through the store screen and
    /// also raise the lifetime coinsEarned counter shown on the profile. An unmatched SKU grants
    /// nothing but still reaches the achievement check at the end.
    /// </summary>
    public void PurchaseSuccessful(string sku)
    {
        if (sku == Assets.SMALLCOINSID || sku == Assets.MEDIUMCOINSID || sku == Assets.LARGECOINSID)
        {
            StoreScreenScript.instance.addCoins();
            if (sku == Assets.SMALLCOINSID)
            {
                // The counter grows by the pack size, so a stored 100 becomes 1660 after the small
                // pack.
                PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned,
                    PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 1560);
            }
            else if (sku == Assets.MEDIUMCOINSID)
            {
                PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned,
                    PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 3340);
            }
            else if (sku == Assets.LARGECOINSID)
            {
                PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned,
                    PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 7950);
            }
            ConsoliGSSUtills.logScreen("In Game Purchase " + sku);
        } 
        else if (sku == Assets.UNLOCK_EVERYTHING_ID)
        {
            // Grants the level 3 plate, every level 3 pan item and pans 2 through 6, which
            // together cover every item that checkPerfectKitchen tests.
            Soomla.Store.StoreInventory.GiveItem(Assets.PlATE_LEVEL_3_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_ALL_PAN_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_PAN1_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_PAN2_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_PAN3_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_PAN4_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_PAN5_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.LEVEL_3_PAN6_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.PAN3_ITEM_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.PAN4_ITEM_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.PAN5_ITEM_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.PAN6_ITEM_ID, 1);


            //Remove buy Button
            GetComponent<UIButton>().enabled = false;
        }
        else if (sku == Assets.CHEF_HELPER_PACK_ID)
        {
            // This branch only moves the pack panel out and grants no items.
            chefsHelperPack.MoveOut(GUIAnimSystemNGUI.eGUIMove.Self);
        }
        else if (sku == Assets.LIMITED_TIME_OFFER_ID)
        {
            // The 500 coins go both to the store currency and to the profile's lifetime counter.
            Soomla.Store.StoreInventory.GiveItem(Assets.COINS_ITEM_ID, 500);
            PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned,
                               PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 500);

            // For the plate and then each pan, the current upgrade level is used as the index of
            // the next upgrade. At level 1 with 3 upgrades, _upgrades[1] (the second) is given. At
            // level 3 the guard skips the item.
            var _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PLATE_ID);
            var _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PLATE_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }

            _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PAN1_ITEM_ID);
            _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PAN1_ITEM_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }

            _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PAN2_ITEM_ID);
            _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PAN2_ITEM_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }
           
            _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PAN3_ITEM_ID);
            _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PAN3_ITEM_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }
            
            _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PAN4_ITEM_ID);
            _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PAN4_ITEM_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }
            
            _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PAN5_ITEM_ID);
            _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PAN5_ITEM_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }
            
            _ItemLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(Assets.PAN6_ITEM_ID);
            _upgrades = Soomla.Store.StoreInfo.GetUpgradesForVirtualGood(Assets.PAN6_ITEM_ID);
            if (_ItemLevel < _upgrades.Count) {
                Soomla.Store.StoreInventory.GiveItem(_upgrades[_ItemLevel].ItemId, 1);
            }

            // At most one new pan is granted here: the first of pans 2 through 6 with zero
            // balance. For example, owning pans 2 and 3 yields pan 4.
            if (Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID) == 0) {
                Soomla.Store.StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
            }
            else if (Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN3_ITEM_ID) == 0) {
                Soomla.Store.StoreInventory.GiveItem(Assets.PAN3_ITEM_ID, 1);
            }
            else if (Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN4_ITEM_ID) == 0) {
                Soomla.Store.StoreInventory.GiveItem(Assets.PAN4_ITEM_ID, 1);
            }
            else if (Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN5_ITEM_ID) == 0) {
                Soomla.Store.StoreInventory.GiveItem(Assets.PAN5_ITEM_ID, 1);
            }
            else if (Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN6_ITEM_ID) == 0) {
                Soomla.Store.StoreInventory.GiveItem(Assets.PAN6_ITEM_ID, 1);
            }
        }

        // Runs for every SKU, so the achievement is recorded as soon as a purchase completes the
        // set.
        checkPerfectKitchen();
    }


    /// <summary>
    /// Subscribed here and removed in OnDisable, so a disabled menu receives no store events.
    /// </summary>
    void OnEnable()
    {
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += onStoreInitialized;
        Soomla.Store.StoreEvents.OnItemPurchased += onItemPurchased;
    }

    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= onStoreInitialized;
        Soomla.Store.StoreEvents.OnItemPurchased -= onItemPurchased;
        // Makes the next load of this scene open the main menu.
        PlayerPrefs.SetString(PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.MAINMENU);
    }


    /// <summary>
    /// Store callback for completed purchases. It passes on only the item ID and ignores the string
    /// argument.
    /// </summary>
    private void onItemPurchased(Soomla.Store.PurchasableVirtualItem pvi, string s)
    {
        PurchaseSuccessful(pvi.ItemId);
    }

    /// <summary>
    /// Sets the achievement flag only when it is not yet set and all of the listed plate and pan
    /// balances are positive. Nothing here clears it.
    /// </summary>
    private void checkPerfectKitchen()
    {
        if (PlayerPrefs.GetInt(PlayerPrefsTags.perfectKitchenAchievement, 0) == 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.PlATE_LEVEL_3_ID) > 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.LEVEL_3_ALL_PAN_ID) > 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID) > 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN3_ITEM_ID) > 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN4_ITEM_ID) > 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN5_ITEM_ID) > 0 &&
            Soomla.Store.StoreInventory.GetItemBalance(Assets.PAN6_ITEM_ID) > 0)
        {
            PlayerPrefs.SetInt(PlayerPrefsTags.perfectKitchenAchievement, 1);
        }
    }

    /// <summary>
    /// Called from the store initialized event. The "given" flag makes the starter items a one-time
    /// gift; each later call shows a random offer instead. Integer Random.Range excludes its upper
    /// bound, so the index runs from 0 to 2.
    /// </summary>
    private void giveInitialItems()
    {
        if (PlayerPrefs.GetInt("given", 0) == 0)
        {
            Soomla.Store.StoreInventory.GiveItem(Assets.PAN1_ITEM_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.AUTO_SHUTDOWN_ID, 1); 
            Soomla.Store.StoreInventory.GiveItem(Assets.AUTO_TRASH_ID, 1);
            Soomla.Store.StoreInventory.GiveItem(Assets.TIME_STOP_ID, 1);
            PlayerPrefs.SetInt("given", 1);
        }
        else
        {
            StartCoroutine(whatToShowRoutine(listOfThingsToShow[UnityEngine.Random.Range(0, listOfThingsToShow.Length)]));
        
        }
    }

    private void onStoreInitialized()
    {
        giveInitialItems();
        ConsoliGSSUtills.logScreen("MainMenu");
 
    }

    /// <summary>
    /// GetKey is true on every frame the key is held, so the exit ad call repeats while Escape
    /// stays down.
    /// </summary>
    void Update()
    {
       
        if (Input.GetKey(KeyCode.Escape))
        {
            ConsoliGSSUtills.showExitAd();
        }
    }

    /// <summary>
    /// Missing sound or music keys default to "True", so a fresh install starts with both on. The
    /// stored strings come from bool.ToString, which yields "True" or "False" and matches this
    /// comparison.
    /// </summary>
    private void Start()
    {
        Debug.Log("in start");
        Time.timeScale = 1.0f;
     
            if (PlayerPrefs.GetString("sound", "True") == "True")
            {
                isSoundOn = true;
                AudioListener.volume = 1;
                soundSprite.spriteName = "main sound";
            }
            else
            {
                isSoundOn = false;
                AudioListener.volume = 0;
                soundSprite.spriteName = "main no sound";
            }
            if (PlayerPrefs.GetString("music", "True") == "True")
            {
                isMusicOn = true;
                musicSource.volume = 1;
                musicSprite.spriteName = "mainmusic";
            }
            else
            {
                isMusicOn = false;
                musicSource.volume = 0;
                musicSprite.spriteName = "mainno music";
            }
        instance = this;
        
        Debug.Log("before initialize soomla");

        // Initialize is called only if the store is not yet up. The starter grants in
        // giveInitialItems wait for the initialized event that follows.
        if (!Soomla.Store.SoomlaStore.Initialized)
        {
            Soomla.Store.SoomlaStore.Initialize(new Assets());
        }
    
            //WhatToLoad is Set To MainMenu when This screen was left last
            StartCoroutine(whatToShowRoutine(PlayerPrefs.GetString(PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.MAINMENU)));

        // This loop has no exit condition and runs until the object is disabled or destroyed.
        StartCoroutine(blinkEyes());
    }

    /// <summary>
    /// Each cycle lasts 2.25 s: a 1 s pause, the female sprite for 0.5 s, a 0.25 s gap, then the
    /// male sprite for 0.5 s.
    /// </summary>
    IEnumerator blinkEyes()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            femaleEyes.enabled = true;
            yield return new WaitForSeconds(.5f);
            femaleEyes.enabled = false;
            yield return new WaitForSeconds(.25f);
            maleEyes.enabled = true;
            yield return new WaitForSeconds(.5f);
            maleEyes.enabled = false;
        }
    }

    void loadLevel()
    {
        Application.LoadLevel("gameplay1");
    }

    /// <summary>
    /// This changes only musicSource. ToggleSound changes the global AudioListener volume, so
    /// turning sound off also silences music.
    /// </summary>
    public void ToggleMusic()
    {
        if (!isMusicOn)
        {
            musicSource.volume = 1;
            musicSprite.spriteName = "mainmusic";
            isMusicOn = true;
            PlayerPrefs.SetString("music", isMusicOn.ToString());
        }
        else
        {
            musicSource.volume = 0;
            musicSprite.spriteName = "mainno music";
            isMusicOn = false;
            PlayerPrefs.SetString("music", isMusicOn.ToString());
        }
    }

    public void ToggleSound()
    {
        if (!isSoundOn)
        {
            AudioListener.volume = 1;
            soundSprite.spriteName = "main sound";
            isSoundOn = true;
            PlayerPrefs.SetString("sound", isSoundOn.ToString());
        }
        else
        {
            AudioListener.volume = 0;
            soundSprite.spriteName = "main no sound";
            isSoundOn = false;
            PlayerPrefs.SetString("sound", isSoundOn.ToString());
        }
    }

   

 


    /// <summary>
    /// Shared entry point for Start, giveInitialItems and level selection. sceneBlocker is active
    /// during the transition and is cleared 0.5 s after the switch. Offer cases that show their
    /// panel add another 0.5 s before that. A name matching no case only toggles the blocker.
    /// </summary>
    private IEnumerator whatToShowRoutine(string menuName)
    {
        sceneBlocker.SetActive(true);

        switch (menuName)
        {
            case "mainmenu":
                // Only this path arms the name prompt; the public loadMainMenu does not.
                showProfileBool = true;
                loadMenu();
                UtilityScript.debugLog("loading Main Menu");
                break;
            case "shop":
                loadShopMenu();
                UtilityScript.debugLog("loading Shop");
                break;
            case "worldselection":
                loadWorldSelection();
                UtilityScript.debugLog("loading world selection");
                break;
            case "levelselection":
                loadLevelSelection();
                UtilityScript.debugLog("loading level selection");
                break;
            // Only logs; no panel is shown for this name.
            case "rate":
                UtilityScript.debugLog("loading Rate");
                break;
            case "chefshelp":
                if (Soomla.Store.StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) == 0)
                {
                    yield return new WaitForSeconds(.5f);
                    chefsHelperPack.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
                }
                UtilityScript.debugLog("loading chefs helper pack");
                break;
            case "unlockeverything":
                if (Soomla.Store.StoreInventory.GetItemBalance(Assets.UNLOCK_EVERYTHING_ID) == 0)
                {
                    yield return new WaitForSeconds(.5f);
                    unlockEverything.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
                }
                UtilityScript.debugLog("loading unlock everything");
                break;
            case "starterpack":
                if (Soomla.Store.StoreInventory.GetItemBalance(Assets.LIMITED_TIME_OFFER_ID) == 0)
                {
                    yield return new WaitForSeconds(.5f);
                    limitedTimeOffer.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
                }
                UtilityScript.debugLog("loading starter pack");
                break;
        }
        yield return new WaitForSeconds(.5f);
        sceneBlocker.SetActive(false);
    }

    /// <summary>
    /// Variant used by whatToShowRoutine that skips the ad shown by loadMainMenu.
    /// </summary>
    void loadMenu()
    {

        StartCoroutine(loadMainMenuSelection());
    }

    public void loadMainMenu()
    {
        StartCoroutine(loadMainMenuSelection());
        ConsoliGSSUtills.showAd(1);

    }

    /// <summary>
    /// Same pattern as the other load routines: move out the current panel, wait 0.2 s, move in the
    /// new one, record it in lastMenu, and close settings if they are open.
    /// </summary>
    IEnumerator loadMainMenuSelection()
    {
        ConsoliGSSUtills.showBanner();
        if (lastMenu != null)
        {
            lastMenu.MoveOut();
        }
        yield return new WaitForSeconds(0.2f);
        mainMenu.MoveIn();
        lastMenu = mainMenu;
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }
    }

    /// <summary>
    /// Logs the screen view, then animates like the other load routines.
    /// </summary>
    public void loadWorldSelection()
    {
        ConsoliGSSUtills.logScreen("World Selection");
        StartCoroutine(loadWorldSelectionRoutine());
        
    }

    IEnumerator loadWorldSelectionRoutine()
    {
        if (lastMenu != null)
        {
            lastMenu.MoveOut();
        }
        yield return new WaitForSeconds(0.2f);
        worldSelection.MoveIn();
        lastMenu = worldSelection;
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }
    }

    void loadLevelSelection()
    {
        StartCoroutine(loadLevelSelectionRoutine());
    }

    IEnumerator loadLevelSelectionRoutine()
    {
        ConsoliGSSUtills.hideBanner();
        for (int i = 0; i < levelInfoScript.Length; i++)
        {
            levelInfoScript[i].checkLevelNow();
        }

        if (lastMenu != null)
        {
            lastMenu.MoveOut();
        }
        yield return new WaitForSeconds(0.2f);
        levelSelection.MoveIn();
        lastMenu = levelSelection;
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }

       
        yield return new WaitForSeconds(0.5f);
        // Visit counter stored under "fullscreen", starting at 1. A random offer shows when the
        // value read is a multiple of 3. Visits read 1, 2, 3 and so on, so the third, sixth and
        // later multiples show an offer.
        int fullscreenInt = PlayerPrefs.GetInt("fullscreen", 1);
        if (fullscreenInt % 3 == 0)
        {
        
            StartCoroutine(whatToShowRoutine(listOfThingsToShow[UnityEngine.Random.Range(0,listOfThingsToShow.Length)]));
        }
        fullscreenInt++;
        PlayerPrefs.SetInt("fullscreen", fullscreenInt);
  
    }

    public void LoadMainMenu()
    {
    }

    /// <summary>
    /// Unlike the other loaders, this neither moves out nor replaces lastMenu, so the shop opens
    /// over the current panel.
    /// </summary>
    public void loadShopMenu()
    {

        
        ConsoliGSSUtills.hideBanner();
        ConsoliGSSUtills.logScreen("Store Open");
        ShopMenu.MoveIn();
        ShopMenu.GetComponent<StoreScreenScript>().OpenDefaultStore();
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }

    }

    /// <summary>
    /// GAMEMODE becomes 1 for Breakfast and 2 for FastFood. Any other object name leaves the stored
    /// mode unchanged but still opens level selection.
    /// </summary>
    public void onWorldSelection(GameObject go)
    {
        go.GetComponent<Animation>().Play();
        if (go.name == "Breakfast")
        {
            ConsoliGSSUtills.logScreen("Breakfast level Selection");
            PlayerPrefs.SetInt(PlayerPrefsTags.GAMEMODE, 1);
            UtilityScript.debugLog(go.name);
        }
        else if (go.name == "FastFood")
        {
            ConsoliGSSUtills.logScreen("FastFood level Selection");
            PlayerPrefs.SetInt(PlayerPrefsTags.GAMEMODE, 2);
            UtilityScript.debugLog(go.name);
        }
        loadLevelSelection();

    }

    /// <summary>
    /// Settings moves by position only. isSettingsOn flips with it so the two stay in step.
    /// </summary>
    public void toggleSettings()
    {
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }
        else
        {
            settings.MoveIn(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = true;
        }
    }

    /// <summary>
    /// Opens any panel over the current one without touching lastMenu.
    /// </summary>
    public void Show(GUIAnimNGUI animGui)
    {
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }
        animGui.MoveIn();
    }

    /// <summary>
    /// When not signed in, this only starts sign-in; a second press is needed to see achievements.
    /// </summary>
    public void achievementButtonOnClickListener()
    {
        if (GooglePlayCenterWrapper.isSignedIn() == true)
        {
            GooglePlayCenterWrapper.showAcievements();
            Debug.Log(" Unity *** showLeaderboard   ");
        }
        else
        {
            GooglePlayCenterWrapper.beginSignIn();
            Debug.Log("Unity ***  Signing In ");
        }
    }

    public void leaderboardButtonOnClickListener()
    {
        if (GooglePlayCenterWrapper.isSignedIn() == true)
        {
            GooglePlayCenterWrapper.showLeaderboard(AchievementsTags.leaderboard_no_of_customers_served);
        }
        else
        {
            GooglePlayCenterWrapper.beginSignIn();
        }
    }

    /// <summary>
    /// A panel whose object name contains "Chef" is treated as the profile, and its label text is
    /// saved as the chef name only when it is not empty. After the main menu loads, the first Close
    /// reopens the profile if the saved name still contains "Name", as the default placeholder
    /// does.
    /// </summary>
    public void Close(GUIAnimNGUI animGui)
    {
       
        animGui.MoveOut();
        if (animGui.gameObject.name.Contains("Chef") && chefsName.text.Length > 0)
        {
            PlayerPrefs.SetString(PlayerPrefsTags.chefsName, chefsName.text);
        }
        if (showProfileBool)
        {
            showProfileBool = false;
            if (PlayerPrefs.GetString(PlayerPrefsTags.chefsName,"Enter Your Name Here...").Contains("Name"))
            {
                showProfile();
            }
        }
    }

    /// <summary>
    /// Plays on a throwaway object destroyed after the clip's length, so overlapping calls each get
    /// their own source. The bypass flags keep effects and reverb zones off the clip.
    /// </summary>
    public void playClip(AudioClip _clip)
    {
        var _object = new GameObject("clip");
        var _soundSource = _object.AddComponent<AudioSource>();
        _soundSource.bypassEffects = true;
        _soundSource.bypassListenerEffects = true;
        _soundSource.bypassReverbZones = true;
        _soundSource.clip = _clip;
        _soundSource.Play();
        Destroy(_object, _clip.length);
    }

    /// <summary>
    /// Starts the store purchase. The reward is granted later, when the store raises
    /// OnItemPurchased.
    /// </summary>
    public void Purchase(string itemID)
    {
         Soomla.Store.StoreInventory.BuyItem(itemID);
         ConsoliGSSUtills.logScreen("Inter"+itemID);
    }
    /// <summary>
    /// Fills the labels from PlayerPrefs, using the placeholder name, level 1 and zero counts as
    /// defaults.
    /// </summary>
    public void showProfile()
    {
        ConsoliGSSUtills.logScreen("Chef's Profile");
        if (isSettingsOn)
        {
            settings.MoveOut(GUIAnimSystemNGUI.eGUIMove.Position);
            isSettingsOn = false;
        }
        chefsProfile.MoveIn();
        chefsName.text = PlayerPrefs.GetString(PlayerPrefsTags.chefsName, "Enter Your Name Here...");
        ordersServed.text = PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0).ToString();
        levelAchieved.text = PlayerPrefs.GetInt(PlayerPrefsTags.levelAchieved,1).ToString();
        coinsEarned.text = PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned,0).ToString();

    }

    /// <summary>
    /// Acts only on pause, not on resume, so a later load of this scene opens the main menu.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PlayerPrefs.SetString(PlayerPrefsTags.WhatToLoad,PlayerPrefsTags.MAINMENU);
        }
    }

}
