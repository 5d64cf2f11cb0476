/*
 * Scenario tests for the game share this base: each test object wipes saved preferences and
 * relaunches the main menu, then drives the game with text commands. It reads results back from
 * panels, labels, components and store balances. The engine, PlayerPrefs, the store and the
 * console are shared static state, so tests in the assembly run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new player at the main menu of the example's scenes, and taps as a player would.
public abstract class GameTest
{
    static GameTest()
    {
        // Points preferences at one temporary file before any scene is registered or loaded.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        Scenes.Register();
    }

    protected GameTest()
    {
        // Preferences are wiped before launching, so each test starts as a first-time player.
        PlayerPrefs.DeleteAll();
        Launch();
    }

    protected static void Launch()
    {
        Engine.Restart();
        Engine.Load("MainMenu");
        Engine.Run(1);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    protected static string Output(params string[] commands)
    {
        // The previous writer is restored in finally, so a failing command cannot leave the output
        // captured.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Do(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// First throws when no object of that name carries T; Live instead searches every object and
    /// returns null when none has it.
    /// </summary>
    protected static T Find<T>(string name) where T : class =>
        Engine.objects.Where(o => o.name == name).Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static T Live<T>() where T : class =>
        Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    protected static bool Shown(string panel) => Find<GUIAnimNGUI>(panel).shown;

    protected static string Text(string label) => Find<UILabel>(label).text;

    protected static int Balance(string itemId) => StoreInventory.GetItemBalance(itemId);

    protected static void Coins(int coins) { StoreInventory.GiveItem(Assets.COINS_ITEM_ID, coins); }

    // Starts the level from the level selection and presses OK on its info panel.
    protected static GameManager StartLevel(int level)
    {
        // Marks the level as open so that clicking its button starts it.
        PlayerPrefs.SetInt(level + "completedBreakfast", 1);
        Do("click Play", "click Breakfast", "click Level" + level, "click Ok");
        return GameManager.instance;
    }
}
