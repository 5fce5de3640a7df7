/*
 * Exercises start-up and menu behaviour against the one scene that the "scene" collection shares.
 * It covers config and locale fallbacks, loader time-outs, the recipe card and unlock popups,
 * swipe browsing, pause exits, sound and the web view. Tests drive the game with
 * SceneFixture.Frames and by filling Input's touches, keysDown and keysUp, then read component
 * state and label text. The scene outlives each test, so tests that swap shared state, such as
 * ResourceLoader.instance or Console.Out, put it back, and round-based tests begin with NewRound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules the start, the menus, the recipe card and the sound rest on.</summary>
[Collection("scene")]
public class MenuRuleTests
{
    /// <summary>
    /// xUnit hands this same fixture to every class in the "scene" collection, so whatever a test
    /// leaves behind is seen by the next one.
    /// </summary>
    readonly SceneFixture scene;

    public MenuRuleTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void A_config_comes_from_the_download_else_the_cache_else_the_built_in_copy()
    {
        // A fresh name per run matters because the cache lives in persistentDataPath under this
        // same name, so an earlier run's cache could answer in place of the download.
        string name = "config-" + Guid.NewGuid().ToString("N") + ".csv";
        string server = HostProcess.NewDataFolder();
        Directory.CreateDirectory(server);
        File.WriteAllText(Path.Combine(server, name), "downloaded");
        GameObject holder = new GameObject("loading");
        holder.SetActive(false);
        Initialization initialization = holder.AddComponent<Initialization>();
        TextAsset builtIn = (TextAsset)Resources.Load("recipes");
        string parsed = null;
        // The URL becomes a WWW, the parsed text lands in parsed, the recipes asset is the last
        // fallback, and timeOut is passed through as given.
        Action<string, bool> load = (url, timeOut) =>
            initialization.HandlePatternGeneratorFileLoad(new WWW(url), text => parsed = text, builtIn, timeOut);

        load(Path.Combine(server, name), false);
        Assert.Equal("downloaded", parsed);
        // When the download is missing, the text that the first load left in the cache is used.
        load(Path.Combine(server, "gone", name), false);
        Assert.Equal("downloaded", parsed);
        load(Path.Combine(server, name), true);
        Assert.Equal("downloaded", parsed);
        // An HTML error page is refused whatever the case of its doctype, so the cached text still
        // wins.
        File.WriteAllText(Path.Combine(server, name), "<!DOCTYPE HTML><html>a server error page</html>");
        load(Path.Combine(server, name), false);
        Assert.Equal("downloaded", parsed);
        File.WriteAllText(Path.Combine(server, name), "<!doctype html><html>a server error page</html>");
        load(Path.Combine(server, name), false);
        Assert.Equal("downloaded", parsed);
        // With neither a download nor a cache file, the built-in asset's text is the answer.
        File.Delete(Path.Combine(Application.persistentDataPath, name));
        load(Path.Combine(server, "gone", name), false);
        Assert.Equal(builtIn.text, parsed);
        Object.Destroy(holder);

        // Locale's private static table is emptied so the assertion checks what HandleLocaleLoad
        // leaves after it is handed an error page as the English file: the real string, not the
        // page.
        File.WriteAllText(Path.Combine(server, "english.txt"), "<!doctype html><html>a server error page</html>");
        ((Dictionary<int, string>)typeof(Locale).GetField("strings", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        typeof(MelberexLocale).GetMethod("HandleLocaleLoad", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { new WWW(Path.Combine(server, "english.txt")), false });
        Assert.Equal("New Recipes!", Locale.GetString(LocaleIds.unlocked));
    }

    [Fact]
    public void A_load_that_makes_no_progress_times_out_after_its_time_limit()
    {
        // The scene's loader is kept so it can be put back as ResourceLoader.instance at the end.
        ResourceLoader sceneLoader = ResourceLoader.instance;
        GameObject holder = new GameObject("loader");
        ResourceLoader loader = holder.AddComponent<ResourceLoader>();
        List<bool> answers = new List<bool>();
        // The .invalid domain never resolves, so this load never progresses, while the local file
        // after it completes in the first frame.
        loader.Load("https://config.example.invalid/recipes.csv", (www, timeOut) => answers.Add(timeOut));
        loader.Load("Resources/recipes.csv", (www, timeOut) => answers.Add(timeOut));
        SceneFixture.Frames(1);
        Assert.Equal(new[] { false }, answers);
        // The limit is counted at 60 frames a second. If TIME_OUT were 5, nothing has answered
        // after 299 frames, and the dead load has answered with timeOut true by frame 302. The
        // loader then turns itself off.
        SceneFixture.Frames((int)(loader.TIME_OUT * 60) - 2);
        Assert.Single(answers);
        SceneFixture.Frames(3);
        Assert.Equal(new[] { false, true }, answers);
        Assert.False(loader.enabled);

        answers.Clear();
        loader.Load("https://config.example.invalid/patterns.csv", (www, timeOut) => answers.Add(timeOut));
        // From inside a completion callback, the dead load is cancelled and a new load is queued.
        // The cancelled load never answers, so the only entry is the new load's false.
        loader.Load("Resources/recipes.csv", (www, timeOut) =>
        {
            loader.CancelLoad("https://config.example.invalid/patterns.csv");
            loader.Load("Resources/patterns.csv", (next, late) => answers.Add(late));
        });
        SceneFixture.Frames(2);
        Assert.Equal(new[] { false }, answers);
        Assert.False(loader.enabled);
        ResourceLoader.instance = sceneLoader;
        Object.Destroy(holder);
    }

    [Fact]
    public void The_recipe_card_wraps_both_ways_and_dims_locked_recipes_with_their_unlock_score()
    {
        // Each row reads name, prefab, unlock score, score, AND/OR type and difficulty, then the
        // items; BTL is the only locked recipe, at 9000.
        scene.UseRecipes("brown_burger,none,0,150,AND,0,Patty,Cheese\ngreen_burger,none,0,120,OR,0,Bread,Lettuce,Tomato,Pickles,Cheese\n"
            + "BTL,none,9000,300,AND,1,Bacon,Tomato,Lettuce\n");
        RecipeCard card = SceneFixture.Find<RecipeCard>("Recipes/recipes_container/recipes_container/recipes");
        // Entering shows the first recipe, with its underscore name shown in title case.
        card.Enter(RecipeBook.Instance.Recipes);
        Assert.Equal("Brown Burger", card.nameField.text);
        Assert.Equal("150 points", card.scoreField.text);
        Assert.Equal("Needs every ingredient", card.boolConditionField.text);
        Assert.Equal(1f, card.image.alpha);

        // Going back from the first recipe wraps to the last one. Fifteen frames let the change
        // finish. A locked recipe shows its unlock score where its condition would be, and it is
        // dimmed to alpha 0.3.
        card.ChangeRecipe(-1);
        SceneFixture.Frames(15);
        Assert.Equal("BTL", card.nameField.text);
        Assert.Equal("Unlocks at 9000 points", card.boolConditionField.text);
        Assert.Equal("Locked", card.scoreField.text);
        Assert.Equal(0.3f, card.image.alpha);

        // Going forward from the last recipe wraps to the first; Exit leaves the card closed for
        // later tests.
        card.ChangeRecipe(1);
        SceneFixture.Frames(15);
        Assert.Equal("Brown Burger", card.nameField.text);
        card.Exit();
    }

    [Fact]
    public void Only_a_swipe_longer_than_the_threshold_browses_right_back_and_left_on_whatever_its_finger_id()
    {
        InputHandler input = InputHandler.Instance;
        List<int> moves = new List<int>();
        InputHandler.VoidInt record = moves.Add;
        input.movedHorizontally += record;
        // Every swipe starts at x 400. A move of 80 to the right is ignored, a move of 150 to the
        // right gives -1, and a move of 150 to the left gives +1, so the threshold lies between 80
        // and 150.
        foreach (float end in new[] { 480f, 550f, 250f })
        {
            Input.touches = new[] { new Touch { position = new Vector2(400, 600), phase = TouchPhase.Began } };
            // Each touch sample needs its own PausedMode call, which reads the current
            // Input.touches.
            input.PausedMode();
            Input.touches = new[] { new Touch { position = new Vector2(end, 600), phase = TouchPhase.Ended } };
            input.PausedMode();
        }
        // The same left swipe under finger id 2 still counts.
        Input.touches = new[] { new Touch { fingerId = 2, position = new Vector2(400, 600), phase = TouchPhase.Began } };
        input.PausedMode();
        Input.touches = new[] { new Touch { fingerId = 2, position = new Vector2(250, 600), phase = TouchPhase.Ended } };
        input.PausedMode();
        Input.Clear();
        input.movedHorizontally -= record;
        Assert.Equal(new[] { -1, 1, 1 }, moves);
    }

    [Fact]
    public void Every_way_out_of_the_pause_popup_unsubscribes_its_card_from_input()
    {
        PausePopup pause = InputHandler.Instance.pausePopup;
        Animator card = pause.gameObject.FindWithPath("pause_container.recipes_container.recipes").GetComponent<Animator>();
        // Rebind resets the card's animator, so a non-null state afterwards means the left-arrow
        // press handled by PausedMode reached the card.
        Func<bool> cardFollowsInput = () =>
        {
            card.Rebind();
            Input.keysDown.Add(KeyCode.LeftArrow);
            InputHandler.Instance.PausedMode();
            Input.Clear();
            return card.state != null;
        };
        // Each pair opens the pause popup or its recipes one way and leaves by the exit button,
        // resume, home or retry.
        var exits = new (Action open, Action exit)[] { (pause.ShowRecipes, pause.HandleExitButton), (pause.Pause, pause.Resume),
            (pause.Pause, pause.HandleHomeButton), (pause.Pause, pause.HandleRetryButton) };
        foreach (var way in exits)
        {
            scene.NewRound();
            way.open();
            Assert.True(cardFollowsInput());
            way.exit();
            Assert.False(cardFollowsInput());
            // Sixty frames let the popup finish closing before the next way is tried.
            SceneFixture.Frames(60);
        }
    }

    [Fact]
    public void Sending_the_app_to_the_background_pauses_a_running_round()
    {
        scene.NewRound();
        scene.Game.GetSpawner().enabled = true;
        // Player.Call delivers OnApplicationPause(true) to the game while the spawner is on.
        Player.Call(scene.Game, "OnApplicationPause", true);
        Assert.True(scene.Game.IsPaused);
        Assert.True(InputHandler.Instance.pausePopup.gameObject.activeSelf);
        InputHandler.Instance.pausePopup.Resume();
        SceneFixture.Frames(60);
        Assert.False(scene.Game.IsPaused);
    }

    [Fact]
    public void The_next_unlock_is_the_locked_recipe_with_the_lowest_unlock_score()
    {
        // The locked recipes unlock at 900, 400 and 400, so the next unlock is at 400. BTL and
        // buggy_burger tie there, and BTL, the earlier row, is shown.
        scene.UseRecipes("brown_burger,none,0,150,AND,0,Patty,Cheese\nsweet_burger,none,900,50,AND,0,Cheese\n"
            + "BTL,none,400,300,AND,1,Bacon,Tomato,Lettuce\nbuggy_burger,none,400,500,AND,2,Cockroach,Spider\n");
        SceneFixture.Find<RecipesUnlock>("Recipes").EnterNextUnlock();
        Assert.Equal("Next Recipe", SceneFixture.Find<Text>("Recipes/recipes_container/recipes_container/recipes_title").text);
        Assert.Equal("BTL", SceneFixture.Find<Text>("Recipes/recipes_container/recipes_container/recipes/name").text);
        SceneFixture.Find<RecipeCard>("Recipes/recipes_container/recipes_container/recipes").Exit();
    }

    [Fact]
    public void The_new_unlocks_popup_hides_the_arrows_for_one_recipe_and_shows_them_again_for_several()
    {
        scene.UseRecipes("brown_burger,none,0,150,AND,0,Patty,Cheese\nsweet_burger,none,900,50,AND,0,Cheese\n");
        RecipesUnlock popup = SceneFixture.Find<RecipesUnlock>("Recipes");
        Button left = SceneFixture.Find<Button>("Recipes/btn_left");
        // With only one recipe just unlocked there is nothing to browse, so the left arrow is
        // hidden.
        RecipeBook.Instance.justUnlocked.Add(RecipeBook.Instance.Recipes[1]);
        popup.EnterNewUnlocks();
        Assert.False(left.gameObject.activeSelf);

        // Adding the whole book gives several entries, and the arrow returns with both its Button
        // and its Image enabled.
        RecipeBook.Instance.justUnlocked.AddRange(RecipeBook.Instance.Recipes);
        popup.EnterNewUnlocks();
        Assert.True(left.gameObject.activeSelf && left.enabled);
        Assert.True(left.GetComponent<Image>().enabled);
        popup.HandlePlayButton();
        scene.NewRound();
    }

    [Fact]
    public void The_sound_test_object_plays_its_event_on_s_beside_the_game_s_own_sound_table()
    {
        // A bare holder with its own AudioSource is enough: one frame with S down plays clip e1.
        GameObject holder = new GameObject("gamesound");
        AudioSource source = holder.AddComponent<AudioSource>();
        holder.AddComponent<gamesound>();
        Input.keysDown.Add(KeyCode.S);
        SceneFixture.Frames(1);
        Assert.True(source.isPlaying);
        Assert.Equal("e1", source.clip.name);
        Object.Destroy(holder);
    }

    [Fact]
    public void The_sound_manager_recycles_finished_sources_and_mutes_pauses_and_resumes_its_music()
    {
        GameObject holder = new GameObject("sound");
        SoundManager sound = holder.AddComponent<SoundManager>();
        Func<int> sources = () => Player.All<AudioSource>().Count(s => s.gameObject == holder);
        AudioSource music = holder.GetComponent<AudioSource>();
        SoundEvent delayed = new SoundEvent(false, 0.5f, 1f, 1f) { soundClips = { new SoundClip((AudioClip)Resources.Load("Sounds/item"), 1) } };

        // Two overlapping plays need a source each, which makes three sources with the music
        // source.
        sound.PlayEvent(SoundEventId.ITEM);
        sound.PlayEvent(SoundEventId.ITEM);
        Assert.Equal(3, sources());
        SceneFixture.Frames(1);
        // The delayed event plus two more plays twenty frames later raise the count only to four,
        // so a finished source was reused. Forty frames on, three plays still fit in those four.
        sound.PlayEvent(delayed);
        SceneFixture.Frames(20);
        sound.PlayEvent(SoundEventId.ITEM);
        sound.PlayEvent(SoundEventId.ITEM);
        Assert.Equal(4, sources());
        SceneFixture.Frames(40);
        for (int i = 0; i < 3; i++)
            sound.PlayEvent(SoundEventId.ITEM);
        Assert.Equal(4, sources());

        // Pause stops the music, and PlayMusic while paused does not restart it; only Resume does.
        sound.PlayMusic(SoundEventId.MAIN_MENU);
        sound.Pause();
        Assert.False(music.isPlaying);
        sound.PlayMusic(SoundEventId.MAIN_MENU);
        Assert.False(music.isPlaying);
        sound.Resume();
        Assert.True(music.isPlaying);
        // While muted, the music stops and an event play adds no source. After toggling back, the
        // next play needs a fifth source.
        sound.Toggle();
        Assert.False(music.isPlaying);
        sound.PlayEvent(SoundEventId.ITEM);
        Assert.Equal(4, sources());
        sound.Toggle();
        Assert.True(music.isPlaying);
        sound.PlayEvent(SoundEventId.ITEM);
        Assert.Equal(5, sources());
        Assert.False(PlayerPrefsX.GetBool(PlayerPrefsKey.SOUND, true));
        Object.Destroy(holder);
    }

    [Fact]
    public void The_confirmation_ignores_the_escape_that_opened_it_then_cancels_on_the_next()
    {
        InputHandler.Instance.SetDisabledMode();
        bool cancelled = false;
        Confirmation.Enter("Warning", "Sure?", () => { }, () => cancelled = true);
        // The Escape released in the frame the confirmation opened is ignored, so the confirmation
        // stays up and cancel has not run.
        Input.keysUp.Add(KeyCode.Escape);
        SceneFixture.Frames(1);
        Assert.True(Confirmation.onScreen());
        Assert.False(cancelled);
        Input.keysUp.Add(KeyCode.Escape);
        SceneFixture.Frames(1);
        Assert.True(cancelled);
        Assert.False(Confirmation.onScreen());
    }

    [Fact]
    public void The_web_view_shows_the_cached_page_at_its_anchor_and_closes_a_load_or_a_shown_page()
    {
        // Web-view calls appear as "android: ..." console lines, so the console is captured here
        // and restored afterwards.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        WebView view = Object.Instantiate(PausePopup.mainMenu.webViewPrefab).GetComponent<WebView>();
        List<GameObject> closed = new List<GameObject>();
        view.onBack = closed.Add;

        // Closing before the load finishes means showWebView is never printed.
        view.LoadCacheAndShow("Resources/privacy.html", "terms");
        view.Close();
        SceneFixture.Frames(2);
        Assert.DoesNotContain("showWebView", printed.ToString());
        // A page with no cached file is written to persistentDataPath from the view's htmlAsset
        // and shown with #anchor and flag True. The external page is shown with flag False.
        view.LoadCacheAndShow("Resources/no-such-page.html", "terms");
        SceneFixture.Frames(1);
        view.Close();
        view.ShowExternalWeb("https://help.example.com/faq", "");
        Console.SetOut(console);

        string cached = Path.Combine(Application.persistentDataPath, "no-such-page.html");
        Assert.Equal(view.htmlAsset.text, File.ReadAllText(cached));
        Assert.Contains("android: showWebView(" + cached + "#terms, True", printed.ToString());
        Assert.Contains("android: hideWebView()", printed.ToString());
        Assert.Contains("android: showWebView(https://help.example.com/faq, False", printed.ToString());
        Assert.Equal(new[] { view.gameObject, view.gameObject }, closed);
        Object.Destroy(view.gameObject);
    }
}
