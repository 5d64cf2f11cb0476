/*
 * Plays level scenes through the HUD, the pause and info panels and the level-complete screen.
 * Each test checks the clock, coins, power-up balances, stars and the progress saved in
 * PlayerPrefs. Most tests begin with StartLevel, which leaves a live GameManager with the clock
 * running. Time moves only through "wait" commands, and "serve" and "trash" commands stand for the
 * player's actions.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    static void Serve(int customers)
    {
        // Each "serve 10" command counts as one served customer.
        for (int i = 0; i < customers; i++) Do("serve 10");
    }

    static void TakePowerUps()
    {
        // Removes the one starter unit of each power-up that a first start gives.
        foreach (var id in new[] { Assets.AUTO_SHUTDOWN_ID, Assets.AUTO_TRASH_ID, Assets.TIME_STOP_ID }) StoreInventory.TakeItem(id, 1);
    }

    /// <summary>
    /// Counts the star objects on the live level-complete screen whose animation is shown.
    /// </summary>
    static int StarsShown() => Live<LevelCompleteScreenScript>().stars.Count(s => s.GetComponent<GAngui>().shown);

    [Fact]
    public void LevelStartsHeldWithItsObjectiveUntilOk()
    {
        Do("click Play", "click Breakfast", "click Level1");
        var game = GameManager.instance;
        float held = game.levelTime;
        Assert.Equal("Level 1", Text("Header"));
        Assert.Equal("Serve 5 customers", Text("Message"));
        // The clock does not move while the info panel is open, even after three seconds.
        Do("wait 3");
        Assert.Equal(held, game.levelTime);
        Assert.Contains("showRewardedVideo", Output("click WatchVideo"));
        Do("click Store");
        Assert.True(Shown("ShopPanel") && Find<StoreScreenScript>("ShopPanel").coinsTab.activeSelf);
        Do("click CloseShop");
        Assert.True(Shown("InfoPanel"));
        Do("click Ok");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find<InfoPanelScript>("InfoPanel").pauseButton.activeSelf);
        // Pressing Ok restores normal time and the clock starts counting down.
        Assert.True(game.levelTime < held);
    }

    [Fact]
    public void HudCountsTheClockServedCustomersCoinsAndTrash()
    {
        var game = StartLevel(1);
        Do("wait 5");
        Assert.InRange(game.levelTime, 93.9f, 94.1f);
        // The label shows the whole seconds of levelTime, with the fraction cut off.
        Assert.Equal(((int)game.levelTime).ToString(), Text("Time"));
        Do("serve 12", "trash 3");
        Assert.Equal("1", Text("Served"));
        // The expected 9 coins are the 12 of the serve less the 3 trashed.
        Assert.Equal("9", Text("Coins"));
        Assert.Equal(9, game.coinsEarned);
        Assert.True(game.isTrashSomething);
    }

    [Fact]
    public void ClockPulsesInTheLastSecondsAndStopsAtZero()
    {
        var game = StartLevel(1);
        game.levelTime = 12f;
        Do("wait 1");
        Assert.False(game.timeUpAudioSource.isPlaying);
        // The time-up sound is still silent at 11 seconds left and is playing by 9, so the warning
        // starts in that window.
        Do("wait 2");
        Assert.True(game.timeUpAudioSource.isPlaying);
        // A tween factor of 1 means the Time label's pulse has reached the end of its scale tween.
        Assert.Equal(1f, Find<TweenScale>("Time").tweenFactor);
        Do("wait 10");
        // Ten more seconds would take the clock to minus one, but it is held at zero.
        Assert.Equal(0f, game.levelTime);
        Assert.Equal("0", Text("Time"));
    }

    [Fact]
    public void PowerUpsUseOneEachAndTimeStopHoldsTheClockTwentySeconds()
    {
        var game = StartLevel(1);
        Do("click AutoTrashButton", "click AutoStopButton");
        Assert.True(game.isAutoTrashActivated && game.isAutoStopActivated);
        // A first start gives one unit of each power-up, so one use leaves none.
        Assert.Equal(0, Balance(Assets.AUTO_TRASH_ID));
        Assert.Equal(0, Balance(Assets.AUTO_SHUTDOWN_ID));
        Assert.Equal(1f, Find<TweenPosition>("AutoStopBanner").tweenFactor);
        Assert.Equal(1f, Find<TweenPosition>("AutoTrashBanner").tweenFactor);
        Do("click TimeStopButton");
        Assert.Equal(0, Balance(Assets.TIME_STOP_ID));
        float stopped = game.levelTime;
        Do("click Pause", "click Resume", "wait 16");
        // Pausing and sixteen seconds of waiting do not move the frozen clock, yet three more
        // seconds do, which brackets the hold from both sides.
        Assert.Equal(stopped, game.levelTime);
        Do("wait 3");
        Assert.True(game.levelTime < stopped);
        // The Time Stop button can be clicked again once the hold ends.
        Assert.True(Find<BoxCollider>("TimeStopButton").enabled);
    }

    [Fact]
    public void PowerUpsAreDisabledWhenNoneOwned()
    {
        TakePowerUps();
        StartLevel(1);
        // The command runner reports a click on a disabled button instead of performing it.
        Assert.Contains("TimeStopButton is disabled", Output("click TimeStopButton"));
        Assert.False(Find<BoxCollider>("AutoTrashButton").enabled || Find<BoxCollider>("AutoStopButton").enabled);
    }

    [Fact]
    public void ChefsHelperPackMakesPowerUpsFree()
    {
        TakePowerUps();
        // Ownership of the pack is set through its balance key in PlayerPrefs before the level
        // starts.
        PlayerPrefs.SetInt("balance." + Assets.CHEF_HELPER_PACK_ID, 1);
        var game = StartLevel(1);
        Do("click AutoTrashButton", "click AutoStopButton", "click TimeStopButton");
        Assert.True(game.isAutoTrashActivated && game.isAutoStopActivated);
        // The Time Stop balance stays at zero and the clock still freezes, so the pack makes the
        // power-ups work without taking any units.
        Assert.Equal(0, Balance(Assets.TIME_STOP_ID));
        float stopped = game.levelTime;
        Do("wait 2");
        Assert.Equal(stopped, game.levelTime);
    }

    [Fact]
    public void PauseHoldsTheGameTogglesAudioAndResumes()
    {
        var game = StartLevel(1);
        Do("click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PausePanel") && !Shown("HUD"));
        float paused = game.levelTime;
        Do("click Music", "click Sound");
        // The clock holds while paused, even while the audio settings are being toggled.
        Assert.Equal(paused, game.levelTime);
        Assert.Equal(0f, game.musicAudioSource.volume);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("False", PlayerPrefs.GetString("music", ""));
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("HUD") && !Shown("PausePanel"));
        Assert.True(game.levelTime < paused);
    }

    [Fact]
    public void PauseHomeShowsAnAdAndSavesOrdersServedAndRestartPlaysAgain()
    {
        StartLevel(1);
        Serve(2);
        Assert.Contains("showAd 1", Output("click Pause", "click Home"));
        // Going home saves the two orders served in this run.
        Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0));
        Assert.True(Shown("MainPanel"));
        var first = StartLevel(1);
        Serve(1);
        Do("click Pause", "click Restart");
        Assert.NotSame(first, GameManager.instance);
        // Restarting also saves its one order, on top of the earlier two.
        Assert.Equal(3, PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0));
        Assert.True(Shown("InfoPanel"));
    }

    [Fact]
    public void NoAdsSkipsTheAdOnTheWayHome()
    {
        PlayerPrefs.SetInt("balance." + Assets.NO_ADS_ID, 1);
        StartLevel(1);
        Assert.DoesNotContain("showAd", Output("click Pause", "click Home"));
    }

    [Fact]
    public void CompletedLevelPaysCoinsSavesProgressAndNextOpensTheLevelSelection()
    {
        StartLevel(1);
        Serve(5);
        var screen = Live<LevelCompleteScreenScript>();
        Assert.True(Shown("LevelComplete"));
        Assert.Contains("Next is disabled", Output("click Next"));
        // The pay is 50 coins plus a quarter of the remaining time shown on the screen, with
        // integer division: for example, a time of 82 gives 50 + 20 = 70.
        int total = 50 + screen.time / 4;
        Assert.Equal(total, Balance(Assets.COINS_ITEM_ID));
        Assert.Equal(total, PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0));
        Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefsTags.levelAchieved, 0));
        // The labels count up over time, so a second passes before they are read.
        Do("wait 1");
        Assert.Equal("50", Text("CoinsEarned"));
        Assert.Equal(total.ToString(), Text("TotalCoins"));
        Assert.Equal(3, StarsShown());
        Do("click Next");
        Assert.True(Shown("LevelPanel"));
        Assert.Equal(5, PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0));
        Assert.True(Find<LevelsInfoScript>("Level1").completed.activeSelf);
        Assert.True(Find<LevelsInfoScript>("Level2").notCompleted.activeSelf);
        // Finishing a level stores its best star count under its number plus "starsBreakfast".
        Assert.Equal(3, PlayerPrefs.GetInt("1starsBreakfast", 0));
    }

    [Theory]
    [InlineData(3, 0.05f, true, 3)]
    [InlineData(4, 0.5f, false, 3)]
    [InlineData(4, 0.15f, false, 2)]
    [InlineData(4, 0.05f, false, 1)]
    [InlineData(4, 0.5f, true, 2)]
    [InlineData(4, 0.15f, true, 1)]
    public void StarsComeFromTheTimeLeftAndTrash(int level, float timeLeft, bool trashed, int stars)
    {
        var game = StartLevel(level);
        if (trashed) Do("trash 1");
        Serve(level + 3);
        // After level + 3 customers, levelTime is set to a fraction of totalTime, and the next
        // serve completes the level. On level 4, for example, that is the eighth customer.
        game.levelTime = game.totalTime * timeLeft;
        Do("serve 10", "wait 2");
        // On level 4, half the time left gives 3 stars, 15% gives 2 and 5% gives 1, and trashing
        // costs one star. On level 3, 5% left with trash still gives 3.
        Assert.Equal(stars, StarsShown());
        Assert.Equal(stars, PlayerPrefs.GetInt(level + "starsBreakfast", 0));
    }

    [Fact]
    public void BestStarsAreKeptAndProgressIsNotLowered()
    {
        PlayerPrefs.SetInt("4starsBreakfast", 3);
        PlayerPrefs.SetInt("5completedBreakfast", 2);
        PlayerPrefs.SetInt(PlayerPrefsTags.levelAchieved, 9);
        var game = StartLevel(4);
        Serve(7);
        game.levelTime = 1f;
        Do("serve 10", "wait 2");
        Assert.Equal(1, StarsShown());
        Assert.Equal(3, PlayerPrefs.GetInt("4starsBreakfast", 0));
        // A level that is already marked 2 is not lowered to an open mark, and levelAchieved 9
        // stays above this level's progress.
        Assert.Equal(2, PlayerPrefs.GetInt("5completedBreakfast", 0));
        Assert.Equal(9, PlayerPrefs.GetInt(PlayerPrefsTags.levelAchieved, 0));
    }

    [Fact]
    public void LevelCompleteHomeSavesOrdersAndReplayRestarts()
    {
        StartLevel(1);
        Serve(5);
        Do("wait 1");
        var screen = Live<LevelCompleteScreenScript>();
        Do("click Replay");
        // Replay builds a new level-complete screen, which shows that the scene was loaded again.
        Assert.NotSame(screen, Live<LevelCompleteScreenScript>());
        Do("click Ok");
        Serve(5);
        Do("wait 1");
        Assert.Contains("showAd 1", Output("click Menu"));
        // Each of the two runs saves its five orders, so the total is 10.
        Assert.Equal(10, PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0));
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void NoNextPastTheLastLevel()
    {
        // The level number is set directly and the gameplay scene is loaded without the menus.
        PlayerPrefs.SetInt(PlayerPrefsTags.LEVELNO, 41);
        Engine.Load("gameplay1");
        Engine.Run(1);
        Assert.False(Live<LevelCompleteScreenScript>().NextButton.activeSelf);
    }
}
