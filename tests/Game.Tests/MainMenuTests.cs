/*
 * Covers the main menu scene from launch to leaving it. The tests cover starter items, the offers,
 * audio settings, the world and level selection, the chef's profile, the sign-in buttons and what
 * the game loads at its next start. Most tests begin from the first start set up by the base
 * constructor. Some write PlayerPrefs and relaunch to act as a later start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Names of the three offer panels. At most one of them is expected to be shown at a time.
    /// </summary>
    static readonly string[] Offers = { "ChefsHelpOffer", "UnlockEverythingOffer", "StarterPackOffer" };

    [Fact]
    public void FirstStartGivesStarterItemsAndShowsTheMainMenuWithBlinkingEyes()
    {
        // A first start gives one unit each of the first pan and the three power-ups.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Assets.PAN1_ITEM_ID, Assets.AUTO_SHUTDOWN_ID, Assets.AUTO_TRASH_ID, Assets.TIME_STOP_ID }.Select(Balance));
        Assert.True(Shown("MainPanel"));
        Assert.DoesNotContain(Offers, Shown);
        bool female = false, male = false;
        // Thirty steps of 0.1 seconds each give both sets of eyes three seconds to blink at least
        // once.
        for (int i = 0; i < 30; i++)
        {
            Engine.Run(0.1f);
            female |= Find<UISprite>("FemaleEyes").enabled;
            male |= Find<UISprite>("MaleEyes").enabled;
        }
        Assert.True(female && male);
    }

    [Fact]
    public void LaterStartRestoresSettingsOpensTheSavedMenuAndOffersOneItem()
    {
        // The game is stopped first, then the saved settings are written, and the next launch
        // reads them as a returning player.
        Engine.Restart();
        PlayerPrefs.SetString("music", "False");
        PlayerPrefs.SetString("sound", "False");
        PlayerPrefs.SetString(PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.LEVELSELECTION);
        Launch();
        Assert.Equal(0f, Find<AudioSource>("MainMenu").volume);
        Assert.Equal(0f, AudioListener.volume);
        // Turning music and sound off at startup also swaps the button sprites.
        Assert.Equal("mainno music", Find<UISprite>("Music").spriteName);
        Assert.Equal("main no sound", Find<UISprite>("Sound").spriteName);
        Assert.True(Shown("LevelPanel"));
        // A later start shows one of the offers, and the starter pan is not given a second time.
        Assert.Single(Offers, Shown);
        Assert.Equal(1, Balance(Assets.PAN1_ITEM_ID));
    }

    [Fact]
    public void OwnedItemsAreNotOffered()
    {
        foreach (var id in new[] { Assets.CHEF_HELPER_PACK_ID, Assets.UNLOCK_EVERYTHING_ID, Assets.LIMITED_TIME_OFFER_ID })
        {
            // Each offered item is marked as owned through its balance key, and the relaunch reads
            // these balances.
            PlayerPrefs.SetInt("balance." + id, 1);
        }
        Launch();
        Assert.DoesNotContain(Offers, Shown);
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndSaveThem()
    {
        Do("click Settings", "click Music", "click Sound");
        Assert.Equal(0f, Find<AudioSource>("MainMenu").volume);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("False", PlayerPrefs.GetString("music", ""));
        Assert.Equal("False", PlayerPrefs.GetString("sound", ""));
        Do("click Music");
        // Clicking Music a second time turns the music back on and saves "True".
        Assert.Equal(1f, Find<AudioSource>("MainMenu").volume);
        Assert.Equal("True", PlayerPrefs.GetString("music", ""));
    }

    [Fact]
    public void WorldSetsTheModeAndOnlyAnOpenLevelStarts()
    {
        Do("click Play", "click FastFood");
        Assert.Equal((int)GameManager.GameMode.FastFood, PlayerPrefs.GetInt(PlayerPrefsTags.GAMEMODE, 0));
        Assert.True(Find<LevelsInfoScript>("Level1").notCompleted.activeSelf);
        Assert.True(Find<LevelsInfoScript>("Level2").locked.activeSelf);
        Do("click Level2");
        // Level 2 is locked in a new world, so clicking it starts no game.
        Assert.Null(Live<GameManager>());
        Do("click Level1");
        Assert.Equal(GameManager.GameMode.FastFood, Live<GameManager>().gameMode);
        Assert.Equal(1, Live<GameManager>().levelNo);
    }

    [Fact]
    public void LevelShowsCompletedWithItsStarsOrLockedWithoutItsName()
    {
        // With a completed value of 2 and two stars saved, level 3 shows as completed with two lit
        // stars.
        PlayerPrefs.SetInt("3completedBreakfast", 2);
        PlayerPrefs.SetInt("3starsBreakfast", 2);
        Do("click Play", "click Breakfast");
        var level = Find<LevelsInfoScript>("Level3");
        Assert.True(level.completed.activeSelf && level.levelname.activeSelf);
        Assert.False(level.notCompleted.activeSelf || level.locked.activeSelf);
        Assert.Equal(new[] { "star", "star", "stardull" }, level.starsobjects.Select(s => s.GetComponent<UISprite>().spriteName));
        var locked = Find<LevelsInfoScript>("Level4");
        // The next level after it is locked and hides its name.
        Assert.False(locked.levelname.activeSelf || locked.completed.activeSelf);
    }

    [Fact]
    public void EveryThirdVisitToTheLevelSelectionShowsAnOffer()
    {
        // This makes two visits to the level selection, and neither shows an offer.
        Do("click Play", "click Breakfast", "click BackToWorlds", "click Breakfast");
        Assert.DoesNotContain(Offers, Shown);
        Do("click BackToWorlds", "click Breakfast", "wait 1");
        // The third visit shows one offer after a second.
        Assert.Single(Offers, Shown);
    }

    [Fact]
    public void ProfileOpensAfterTheFirstPanelWithNoNameAndSavesTheTypedName()
    {
        PlayerPrefs.SetInt(PlayerPrefsTags.ordersServed, 7);
        // With no chef name saved, closing the first panel opens the profile.
        Do("click Shop", "click CloseShop");
        Assert.True(Shown("ChefsProfile"));
        Assert.Equal("7", Text("OrdersServed"));
        // Level achieved shows 1 when no progress has been saved.
        Assert.Equal("1", Text("LevelAchieved"));
        Do("type ChefName Bob", "click CloseProfile");
        Assert.False(Shown("ChefsProfile"));
        Assert.Equal("Bob", PlayerPrefs.GetString(PlayerPrefsTags.chefsName, ""));
        Do("click Profile");
        Assert.Equal("Bob", Text("ChefName"));
    }

    [Fact]
    public void AchievementsAndLeaderboardSignInFirstThenShow()
    {
        // The first click only signs in and shows nothing.
        string first = Output("click Leaderboard");
        Assert.Contains("signed in", first);
        Assert.DoesNotContain("leaderboard", first);
        Assert.Contains("leaderboard_no_of_customers_served shown", Output("click Leaderboard"));
        Assert.Contains("achievements shown", Output("click Achievements"));
    }

    [Fact]
    public void BackKeyShowsTheExitAdAndMoreGamesOpensTheLink()
    {
        Assert.Contains("showExitAd", Output("key Escape"));
        Assert.Contains("OpenURL https://example.com/more-games", Output("click MoreGames"));
    }

    [Fact]
    public void LeavingTheMenuOrPausingTheAppBringsTheMainMenuBackNextTime()
    {
        PlayerPrefs.SetString(PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.LEVELSELECTION);
        // Sending the app to the background resets the saved start screen to the main menu.
        Do("background");
        Assert.Equal(PlayerPrefsTags.MAINMENU, PlayerPrefs.GetString(PlayerPrefsTags.WhatToLoad, ""));
        PlayerPrefs.SetString(PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.LEVELSELECTION);
        Do("click Play", "click Breakfast", "click Level1");
        // Leaving the menu for a level resets it the same way.
        Assert.Equal(PlayerPrefsTags.MAINMENU, PlayerPrefs.GetString(PlayerPrefsTags.WhatToLoad, ""));
        Engine.Restart();
        PlayerPrefs.SetString(PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.LEVELSELECTION);
        // Program.Main is given empty console input before it runs.
        Console.SetIn(new StringReader(""));
        Program.Main();
        Assert.Equal(PlayerPrefsTags.MAINMENU, PlayerPrefs.GetString(PlayerPrefsTags.WhatToLoad, ""));
    }
}
