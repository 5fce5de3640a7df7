/*
 * Plays the game end to end through HostProcess. Each test types a script of wait, click, press,
 * tap, swipe and screen commands into a new run of the start program, then reads everything it
 * printed. Screens cuts that output into the blocks printed after each screen command, and Number
 * reads an integer shown at a text path, so screens[i] is the i-th screen the script asked for.
 * Tests that reuse one data folder launch the program twice, checking what PlayerPrefs and the
 * files left in that folder carry from one launch to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Each job of the game, run from the start program on typed commands.</summary>
public class JobTests
{
    /// <summary>
    /// A fresh data folder opens on the privacy and terms prompt, so scripts that need the main
    /// menu start with this: wait for the prompt, accept it, and give the menu time to come in.
    /// </summary>
    static readonly string[] PastPrompt = { "wait 1", "click PPToUPrompt/accept", "wait 2" };

    /// <summary>What each `screen` command printed, in order.</summary>
    static List<string> Screens(string output)
    {
        // The program echoes each command after "> " at the start of a line, so splitting there
        // gives one block per command; the filter keeps only screen blocks and drops the text
        // printed before the first command.
        return Regex.Split(output, "^> ", RegexOptions.Multiline).Where(b => b.StartsWith("screen")).ToList();
    }

    static int Number(string screen, string path)
    {
        // When the path's text is missing or not a number, Groups[1].Value is empty and int.Parse
        // throws, so the test fails at this call.
        return int.Parse(Regex.Match(screen, "text " + path + ": (\\d+)").Groups[1].Value);
    }

    static string[] Commands(params string[][] parts)
    {
        // Joins script pieces, such as PastPrompt followed by a test's own commands, into the
        // single command array that Run takes.
        return parts.SelectMany(p => p).ToArray();
    }

    [Fact]
    public void Start_loads_shows_the_prompt_once_and_enables_the_menu()
    {
        string data = HostProcess.NewDataFolder();
        // The script looks at the prompt, presses Escape to raise the confirmation, then opens the
        // privacy and terms pages. It closes them once with the web view's back button and once
        // with Escape, and finally accepts.
        string output = HostProcess.Run(data, "wait 1", "screen", "press Escape", "wait 0.5", "screen", "click PPToUPrompt/privacy", "wait 0.5",
            "click WebView(Clone)/back", "wait 0.5", "click PPToUPrompt/terms", "wait 0.5", "press Escape", "wait 0.5", "click PPToUPrompt/accept",
            "wait 2", "screen");

        List<string> screens = Screens(output);
        Assert.Contains("movie: splash_studio.mp4", output);
        Assert.Contains("upsight: requestAppOpen()", output);
        Assert.Contains("sound: main_menu", output);
        Assert.Contains("animator PPToUPrompt: pptou_in", screens[0]);
        Assert.Contains("button MainMenu/Play\n", screens[0]);
        Assert.Contains("text MainMenu/PrivacyPolicyButton/Text: Privacy Policy", screens[0]);
        Assert.Contains("animator Confirmation: confirmation_idle", screens[1]);
        // Both pages are the same privacy.html inside the data folder, told apart by their
        // fragment; the two closings are expected to print one hideWebView each.
        Assert.Contains("showWebView(" + Path.Combine(data, "privacy.html#privacy") + ", True", output);
        Assert.Contains("showWebView(" + Path.Combine(data, "privacy.html#terms") + ", True", output);
        Assert.Equal(2, Regex.Matches(output, "android: hideWebView").Count);
        Assert.DoesNotContain("PPToUPrompt", screens[2]);
        Assert.DoesNotContain("MissingString", output);
        // After this first run, these three files are expected in the data folder.
        foreach (string cached in new[] { "recipes.csv", "patterns.csv", "english.txt" })
            Assert.True(File.Exists(Path.Combine(data, cached)), cached);

        // A second launch on the same folder must not show the prompt again, so accepting it is
        // kept between runs.
        Assert.DoesNotContain("PPToUPrompt", Screens(HostProcess.Run(data, "wait 1", "screen"))[0]);
    }

    [Fact]
    public void A_round_stacks_what_the_tray_catches_and_closes_a_burger()
    {
        // The tutorial is up three seconds after Play. Eleven seconds later the first burger has
        // closed. A tap at 100,600 and a LeftArrow should then leave the tray in column 0.
        string output = HostProcess.Run(HostProcess.NewDataFolder(), Commands(PastPrompt, new[] { "click MainMenu/Play", "wait 3", "screen",
            "wait 11", "screen", "tap 100 600", "wait 0.5", "press LeftArrow", "wait 0.5", "screen" }));

        List<string> screens = Screens(output);
        Assert.Contains("animator Tutorial: tutorial_in", screens[0]);
        Assert.Contains("text BurgerClose/burger_name: Brown Burger", screens[1]);
        Assert.Contains("text HUD/burgers: x1", screens[1]);
        // Seed 1 makes the round repeat exactly, so the score after the first closed burger can be
        // checked as a fixed number.
        Assert.Equal(40 + 100 + 150, Number(screens[1], "HUD/score"));
        Assert.Contains("tray: column 0", screens[2]);
    }

    [Fact]
    public void A_lost_round_lists_its_unlocks_shows_the_breakdown_and_plays_again()
    {
        string data = HostProcess.NewDataFolder();
        // After 30 seconds, a LeftArrow and five more seconds end the round on the new-recipes
        // list. Escape moves on to the lose popup, play starts a second round, and after another
        // LeftArrow and six seconds home returns to the menu.
        string output = HostProcess.Run(data, Commands(PastPrompt, new[] { "click MainMenu/Play", "wait 30", "press LeftArrow", "wait 5",
            "screen", "press Escape", "wait 1", "screen", "click LosePopup/play", "wait 2", "screen", "press LeftArrow", "wait 6",
            "click LosePopup/home", "wait 1", "screen" }));

        List<string> screens = Screens(output);
        Assert.Contains("text Recipes/recipes_container/recipes_container/recipes_title: New Recipes!", screens[0]);
        int total = Number(screens[1], "LosePopup/lose_bg/scores/total_score");
        Assert.True(total > 0);
        // On a fresh folder the total must equal both the sum of the four breakdown lines and the
        // high score shown beside them.
        Assert.Equal(total, new[] { "items", "burgers", "recipes", "combos" }.Sum(s => Number(screens[1], "LosePopup/lose_bg/scores/" + s + "_score")));
        Assert.Equal(total, Number(screens[1], "LosePopup/lose_bg/hiscore_bg/hiscore_score"));
        // The search covers only output after the play click, so the ad request belongs to the
        // replay and not to start-up.
        Assert.Contains("android: requestAds()", output.Substring(output.IndexOf("> click LosePopup/play")));
        Assert.Contains("text HUD/score: 0", screens[2]);
        Assert.Contains("falling: ", screens[2]);
        Assert.Contains("animator MainMenu: MainMenuIn", screens[3]);
        // BS is expected to hold the popup's total and BHS the number after "Burgers x", both
        // already in PlayerPrefs.json by the time the process has ended.
        string saved = File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"));
        Assert.Contains("\"BS\":" + total, saved);
        Assert.Contains("\"BHS\":" + Regex.Match(screens[1], "Burgers x(\\d+)").Groups[1].Value, saved);
    }

    [Fact]
    public void Pause_stops_the_round_browses_recipes_and_resumes_retries_or_goes_home()
    {
        // P pauses after 12 seconds, and RightArrow pages the recipe list while paused. Escape
        // resumes the round, and the HUD pause button followed by retry restarts it. Escape then
        // pauses again, and home leaves for the menu.
        string output = HostProcess.Run(HostProcess.NewDataFolder(), Commands(PastPrompt, new[] { "click MainMenu/Play", "wait 12", "press P",
            "wait 1", "screen", "wait 2", "press RightArrow", "wait 0.5", "screen", "press Escape", "wait 1", "screen", "click HUD/background/pause",
            "wait 1", "click Pause/pause_container/btn_retry", "wait 1", "screen", "press Escape", "wait 1", "click Pause/pause_container/btn_home",
            "wait 1", "screen" }));

        List<string> screens = Screens(output);
        Assert.Contains("text Pause/pause_container/title: PAUSE", screens[0]);
        Assert.Contains("text Pause/pause_container/recipes_container/recipes/name: Brown Burger", screens[0]);
        Assert.Contains("text Pause/pause_container/recipes_container/recipes/name: Green Burger", screens[1]);
        // The falling line must read the same two seconds later, which shows that nothing moves
        // while the round is paused.
        string falling = Regex.Match(screens[0], "falling: .*").Value;
        Assert.Contains(falling, screens[1]);
        Assert.DoesNotContain("Pause/", screens[2]);
        // The stack outlives the pause and the resume, while retry is expected to empty it and put
        // the score at 0 and the tray in column 1.
        Assert.Contains("stack [Patty, Cheese", screens[0]);
        Assert.Contains("stack [Patty, Cheese", screens[2]);
        Assert.Contains("tray: column 1, stack []", screens[3]);
        Assert.Contains("text HUD/score: 0", screens[3]);
        Assert.Contains("animator MainMenu: MainMenuIn", screens[4]);
    }

    [Fact]
    public void The_recipe_book_browses_every_recipe_and_closes_back_to_the_menu()
    {
        // The book opens on Brown Burger, btn_left is expected to show Buggy Burger, and a swipe
        // then shows Sweet Burger. ExitButton, and in a second visit Escape, each return to the
        // main menu.
        string output = HostProcess.Run(HostProcess.NewDataFolder(), Commands(PastPrompt, new[] { "click MainMenu/Recipes", "wait 1", "screen",
            "click Pause/pause_container/recipes_container/btn_left", "wait 0.5", "screen", "swipe 300 500", "wait 0.5", "screen",
            "click Pause/pause_container/ExitButton", "wait 1", "screen", "click MainMenu/Recipes", "wait 1", "press Escape", "wait 1", "screen" }));

        List<string> screens = Screens(output);
        Assert.Contains("text Pause/pause_container/title: BURGER MENU", screens[0]);
        Assert.Contains("recipes/name: Brown Burger", screens[0]);
        Assert.Contains("recipes/name: Buggy Burger", screens[1]);
        // On a fresh folder Buggy Burger is shown locked, with its 800-point condition and a
        // dimmed image.
        Assert.Contains("recipes/condition: Unlocks at 800 points", screens[1]);
        Assert.Contains("recipes/score: Locked", screens[1]);
        Assert.Contains("recipes/image: buggy_burger (dimmed)", screens[1]);
        Assert.Contains("recipes/name: Sweet Burger", screens[2]);
        // Both ways of closing the book must leave no Pause objects on screen and bring back the
        // Play button.
        foreach (string screen in new[] { screens[3], screens[4] })
        {
            Assert.DoesNotContain("Pause/", screen);
            Assert.Contains("button MainMenu/Play\n", screen);
        }
    }

    [Fact]
    public void The_settings_menu_goes_through_its_submenus_and_back()
    {
        // The first back click, 0.6 s after opening, is expected to be refused as not
        // interactable. The script then visits Help, Credits, the sound switch and Languages, and
        // picks French. It opens Rate and Privacy, cancels one Reset with Escape and confirms
        // another, and finally reopens Settings.
        string output = HostProcess.Run(HostProcess.NewDataFolder(), Commands(PastPrompt, new[] { "click MainMenu/Settings", "wait 0.6",
            "click LORVORIX/Header/btn_back", "wait 1", "screen", "click LORVORIX/Main/Help", "wait 1", "screen", "press Escape", "wait 1",
            "click LORVORIX/Main/Credits", "wait 1", "screen", "click LORVORIX/Header/btn_back", "wait 1", "click LORVORIX/Main/Settings", "wait 1",
            "click LORVORIX/Settings/Sound", "screen", "click LORVORIX/Settings/Languages", "wait 1", "screen", "click LORVORIX/Languages/french",
            "wait 1", "click LORVORIX/Main/Rate", "click LORVORIX/Main/Privacy", "wait 0.5", "press Escape", "wait 1", "click LORVORIX/Main/Settings",
            "wait 1", "click LORVORIX/Settings/Reset", "wait 0.5", "press Escape", "wait 0.5", "screen", "click LORVORIX/Settings/Reset",
            "wait 0.5", "click Confirmation/yes", "wait 1", "screen", "click MainMenu/Settings", "wait 1", "screen" }));

        List<string> screens = Screens(output);
        Assert.Contains("LORVORIX/Header/btn_back is not interactable", output);
        Assert.Contains("text LORVORIX/Main/Help/Text: Help", screens[0]);
        Assert.Contains("text LORVORIX/Main/Legal: All rights reserved.", screens[0]);
        // This build's settings are expected to offer no Achievements entry.
        Assert.DoesNotContain("Achievements", screens[0]);
        Assert.Contains("text LORVORIX/Help/help3/Text: Keep away from the firecrackers", screens[1]);
        Assert.Contains("animator LORVORIX/Credits/scroll: cnmenu_credits_scroll", screens[2]);
        Assert.Contains("text LORVORIX/Settings/Sound/Text: ENABLE SOUND & MUSIC", screens[3]);
        Assert.Contains("text LORVORIX/Languages/french/Text: Français", screens[4]);
        Assert.Contains("open url: https://store.example.com/rate", output);
        Assert.Contains("privacy.html#privacy, True", output);
        // Escape on the Reset confirmation keeps the Settings subscreen. Yes returns to the main
        // menu, and Settings opened afterwards starts again on its Main page.
        Assert.Contains("animator LORVORIX/Settings: cnmenu_subscreen_in", screens[5]);
        Assert.Contains("animator MainMenu: MainMenuIn", screens[6]);
        Assert.Contains("button LORVORIX/Main/Help", screens[7]);
    }

    [Fact]
    public void The_main_menu_keeps_the_sound_setting_shows_privacy_and_asks_before_quitting()
    {
        string data = HostProcess.NewDataFolder();
        string output = HostProcess.Run(data, Commands(PastPrompt, new[] { "click MainMenu/Sound", "click MainMenu/MoreGames",
            "click MainMenu/PrivacyPolicyButton", "wait 1", "click WebView(Clone)/back", "wait 1", "screen", "press Escape", "wait 0.5", "screen",
            "click Confirmation/no", "wait 0.5", "press Escape", "wait 0.5", "press Escape", "wait 0.5", "screen" }));

        List<string> screens = Screens(output);
        // Everything after the Sound click runs muted: More Games still opens its store URL, but
        // no sound line may be printed.
        string muted = output.Substring(output.IndexOf("> click MainMenu/Sound"));
        Assert.Contains("open url: https://store.example.com/more-games", muted);
        Assert.DoesNotContain("sound: ", muted);
        Assert.Contains("privacy.html#privacy, True", output);
        Assert.Contains("button MainMenu/Play\n", screens[0]);
        Assert.Contains("toggle MainMenu/Sound: off", screens[0]);
        // Escape on the menu asks before leaving, and no closes the dialog. Of the next two
        // Escapes, the second is expected to leave the dialog animating out.
        Assert.Contains("text Confirmation/confirmation_text: Are you sure you want to leave the game?", screens[1]);
        Assert.Contains("animator Confirmation: confirmation_out", screens[2]);

        // A second launch on the same folder still shows sound off. Clicking the toggle brings the
        // menu music back, and Escape then yes ends the program, so the final screen command never
        // prints and only one screen appears.
        output = HostProcess.Run(data, "wait 1", "screen", "click MainMenu/Sound", "press Escape", "wait 0.5", "click Confirmation/yes", "wait 1", "screen");
        Assert.Contains("toggle MainMenu/Sound: off", Screens(output)[0]);
        Assert.Contains("sound: main_menu", output.Substring(output.IndexOf("> click MainMenu/Sound")));
        Assert.Single(Screens(output));
    }

    [Fact]
    public void Progress_is_kept_across_launches_until_reset()
    {
        string data = HostProcess.NewDataFolder();
        // The first launch loses a round so that a best score is saved for the second launch to
        // read back.
        string first = HostProcess.Run(data, Commands(PastPrompt, new[] { "click MainMenu/Play", "wait 30", "press LeftArrow", "wait 5",
            "press Escape", "wait 1", "screen" }));
        int best = Number(Screens(first)[0], "LosePopup/lose_bg/hiscore_bg/hiscore_score");

        // In the second launch, two RightArrows in the book reach Chicken and Eggs with a
        // 250-point score. A quick lost round must show the first launch's best, and after Reset
        // the same page shows its unlock condition again.
        string second = HostProcess.Run(data, "wait 1", "click MainMenu/Recipes", "wait 1", "press RightArrow", "wait 0.5", "press RightArrow",
            "wait 0.5", "screen", "press Escape", "wait 1", "click MainMenu/Play", "wait 3", "press LeftArrow", "wait 10", "screen",
            "click LosePopup/home", "wait 1", "click MainMenu/Settings", "wait 1", "click LORVORIX/Main/Settings", "wait 1",
            "click LORVORIX/Settings/Reset", "click Confirmation/yes", "wait 1", "click MainMenu/Recipes", "wait 1", "press RightArrow", "wait 0.5",
            "press RightArrow", "wait 0.5", "screen");

        List<string> screens = Screens(second);
        Assert.Contains("recipes/name: Chicken and Eggs", screens[0]);
        Assert.Contains("recipes/score: 250 points", screens[0]);
        Assert.Equal(best, Number(screens[1], "LosePopup/lose_bg/hiscore_bg/hiscore_score"));
        Assert.Contains("recipes/condition: Unlocks at 150 points", screens[2]);
        // Reset is expected to write BS back as 0 in the saved prefs file.
        Assert.Contains("\"BS\":0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
    }
}
