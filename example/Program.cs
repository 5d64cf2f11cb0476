// The start: this program plays the engine's part. It registers the two scenes, loads the main menu, runs the
// frames and takes typed taps from standard input (see README.md for the commands).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("MainMenu");
        // Load wakes the scene's objects; this second of frames runs their Start and first Updates
        // before the first command is read.
        Engine.Run(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Input from a file or pipe is not shown on screen, so it is echoed to keep each
            // command beside its output.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            // A failing command, such as a number that does not parse or an unknown key name,
            // prints its error and the loop goes on.
            try
            {
                Commands.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
        Engine.Quit();
    }
}

public static class Commands
{
    // Runs one command; after a tap, a typed text, a served order or a trashed item one second of game time
    // passes, as a player watching would let it, so that what the tap started shows.
    public static void Run(string line)
    {
        // Only the first space splits, so the argument keeps its inner spaces.
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                Click(arg);
                break;
            case "type":
                // The name ends at the first space and the rest is the text; with no text the
                // label is emptied.
                var parts = arg.Split(' ', 2);
                var label = Visible(parts[0]);
                if (label == null) return;
                label.GetComponent<UILabel>().text = parts.Length > 1 ? parts[1] : "";
                break;
            case "wait":
                Engine.Run(float.Parse(arg));
                return;
            case "key":
                // Held for one frame only, because the frame clears the key at its end.
                Engine.HoldKey(Enum.Parse<KeyCode>(arg));
                return;
            case "background":
                Engine.SendApplicationPause(true);
                return;
            case "serve":
            case "trash":
                var kitchen = Engine.objects.Select(o => o.GetComponent<GameManager>()).FirstOrDefault(g => g != null);
                if (kitchen == null)
                {
                    Console.WriteLine("no kitchen in this scene");
                    return;
                }
                if (words[0] == "serve") kitchen.orderServed(int.Parse(arg));
                else kitchen.itemTrashed(int.Parse(arg));
                break;
            case "show":
                // With no name each root is printed, shown or not; with a name, only the shown
                // objects of that name are printed.
                foreach (var root in Engine.objects.Where(o => arg == "" ? o.transform.parent == null : o.name == arg && Shown(o)))
                {
                    Show(root, "");
                }
                return;
            case "prefs":
                if (File.Exists(PlayerPrefs.FilePath)) Console.Write(File.ReadAllText(PlayerPrefs.FilePath));
                return;
            default:
                Console.WriteLine("commands: click NAME, type NAME TEXT, wait SECONDS, key Escape, background, serve COINS, trash COINS, show [NAME], prefs");
                return;
        }
        Engine.Run(1);
    }

    // Taps a button that is on screen and enabled, and runs its onClick.
    static void Click(string name)
    {
        var go = Visible(name);
        if (go == null) return;
        var button = go.GetComponent<UIButton>();
        // An object with no collider can still be tapped; only a collider that is present and
        // switched off blocks it.
        if (button == null || !button.enabled || go.GetComponent<BoxCollider>()?.enabled == false)
        {
            Console.WriteLine(name + " is disabled");
            return;
        }
        EventDelegate.Execute(button.onClick);
    }

    static GameObject Visible(string name)
    {
        var all = Engine.objects.Where(o => o.name == name).ToList();
        // Of several objects with one name the first shown one wins, so a hidden twin elsewhere
        // does not block it.
        var go = all.FirstOrDefault(Shown);
        if (go == null) Console.WriteLine(all.Count == 0 ? "no " + name + " here" : name + " is hidden");
        return go;
    }

    // On screen: active, not under a panel that is moved out, and not a sprite that is switched off.
    static bool Shown(GameObject go)
    {
        if (!go.activeInHierarchy || go.GetComponent<UISprite>()?.enabled == false) return false;
        for (var t = go.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<GUIAnimNGUI>()?.shown == false) return false;
        }
        return true;
    }

    // Prints the object with the leaves beneath it on one line, then the children that have their own.
    static void Show(GameObject go, string indent)
    {
        var children = go.transform.Select(c => c.gameObject).Where(Shown).ToList();
        // A child counts as a leaf when none of its own children are shown.
        var leaves = children.Where(c => !c.transform.Any(g => Shown(g.gameObject))).ToList();
        Console.WriteLine(indent + Describe(go) + (leaves.Any() ? ": " + string.Join(", ", leaves.Select(Describe)) : ""));
        foreach (var child in children.Except(leaves))
        {
            Show(child, indent + "  ");
        }
    }

    static string Describe(GameObject go)
    {
        var label = go.GetComponent<UILabel>();
        var sprite = go.GetComponent<UISprite>();
        var button = go.GetComponent<UIButton>();
        return go.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null ? " (" + sprite.spriteName + ")" : "")
               + (button != null && (!button.enabled || go.GetComponent<BoxCollider>()?.enabled == false) ? " [disabled]" : "");
    }
}
