// The start's stand-in for the game's Unity scene and prefabs: it builds the objects the scripts
// look up, sets their inspector values, wires the buttons, registers the animation events that the
// clips would send, and activates everything in an order that satisfies the scripts' Awake lookups.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code. Prefabs go under an inactive holder, every scene root is created
/// inactive and gets its components, fields and listeners, and the last step of Build activates the
/// roots in one list. Scripts therefore see their fields already set when they first wake.
/// </summary>
public static class Scene
{
    /// <summary>
    /// A root is created inactive and stays so until the activation list at the end of Build,
    /// unless that list omits it.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The child is parented before its flag is set, so under an inactive root it stays inactive in
    /// the hierarchy until the root is activated; pass active false for objects that must stay
    /// hidden even then.
    /// </summary>
    static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A child object holding only a Text; the text defaults to empty, and Screen prints nothing
    /// for empty text.
    /// </summary>
    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The listener is attached here, so the click command aimed at this object's path invokes
    /// exactly this handler.
    /// </summary>
    static Button Btn(Transform parent, string name, UnityAction onClick)
    {
        Button button = Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Each event is (state, seconds after Play, method); a method starting with '&gt;'
    /// names the state the clip goes on to when it ends.</summary>
    static Animator Anim(GameObject go, string defaultState, params (string state, float seconds, string method)[] events)
    {
        Animator animator = go.AddComponent<Animator>();
        animator.defaultState = defaultState;
        foreach (var e in events)
            animator.AddEvent(e.state, e.seconds, e.method);
        return animator;
    }

    /// <summary>
    /// The card is an object named "recipes"; both slide states call RefreshRecipeContent 0.2 s
    /// after they start.
    /// </summary>
    static RecipeCard Card(Transform parent)
    {
        GameObject go = Child(parent, "recipes");
        RecipeCard card = go.AddComponent<RecipeCard>();
        Anim(go, null, ("recipe_left", 0.2f, "RefreshRecipeContent"), ("recipe_right", 0.2f, "RefreshRecipeContent"));
        card.nameField = Label(go.transform, "name");
        card.boolConditionField = Label(go.transform, "condition");
        card.scoreField = Label(go.transform, "score");
        card.image = Child(go.transform, "image").AddComponent<Image>();
        return card;
    }

    static Button[] Arrows(Transform parent, RecipeCard card)
    {
        // The left arrow moves the card by -1 and the right by +1, each bound to the card that is
        // passed in.
        Button left = Btn(parent, "btn_left", () => card.ChangeRecipe(-1)), right = Btn(parent, "btn_right", () => card.ChangeRecipe(1));
        left.gameObject.AddComponent<Image>();
        right.gameObject.AddComponent<Image>();
        return new[] { left, right };
    }

    public static void Build()
    {
        // Both assets are shared: url goes to the main menu, the settings root, the prompt and
        // Initialization, and itemConfig goes to the item prefab and Initialization.
        URL url = (URL)Resources.Load("config/URL");
        ItemConfig itemConfig = (ItemConfig)Resources.Load("config/itemConfig");

        // Prefabs live under an inactive holder, so they never wake, update or turn up in Find.
        Transform prefabs = Root("Prefabs").transform;

        // The pooled item template, with its bounce, scale, explosion and rotation tuning set
        // here.
        GameObject itemPrefab = Child(prefabs, "Item");
        Item item = itemPrefab.AddComponent<Item>();
        item.itemConfig = itemConfig;
        item.bounceLimit = 0.3f;
        item.bounceVelocity = 6f;
        item.scaleVelocity = 3f;
        item.minExplosionForce = 2f;
        item.maxExplosionForce = 6f;
        item.rotateForce = 90f;
        item.fallRotationY = 10f;
        itemPrefab.AddComponent<Rigidbody2D>();
        itemPrefab.AddComponent<BoxCollider2D>();
        // Every item copy carries a grab and a combo particle child.
        foreach (string particles in new[] { "grab_particles", "combo_particles" })
        {
            GameObject p = Child(itemPrefab.transform, particles);
            p.AddComponent<ParticleSystem>();
            p.AddComponent<Renderer>();
        }
        // One model prefab is made for each non-Combo definition, with a fuse particle only on Bad
        // ones, and the model is written back onto the shared definition in itemConfig.
        foreach (ItemDefinition definition in itemConfig.items)
        {
            if (definition.type == Type.Combo)
                continue;
            GameObject model = Child(prefabs, definition.name);
            Child(model.transform, "mesh").AddComponent<Renderer>();
            if (definition.type == Type.Bad)
                Child(model.transform, "fuse").AddComponent<ParticleSystem>();
            definition.model = model;
        }

        GameObject labelPrefab = Child(prefabs, "PointsLabelParent");
        PointsLabelParent labelParent = labelPrefab.AddComponent<PointsLabelParent>();
        GameObject label = Child(labelPrefab.transform, "PointsLabel");
        label.AddComponent<PointsLabel>();
        // The score label calls Recycle 0.8 s into itemScore_in.
        Anim(label, null, ("itemScore_in", 0.8f, "Recycle"));
        labelParent.textField = label.AddComponent<Text>();

        GameObject limitPrefab = Child(prefabs, "LimitBar");
        // The limit bar's Image, not its object, is what Game receives as limitPrefab.
        Image limitImage = limitPrefab.AddComponent<Image>();
        limitPrefab.AddComponent<Animator>();

        // Game is given this Business component on the prefab holder, which stays inactive.
        Business business = Child(prefabs, "Business").AddComponent<Business>();

        GameObject introPrefab = Child(prefabs, "Intro");
        introPrefab.AddComponent<Intro>();
        introPrefab.AddComponent<Canvas>();
        // The intro fires HandleIntroExplosion 1 s and HandleIntroEnd 2 s into its default state,
        // which plays as soon as a copy is enabled.
        Anim(introPrefab, "intro", ("intro", 1f, "HandleIntroExplosion"), ("intro", 2f, "HandleIntroEnd"));

        GameObject webViewPrefab = Child(prefabs, "WebView");
        WebView webView = webViewPrefab.AddComponent<WebView>();
        webView.htmlAsset = (TextAsset)Resources.Load("privacy");
        webView.windowPercentageFrame = new Rect(0f, 0.1f, 1f, 0.9f);
        // The back button is bound to this prefab's own WebView.Close.
        Btn(webViewPrefab.transform, "back", webView.Close);

        // The scene, in the order the behaviours update.
        GameObject camera = Root("Main Camera");
        // The tag lets Camera.main find this camera once it is active.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject utils = Root(GameObjectName.UTILS);
        utils.AddComponent<ResourceLoader>();
        utils.AddComponent<SoundManager>();

        GameObject feedback = Root(GameObjectName.FEEDBACKCANVAS);
        feedback.AddComponent<Canvas>();

        // These animators have no events, so playing a state on them only records it for Screen.
        GameObject explosion = Root(GameObjectName.EXPLOTION);
        Anim(explosion, null);
        GameObject splat = Root(GameObjectName.SPLAT);
        Anim(splat, null);
        splat.AddComponent<Canvas>();

        GameObject burgerClose = Root(GameObjectName.BURGER_CLOSE);
        burgerClose.AddComponent<BurgerClose>();
        // OnBurgerCloseEnd runs at 1.5 s and the clip moves to burgerclose_off at 1.6 s; that
        // state hides the object from Screen and Click.
        Anim(burgerClose, null, ("burgerclose_in", 1.5f, "OnBurgerCloseEnd"), ("burgerclose_in", 1.6f, ">burgerclose_off"));
        Label(burgerClose.transform, "burger_score");
        Label(burgerClose.transform, "burger_name");
        Label(burgerClose.transform, "bonus_name");

        GameObject hudObject = Root(GameObjectName.HUD);
        HUD hud = hudObject.AddComponent<HUD>();
        // HudIn and HudOut each call their handler 0.5 s in; HudOut is a hidden state.
        Anim(hudObject, null, ("HudIn", 0.5f, "HandleHUDInAnimation"), ("HudOut", 0.5f, "HandleHUDOutAnimation"));
        hud.scoreField = Label(hudObject.transform, "score");
        hud.burgerCountField = Label(hudObject.transform, "burgers");
        GameObject combo = Child(hudObject.transform, "combo");
        hud.comboBar = combo.AddComponent<Slider>();
        combo.AddComponent<Animator>();
        Label(Child(combo.transform, "Image").transform, "combo_multiplier");
        // The pause button sits under HUD's "background" child, so its click path ends in
        // "background/pause".
        Btn(Child(hudObject.transform, "background").transform, "pause", hud.HandlePause);

        GameObject loseObject = Root(GameObjectName.LOSE_POPUP);
        LosePopup lose = loseObject.AddComponent<LosePopup>();
        // Leaving the lose screen calls HandleOutAnimationMid at 0.25 s and HandleOutAnimation at
        // 0.5 s; sorting by time keeps that order.
        Anim(loseObject, null, ("LoseScreenIn", 0.5f, "LosePopupInAnimationEnded"),
            ("LoseScreenOut", 0.25f, "HandleOutAnimationMid"), ("LoseScreenOut", 0.5f, "HandleOutAnimation"));
        Transform loseBackground = Child(loseObject.transform, "lose_bg").transform;
        Transform scores = Child(loseBackground, "scores").transform;
        // Ten labels, a title and a score for each of the five rows.
        foreach (string score in new[] { "items", "burgers", "recipes", "combos", "total" })
        {
            Label(scores, score + "_title");
            Label(scores, score + "_score");
        }
        Label(Child(loseBackground, "title_bg").transform, "lose_title");
        Transform best = Child(loseBackground, "hiscore_bg").transform;
        Label(best, "hiscore_title");
        Label(best, "hiscore_score");
        // The array holds play, home and leaderboard, in that order.
        lose.buttons = new[] { Btn(loseObject.transform, "play", lose.HandlePlayButton), Btn(loseObject.transform, "home", lose.HandleHomeButton),
            Btn(loseObject.transform, "btn_leaderboard", lose.HandleLeaderboardsButton) };

        GameObject pauseObject = Root(GameObjectName.PAUSE_POPUP);
        PausePopup pause = pauseObject.AddComponent<PausePopup>();
        // pause_out calls ResumeEnd at 0.4 s, while pause_home_retry_out calls HomeOrRetryOutMid
        // at 0.25 s and HomeOrRetryOutEnd at 0.5 s.
        Anim(pauseObject, null, ("pause_in", 0.4f, "HandleInAnimation"), ("pause_out", 0.4f, "ResumeEnd"),
            ("pause_home_retry_out", 0.25f, "HomeOrRetryOutMid"), ("pause_home_retry_out", 0.5f, "HomeOrRetryOutEnd"));
        Transform pauseContainer = Child(pauseObject.transform, "pause_container").transform;
        Label(pauseContainer, "title");
        Transform pauseRecipes = Child(pauseContainer, "recipes_container").transform;
        // The pause card and its two arrows share the recipes_container.
        Arrows(pauseRecipes, Card(pauseRecipes));
        pause.buttons = new[] { Btn(pauseContainer, "PlayButton", pause.HandlePlayButton), Btn(pauseContainer, "ExitButton", pause.HandleExitButton),
            Btn(pauseContainer, "btn_retry", pause.HandleRetryButton), Btn(pauseContainer, "btn_home", pause.HandleHomeButton) };

        GameObject unlockObject = Root(GameObjectName.RECIPES_UNLOCK_POPUP);
        RecipesUnlock unlock = unlockObject.AddComponent<RecipesUnlock>();
        // The popup starts in the hidden recipepopup_idle state, and recipepopup_next_unlock
        // returns to it after 2.5 s.
        Anim(unlockObject, "recipepopup_idle", ("recipepopup_in", 0.4f, "HandleInAnimation"), ("recipepopup_next_unlock", 2.5f, ">recipepopup_idle"));
        // Two nested objects both named recipes_container; the card and title sit in the inner
        // one.
        Transform unlockContainer = Child(Child(unlockObject.transform, "recipes_container").transform, "recipes_container").transform;
        RecipeCard unlockCard = Card(unlockContainer);
        Label(unlockContainer, "recipes_title");
        Button[] arrows = Arrows(unlockObject.transform, unlockCard);
        // The play button comes first, then the left and right arrows.
        unlock.buttons = new[] { Btn(unlockObject.transform, "btn_play", unlock.HandlePlayButton), arrows[0], arrows[1] };

        GameObject menuObject = Root(GameObjectName.MAIN_MENU);
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        // Both entry variants call the same end handler at 0.5 s; the exits differ, with
        // MainMenuOut ending at 0.5 s and MainMenuOutWithoutFade at 0.3 s.
        Anim(menuObject, null, ("MainMenuIn", 0.5f, "MainMenuInAnimationEnded"), ("MainMenuInWithoutFade", 0.5f, "MainMenuInAnimationEnded"),
            ("MainMenuOut", 0.5f, "MainMenuOutAnimationEnd"), ("MainMenuOutWithoutFade", 0.3f, "MainMenuOutAnimationEnd"));
        menu.url = url;
        menu.webViewPrefab = webViewPrefab;
        menu.introPrefab = introPrefab;
        Button privacy = Btn(menuObject.transform, "PrivacyPolicyButton", menu.HandlePrivacyButton);
        Label(privacy.transform, "Text");
        menu.buttons = new[] { Btn(menuObject.transform, "Play", menu.HandlePlayButton), Btn(menuObject.transform, "Recipes", menu.HandleRecipes),
            Btn(menuObject.transform, "Settings", menu.HandleSettings), privacy, Btn(menuObject.transform, "MoreGames", menu.HandleMoreCNButton),
            Btn(menuObject.transform, "Leaderboards", menu.ShowLeaderboards) };
        menu.soundToggle = Child(menuObject.transform, "Sound").AddComponent<Toggle>();
        // The listener ignores the new value and only calls ToggleSound.
        menu.soundToggle.onValueChanged.AddListener(on => menu.ToggleSound());

        // This root is given to the main menu as cnMenu but is left out of the activation list at
        // the end, so Build leaves it inactive.
        GameObject cn = Root(GameObjectName.CN_MENU);
        cn.AddComponent<Animator>();
        menu.cnMenu = cn;
        Child(Child(cn.transform, "Header").transform, "btn_back").AddComponent<Button>();
        GameObject rootObject = Child(cn.transform, "Main");
        CNRootMenu root = rootObject.AddComponent<CNRootMenu>();
        // Only Main starts active; Help, Settings, Languages and Credits start inactive.
        GameObject helpObject = Child(cn.transform, "Help", false);
        GameObject settingsObject = Child(cn.transform, "Settings", false);
        GameObject languagesObject = Child(cn.transform, "Languages", false);
        GameObject creditsObject = Child(cn.transform, "Credits", false);
        root.helpMenu = helpObject.AddComponent<CNHelpMenu>();
        CNSettingsMenu settings = settingsObject.AddComponent<CNSettingsMenu>();
        root.settingsMenu = settings;
        CNLanguageMenu languages = languagesObject.AddComponent<CNLanguageMenu>();
        root.creditsMenu = creditsObject.AddComponent<CNCreditsMenu>();
        // All five menus share the same in and out events at 0.3 s, and each gets its own
        // GraphicRaycaster, which Click checks.
        foreach (GameObject cnMenu in new[] { rootObject, helpObject, settingsObject, languagesObject, creditsObject })
        {
            Anim(cnMenu, null, (CNMenu.IN_ANIMATION, 0.3f, "HandleInAnimationEnd"), (CNMenu.OUT_ANIMATION, 0.3f, "HandleOutAnimationEnd"));
            cnMenu.AddComponent<GraphicRaycaster>();
        }
        root.url = url;
        root.webViewPrefab = webViewPrefab;
        // The last two button names are taken from CNIds paths, so they match the paths CNRootMenu
        // looks up.
        var rootButtons = new (string name, UnityAction handler)[] { ("Help", root.HandleHelp), ("Settings", root.HandleSettings),
            ("MoreCN", root.HandleMoreCN), ("Rate", root.HandleRateGame), ("Terms", root.HandleTerms), ("Privacy", root.HandlePrivacy),
            ("Credits", root.HandleCredits), (CNIds.ACHIEVEMENTS.Path, root.HandleAchievements), (CNIds.LEADERBOARD.Path, root.HandleLeaderboards) };
        foreach (var b in rootButtons)
            Label(Btn(rootObject.transform, b.name, b.handler).transform, "Text");
        Label(rootObject.transform, CNIds.LEGAL.Path);
        // Five help pages, help1 to help5, each with a Text child.
        for (int i = 1; i <= 5; i++)
            Label(Child(helpObject.transform, "help" + i).transform, "Text");
        // The settings and languages menus reference each other, so each can return to the other.
        settings.languageMenu = languages;
        settings.soundText = Label(Btn(settingsObject.transform, "Sound", settings.HandleSoundAndMusic).transform, "Text");
        Label(Btn(settingsObject.transform, "Languages", settings.HandleLanguages).transform, "Text");
        Label(Btn(settingsObject.transform, "Reset", settings.HandleReset).transform, "Text");
        languages.settingsMenu = settings;
        // One button per locale code, named by the language's display name; foreach gives each
        // iteration its own code, so each lambda passes its own language.
        foreach (string code in MelberexLocale.Codes)
            Label(Btn(languagesObject.transform, Locale.CodeToName(code), () => languages.HandleLanguage(code)).transform, "Text");
        GameObject scroll = Child(creditsObject.transform, "scroll");
        // The credits animator sits on the scroll child, not on the Credits object itself.
        root.creditsMenu.creditsAnimator = scroll.AddComponent<Animator>();
        Label(scroll.transform, "Text", "Thanks for playing!");

        GameObject confirmationObject = Root("Confirmation");
        Confirmation confirmation = confirmationObject.AddComponent<Confirmation>();
        // Starts in the hidden confirmation_idle state, so Screen shows nothing of it until a
        // script plays another state.
        Anim(confirmationObject, "confirmation_idle");
        Label(confirmationObject.transform, "confirmation_title");
        Label(confirmationObject.transform, "confirmation_text");
        Btn(confirmationObject.transform, "yes", confirmation.HandleConfirmation);
        Btn(confirmationObject.transform, "no", confirmation.HandleCancel);

        GameObject tutorial = Root("Tutorial");
        // The tutorial starts hidden in tutorial_idle, and both tutorial_in and tutorial_out call
        // their handlers 1 s in.
        tutorial.AddComponent<Tutorial>().time = 3f;
        Anim(tutorial, "tutorial_idle", ("tutorial_in", 1f, "HandleTutorialInEnd"), ("tutorial_out", 1f, "HandleTutorialOutEnd"));
        Child(tutorial.transform, "web");

        GameObject promptObject = Root("PPToUPrompt");
        PPToUPrompt prompt = promptObject.AddComponent<PPToUPrompt>();
        // This animator has no default state, so the prompt is drawn whenever it is active.
        promptObject.AddComponent<Animator>();
        prompt.webViewPrefab = webViewPrefab;
        prompt.url = url;
        Label(promptObject.transform, "message", "Please read our Privacy Policy and Terms of Use, then accept them to play.");
        Btn(promptObject.transform, "privacy", prompt.OnPPButton);
        Btn(promptObject.transform, "terms", prompt.OnToUButton);
        Btn(promptObject.transform, "accept", prompt.OnAcceptButton);

        GameObject splash = Root("SplashVideos");
        SplashVideos videos = splash.AddComponent<SplashVideos>();
        videos.movies = new[] { "splash_studio.mp4", "splash_game.mp4" };
        videos.bgColor = new Color(0f, 0f, 0f);

        GameObject backgrounds = Root("Backgrounds");
        foreach (string name in new[] { "background_city", "background_beach", "background_space" })
            Anim(Child(backgrounds.transform, name, backgrounds.transform.childCount == 0), null);

        GameObject spawnerObject = Root("Spawner");
        Spawner spawner = spawnerObject.AddComponent<Spawner>();
        spawner.height = 12f;
        spawner.timeBetweenPatterns = 1f;

        GameObject characterObject = Root("Character");
        Character character = characterObject.AddComponent<Character>();
        character.moveQty = 2.5f;
        character.moveFactor = 6f;
        GameObject characterRoot = Child(characterObject.transform, "root");
        characterRoot.AddComponent<Animator>();
        // The stack sits at Character/root/tray/Stack, and its score pool makes 12 labels from the
        // label prefab.
        GameObject stackObject = Child(Child(characterRoot.transform, "tray").transform, "Stack");
        Child(stackObject.transform, "tray_model").AddComponent<Renderer>();
        Stack stack = stackObject.AddComponent<Stack>();
        stack.itemScorePool.prefab = labelPrefab;
        stack.itemScorePool.amount = 12;

        GameObject gameObject = Root("Game");
        Game game = gameObject.AddComponent<Game>();
        // Game receives the Character component, the Business on the prefab holder, the Spawner
        // object and the limit bar's Image.
        game.character = character;
        game.business = business;
        game.spawner = spawnerObject;
        game.limitPrefab = limitImage;
        game.comboTime = 5f;
        game.comboMultiplier = 2;
        game.stackMaxItemsStart = 5;
        game.stackMaxItemsEnd = 8;
        game.stackItemHeight = 1f;
        game.timeToShowAdd = 1.5f;
        game.hamburguerValues = new HamburguerValues { itemSpeed = 4f, itemMaxSpeed = 8f, addPercentage = 0.1f, comboAddSpeed = 2f,
            hamburgerQuantity = 10, hamburgerScoreValue = 100 };
        // These are score limits for medium and hard difficulty.
        game.difficultyLimits = new DifficultyLimits { medium = 300, hard = 800 };
        game.itemPool.prefab = itemPrefab;
        game.itemPool.amount = 30;
        game.backgroundsContainer = backgrounds;
        // Child 0 is background_city, the one background left active above.
        game.firstBackground = backgrounds.transform.GetChild(0).gameObject;
        // Two height bonuses: a stack of height 6 scores x1.5 and one of height 8 scores x2.
        game.heightBonusConfig = new[] { new HeightBonus { height = 6, scoreFactor = 1.5f, text = "TALL BURGER x1.5" },
            new HeightBonus { height = 8, scoreFactor = 2f, text = "GIANT BURGER x2" } };
        // Initialization lives on the same object as Game and gets both the csv names and the
        // bundled recipe and pattern assets.
        Initialization initialization = gameObject.AddComponent<Initialization>();
        initialization.urls = url;
        initialization.recipesConfigUrl = "recipes.csv";
        initialization.recipeFile = (TextAsset)Resources.Load("recipes");
        initialization.patternsConfigUrl = "patterns.csv";
        initialization.patternFile = (TextAsset)Resources.Load("patterns");
        initialization.itemConfig = itemConfig;

        // Roots activate in this order; the Prefabs holder and the settings menu root are not in
        // the list, so Build leaves them inactive.
        foreach (GameObject go in new[] { camera, utils, feedback, explosion, splat, burgerClose, hudObject, loseObject, pauseObject, unlockObject,
            menuObject, confirmationObject, tutorial, promptObject, splash, backgrounds, spawnerObject, characterObject, gameObject })
            go.SetActive(true);
    }
}
