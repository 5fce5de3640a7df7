// The start: does the engine player's part for the game. It builds the scene, then reads commands,
// one a line, from standard input and runs frames between them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands. Each command sets fields on Input, runs one or more frames
/// through Frame, and clears Input after every frame. Its output is the printed text of Screen,
/// Click's refusals and whatever the scripts print.
/// </summary>
public static class Program
{
    /// <summary>States whose clips leave the object off screen, so `screen` skips what is under it.</summary>
    static readonly HashSet<string> hiddenStates = new HashSet<string> { "confirmation_idle", "confirmation_out", "recipepopup_idle",
        "recipepopup_out", "tutorial_idle", "tutorial_out", "burgerclose_off", "pptou_out", "MainMenuOut", "MainMenuOutWithoutFade",
        "pause_out", "pause_home_retry_out", "LoseScreenOut", "HudOut", CNMenu.OUT_ANIMATION };

    /// <summary>
    /// Printed once at start-up and again whenever a command is unknown, lacks an argument or has a
    /// number that does not parse.
    /// </summary>
    const string Usage = "commands: press KEY | tap X Y | swipe X1 X2 | click PATH | wait SECONDS | screen | quit";

    public static int Main(string[] args)
    {
        // The invariant culture makes float.Parse and ToString("0.0") use '.' on any machine;
        // under a comma-decimal culture "wait 0.5" would otherwise fail to parse.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Without --seed every run draws a different random sequence; pass the same --seed to
        // repeat a run.
        int seed = Environment.TickCount;
        string data = "data";
        // Arguments are read in pairs, so a lone trailing argument is ignored and an unknown flag
        // is skipped together with its value; a non-numeric seed makes int.Parse throw here,
        // outside any catch.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed")
                seed = int.Parse(args[i + 1]);
            else if (args[i] == "--data")
                data = args[i + 1];
        }
        // The seed is set before Scene.Build, so random draws made while the scene wakes also
        // follow it.
        UnityEngine.Random.InitState(seed);
        // A relative --data path is resolved against the current directory, and the folder is
        // created before any script can try to write saves into it.
        Application.persistentDataPath = Path.GetFullPath(data);
        Directory.CreateDirectory(Application.persistentDataPath);

