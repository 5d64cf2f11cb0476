/*
 * Runs one level. Awake publishes the object as instance and reads the saved level and mode. Start
 * derives the customer target and the clock from the level, fills the gameplay labels and shows
 * the info panel with game time frozen. Update then counts the clock down. Each serve is tallied,
 * and reaching the target saves progress and hands the coins and remaining seconds to the
 * level-complete screen. The clock halts while timeStops is above zero, so every stopTime needs a
 * matching resumeTime.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum GameMode
    {
        Breakfast = 1,
        FastFood = 2
    }

    /// <summary>
    /// Set in Awake, so it is null before the first GameManager wakes and then refers to the latest
    /// one woken.
    /// </summary>
    public static GameManager instance;

    public GameMode gameMode;
    public int levelNo;
    public float levelTime;
    public float totalTime;
    public int coinsEarned;
    public bool isAutoTrashActivated, isAutoStopActivated, isTrashSomething;
    public string watchVideoString;

    public GUIAnimNGUI storeScreen;
    public GamePlayScreenScript gameplayScreenScript;
    public InfoPanelScript infoPanel;
    public PauseScreenScript pauseScreen;
    public LevelCompleteScreenScript levelCompleteScreen;

    public AudioSource musicAudioSource, timeUpAudioSource;
    public AudioClip[] audioMusics;
    public AudioClip timeFreezeSound, purchaseClip, coinClip;

    private int customersServed;
    private int customersToServe;
    // How many holds stop the clock (a time stop, the pause, level complete, time up); each resume lifts one.
    private int timeStops;
    private int secondsShown;

    void Awake()
    {
        instance = this;
        levelNo = PlayerPrefs.GetInt(PlayerPrefsTags.LEVELNO, 1);
        // With no saved mode the cast gives 0, a value named by neither member, and it prints as
        // "0" in the level keys.
        gameMode = (GameMode)PlayerPrefs.GetInt(PlayerPrefsTags.GAMEMODE, 0);
    }

    void Start()
    {
        // E.g. level 3 gives 7 customers and 140 seconds.
        customersToServe = levelNo + 4;
        totalTime = customersToServe * 20;
        levelTime = totalTime;
        secondsShown = (int)levelTime;
        gameplayScreenScript.timeLabel.text = secondsShown.ToString();
        gameplayScreenScript.customersServedLabel.text = "0";
        gameplayScreenScript.totalCustomers.text = customersToServe.ToString();
        gameplayScreenScript.coinsLabel.text = "0";
        gameplayScreenScript.showPanel();

        infoPanel.header.text = "Level " + levelNo;
        infoPanel.message.text = "Serve " + customersToServe + " customers";
        infoPanel.showPanel();
        // A timeScale of 0 makes deltaTime 0, so Update runs but the clock does not move until the
        // scale is raised again.
        Time.timeScale = 0;
    }

    void Update()
    {
        if (timeStops > 0 || levelTime <= 0)
        {
            return;
        }
        levelTime -= Time.deltaTime;
        if (levelTime <= 0)
        {
            levelTime = 0;
            stopTime();
        }
        // The cast truncates, so 139.97 shows as 139 and the label changes only when a whole
        // second is crossed.
        if ((int)levelTime != secondsShown)
        {
            secondsShown = (int)levelTime;
            gameplayScreenScript.timeLabel.text = secondsShown.ToString();
            if (secondsShown < 10)
            {
                // Below 10 seconds the warning sound starts once, and the label animates at each
                // new second.
                if (!timeUpAudioSource.isPlaying)
                {
                    timeUpAudioSource.Play();
                }
                gameplayScreenScript.AnimateTime();
            }
        }
    }

    public void stopTime()
    {
        timeStops++;
    }

    /// <summary>
    /// Calls must pair: an extra resume leaves the count below zero, so the next stop no longer
    /// halts the clock.
    /// </summary>
    public void resumeTime()
    {
        timeStops--;
    }

    public void playClip(AudioClip _clip)
    {
        var _object = new GameObject("clip");
        var _soundSource = _object.AddComponent<AudioSource>();
        _soundSource.clip = _clip;
        _soundSource.Play();
        // Each clip gets its own object, removed after the clip's length, so clips can overlap.
        Destroy(_object, _clip.length);
    }

    public void playeCoinSound()
    {
        playClip(coinClip);
    }

    // Called by the kitchen when a customer is served.
    public void orderServed(int coins)
    {
        coinsEarned += coins;
        customersServed++;
        gameplayScreenScript.customersServedLabel.text = customersServed.ToString();
        gameplayScreenScript.AddCoin(coins);
        gameplayScreenScript.AnimateCustomersLabel();
        // Equality makes the level complete once; serves past the target only raise the count.
        if (customersServed == customersToServe)
        {
            levelComplete();
        }
    }

    // Called by the kitchen when something is thrown in the trash.
    public void itemTrashed(int coins)
    {
        isTrashSomething = true;
        gameplayScreenScript.takeCoins(coins);
    }

    public void pauseGame()
    {
        stopTime();
        Time.timeScale = 0;
        gameplayScreenScript.hidePanel();
        pauseScreen.showPanel();
    }

    private void levelComplete()
    {
        stopTime();
        timeUpAudioSource.Pause();
        levelCompleteScreen.coins = coinsEarned;
        levelCompleteScreen.time = (int)levelTime;

        // Keys read like "3completedFastFood". This level gets 2, and the next level gets 1 only
        // if it has no value yet, so a next level already at 2 keeps it.
        PlayerPrefs.SetInt(levelNo + "completed" + gameMode, 2);
        if (PlayerPrefs.GetInt((levelNo + 1) + "completed" + gameMode, 0) == 0)
        {
            PlayerPrefs.SetInt((levelNo + 1) + "completed" + gameMode, 1);
        }
        // levelAchieved only rises, keeping the highest completed level plus one.
        if (PlayerPrefs.GetInt(PlayerPrefsTags.levelAchieved, 1) < levelNo + 1)
        {
            PlayerPrefs.SetInt(PlayerPrefsTags.levelAchieved, levelNo + 1);
        }

        levelCompleteScreen.showPanel();
        levelCompleteScreen.StartCoroutine(levelCompleteScreen.startCalculations(1));
    }

    public void saveOrdersServedAndScores()
    {
        // Adds this level's serves to the saved total; each call adds them again.
        PlayerPrefs.SetInt(PlayerPrefsTags.ordersServed, PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0) + customersServed);
    }
}