        Scene.Build();
        Console.WriteLine(Usage);
        string line;
        // The loop ends on a "quit" command, at the end of input, or once the game itself has
        // asked to quit.
        while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // When input is piped, each command is echoed so the transcript shows it just before
            // its output.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            // Runs of spaces collapse, and a blank line is skipped without running a frame.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            // Only parse failures and missing arguments are caught; for example "tap 5" reaches
            // words[2], throws IndexOutOfRangeException and prints the usage line.
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
            }
        }
        // Runs whichever way the loop ended, including when the game requested the quit.
        Player.Quit();
        return 0;
    }

    /// <summary>
    /// Maps one command to frames; an input's down half and up half are delivered in separate
    /// frames so scripts see each edge on its own frame.
    /// </summary>
    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "press":
                // The key name is matched case-insensitively, so "press escape" and "press Escape"
                // both work.
                if (!Enum.TryParse(words[1], true, out KeyCode key))
                {
                    Console.WriteLine("no such key: " + words[1] + " (keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
                    return;
                }
                // The key goes down in one frame and up in the next, two frames in all; Frame
                // clears Input between them.
                Input.keysDown.Add(key);
                Frame();
                Input.keysUp.Add(key);
                Frame();
                break;
            case "tap":
                // A tap is a mouse-down frame followed by a mouse-up frame at the same position.
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                Input.mouseDown = true;
                Frame();
                Input.mouseUp = true;
                Frame();
                break;
            case "swipe":
                // Swipes are horizontal along the vertical middle of the screen: "swipe 100 500"
                // begins a touch at (100, height/2) and ends it at (500, height/2) one frame
                // later.
                float y = UnityEngine.Screen.height / 2f;
                Input.touches = new[] { new Touch { position = new Vector2(float.Parse(words[1]), y), phase = TouchPhase.Began } };
                Frame();
                Input.touches = new[] { new Touch { position = new Vector2(float.Parse(words[2]), y), phase = TouchPhase.Ended } };
                Frame();
                break;
            case "click":
                // Click calls the handler directly, and the frame after it lets the handler's
                // effects advance.
                Click(words[1]);
                Frame();
                break;
            case "wait":
                // Seconds become frames at 60 per second: "wait 0.5" gives Round(30) = 30 frames,
                // "wait 0.001" rounds to 0 and runs none, and a negative time runs none as well.
                for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0 && !Player.QuitRequested; frames--)
                    Frame();
                break;
            case "screen":
                Screen();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>
    /// An exception in a frame is reported and the session goes on; Input.Clear still runs, so a
    /// pressed key or tap never carries over into the next frame.
    /// </summary>
    static void Frame()
    {
        try
        {
            Player.Frame();
        }
        catch (Exception e)
        {
            Player.Report(e);
        }
        Input.Clear();
    }

    /// <summary>An object by its path from a root, active or not.</summary>
    static GameObject FindAny(string path)
    {
        // The first segment must name a root object, and the rest is looked up below it with
        // Transform.Find. For "Confirmation/yes", the root named Confirmation is found and then
        // its child "yes"; among roots of the same name, the first that yields a match wins, and
        // null means no match.
        string[] parts = path.Split('/');
        foreach (GameObject go in Player.AllObjects())
        {
            if (go.transform.parent != null || go.name != parts[0])
                continue;
            Transform found = parts.Length > 1 ? go.transform.Find(string.Join("/", parts.Skip(1))) : go.transform;
            if (found != null)
                return found.gameObject;
        }
        return null;
    }

    static void Click(string path)
    {
        // Refusals are checked in the order below and only the first one found is printed; a
        // missing object leaves both button and toggle null, so go is known to be non-null in the
        // later checks.
        GameObject go = FindAny(path);
        Button button = go != null ? go.GetComponent<Button>() : null;
        Toggle toggle = go != null ? go.GetComponent<Toggle>() : null;
        GraphicRaycaster raycaster = null;
        // Takes the nearest GraphicRaycaster on the object or any ancestor; Scene gives one to
        // each settings submenu.
        for (Transform t = go != null ? go.transform : null; t != null && raycaster == null; t = t.parent)
            raycaster = t.GetComponent<GraphicRaycaster>();
        if (button == null && toggle == null)
            Console.WriteLine("no button or toggle at " + path);
        else if (!go.activeInHierarchy)
            Console.WriteLine(path + " is not active");
        else if (!Drawn(go))
            Console.WriteLine(path + " is not on screen");
        else if (button != null && (!button.interactable || !button.enabled))
            Console.WriteLine(path + " is not interactable");
        else if (raycaster != null && !raycaster.enabled)
            Console.WriteLine(path + " takes no input while its menu animates");
        else
        {
            try
            {
                // A button takes precedence over a toggle on the same object, and a toggle is
                // flipped rather than invoked.
                if (button != null)
                    button.onClick.Invoke();
                else
                    toggle.isOn = !toggle.isOn;
            }
            catch (Exception e)
            {
                // An exception in a handler is reported instead of ending the session.
                Player.Report(e);
            }
        }
    }

    /// <summary>What would be drawn: texts, buttons, toggles, images and animator states of the
    /// active objects, and during a round the items and the tray.</summary>
    static void Screen()
    {
        // Prints every active root's tree first, then, only during a round, the tray and the
        // falling items.
        foreach (GameObject go in Player.AllObjects())
            if (go.transform.parent == null && go.activeInHierarchy)
                Draw(go, go.name);
        Game game = Game.GetInstance();
        // With no Game instance, or with the round over, only the UI is printed.
        if (game == null || !game.alive)
            return;
        Stack stack = game.character.stack;
        Console.WriteLine("tray: column " + stack.column + ", stack [" + string.Join(", ", stack.items.Select(i => i.name)) + "]");
        // Items with a parent or with isActive false are not printed; heights are shown to one
        // decimal.
        foreach (Item item in Item.enabledItems)
            if (item.transform.parent == null && item.isActive)
                Console.WriteLine("falling: " + item.name + " column " + item.column + " height " + item.transform.position.y.ToString("0.0"));
    }

    /// <summary>False under a disabled canvas or an animator whose state leaves it off screen.</summary>
    static bool Drawn(GameObject go)
    {
        // Walks from the object up to its root; one animator in a hidden state or one disabled
        // canvas anywhere on that chain hides the object, while an animator with no state counts
        // as shown.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Animator animator = t.GetComponent<Animator>();
            Canvas canvas = t.GetComponent<Canvas>();
            if ((animator != null && animator.state != null && hiddenStates.Contains(animator.state)) || (canvas != null && !canvas.enabled))
                return false;
        }
        return true;
    }

    static void Draw(GameObject go, string path)
    {
        Animator animator = go.GetComponent<Animator>();
        // The animator state is printed before the Drawn check, so a hidden menu still reports
        // which state it is in.
        if (animator != null && animator.state != null)
            Console.WriteLine("animator " + path + ": " + animator.state);
        // Returning here also skips every descendant, so nothing under a hidden object is printed.
        if (!Drawn(go))
            return;
        Text text = go.GetComponent<Text>();
        // Newlines are shown as " / " to keep each entry on one line.
        if (text != null && text.enabled && text.text.Length > 0)
            Console.WriteLine("text " + path + ": " + text.text.Replace("\n", " / "));
        Button button = go.GetComponent<Button>();
        if (button != null)
            Console.WriteLine("button " + path + (button.interactable && button.enabled ? "" : " (not interactable)"));
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
            Console.WriteLine("toggle " + path + ": " + (toggle.isOn ? "on" : "off"));
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
            Console.WriteLine("image " + path + ": " + image.sprite.name + (image.alpha < 1f ? " (dimmed)" : ""));
        // Only children with activeSelf are visited; paths grow by "/name" from the root's name,
        // the same form that FindAny and the click command take.
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf)
                Draw(child.gameObject, path + "/" + child.name);
    }
}
