/*
 * Central game controller, reached through the static instance set in Awake. Awake wires scene
 * objects, input, the item pool and the limit bar. Restart starts a round; Stack then reports each
 * caught item through ItemStacked and each closed burger through HamburguerComplete. Lose ends the
 * round and later leads to the recipe unlock popup or the lose popup, then to an ad or a direct
 * Restart. Score is kept in total and per ScoreSource, and recipe matching uses per-recipe
 * counters that CheckItemInRecipes fills and CheckRecipesBonusScore reads and resets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Game : MonoBehaviour
{

    /// <summary>
    /// Raised at the end of Restart, after all round state has been reset.
    /// </summary>
    public event Delegate0 restarted;
    /// <summary>
    /// Raised by Lose after GameOver has run and the delayed popup has been scheduled.
    /// </summary>
    public event Delegate0 lost;
    public Character character;
    public Business business;
    public GameObject spawner;

    public Image limitPrefab;
    public float comboTime;
    public int comboMultiplier;

    /// <summary>
    /// The burger height limit starts at stackMaxItemsStart and grows by one per completed burger,
    /// up to stackMaxItemsEnd.
    /// </summary>
    public int stackMaxItemsStart;
    public int stackMaxItemsEnd;
    [HideInInspector]
    public int stackCurrentMaxItems;
    /// <summary>
    /// World height of one stacked item, used to place the limit bar.
    /// </summary>
    public float stackItemHeight;

    public int difficulty;

    /// <summary>
    /// Seconds after Lose before the unlock or lose popup appears.
    /// </summary>
    public float timeToShowAdd = 1;

    public HamburguerValues hamburguerValues;
    public DifficultyLimits difficultyLimits;

    [HideInInspector]
    public int currentScore;
    [HideInInspector]
    public int sessionBestScore;
    [HideInInspector]
    public int hamburgerQty;

    /// <summary>
    /// Copied from the Spawner in Awake; Stack scales its combo countdown by it.
    /// </summary>
    [HideInInspector]
    public float timeFactor;
    [HideInInspector]
    public bool alive = true;
    [HideInInspector]
    public bool gameover;

    [HideInInspector]
    public Vector3 leftPosition;
    [HideInInspector]
    public Vector3 centerPosition;
    [HideInInspector]
    public Vector3 rightPosition;
    [HideInInspector]
    public Vector3 originalItemScale;

    [HideInInspector]
    public int patternSize;

    /// <summary>
    /// Bar marking the height at which the burger is closed; its Animator plays the alert and idle
    /// states.
    /// </summary>
    [HideInInspector]
    public Image limit;

    public GameObjectPool itemPool;

    private PatternGenerator patternGenerator;
    private InputHandler inputHandler;

    // Hud
    HUD hud;

    // Popup
    LosePopup losePopup;
    RecipesUnlock recipeUnlockPopup;

    /// <summary>
    /// World y of the stack, captured in Awake as the base height of the limit bar.
    /// </summary>
    public float limitBasePositionY = 0.0f;

    private List<Recipe> recipesList;
    private static Game instance;

    public Hamburguer hamburguer;

    public float backgroundAnimationTime = 25;
    public GameObject backgroundsContainer;
    public GameObject firstBackground;

    private Animator currentBackgroundAnimator;

    private Canvas splatCanvas;

    private Animator burgerClosedAnimator;
    private Text burgerClosedScore;
    private Text burgerClosedName;
    private Text burgerClosedBonus;
    private float currentTime;

    /// <summary>
    /// Searched from the last entry down, and the first entry whose height the stack reaches gives
    /// the score factor and bonus text, so entries must be in ascending height.
    /// </summary>
    public HeightBonus[] heightBonusConfig;

    /// <summary>
    /// One slot per ScoreSource value before Count.
    /// </summary>
    private int[] scoreBySource = new int[(int)ScoreSource.Count];

    /// <summary>
    /// Item speed is multiplied by this while the top bun falls, and divided back when the burger
    /// completes.
    /// </summary>
    public float topBunSpeedFactor = 3.0f;

    /// <summary>
    /// Cleared when a burger completes and set again by BurgerClose; while false, a newly unlocked
    /// recipe waits in justUnlockedRecipe.
    /// </summary>
    [HideInInspector]
    public bool canShowRecipeUnlock = true;
    private Recipe justUnlockedRecipe;

    public static readonly int COLUMNS_COUNT = 3;

    public static Game GetInstance()
    {
        return instance;
    }

    private void PurgeInstance()
    {
        instance = null;
    }

    /// <summary>
    /// Other components read GetInstance in their Start and Update, which run after this Awake.
    /// </summary>
    void Awake()
    {
        sessionBestScore = 0;
        instance = this;

        Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
        // Keeps the configured speed so that Restart can undo the top-bun speed-ups.
        hamburguerValues.defaultItemSpeed = hamburguerValues.itemSpeed;

        itemPool.Awake();
        originalItemScale = itemPool.prefab.transform.localScale;

        SetDefaultPositions();
        timeFactor = GetSpawner().timeFactor;

        inputHandler = new InputHandler(this);
        // Input stays disabled and alive stays false until Restart starts a round.
        inputHandler.SetDisabledMode();
        inputHandler.pausePopup = GameObject.Find(GameObjectName.PAUSE_POPUP).GetComponent<PausePopup>();
        inputHandler.recipesUnlockPopup = GameObject.Find(GameObjectName.RECIPES_UNLOCK_POPUP).GetComponent<RecipesUnlock>();
        alive = false;

        patternGenerator = new PatternGenerator();
        business = Instantiate(business);

        hud = GameObject.Find(GameObjectName.HUD).GetComponent<HUD>();
        losePopup = GameObject.Find(GameObjectName.LOSE_POPUP).GetComponent<LosePopup>();
        recipeUnlockPopup = GameObject.Find(GameObjectName.RECIPES_UNLOCK_POPUP).GetComponent<RecipesUnlock>();

        // Captured before the limit bar is placed, because UpdateLimitBarPos builds on it.
        limitBasePositionY = character.stack.transform.position.y;
        limit = Instantiate(limitPrefab);
        limit.transform.SetParent(GameObject.Find(GameObjectName.FEEDBACKCANVAS).transform);
        UpdateLimitBarPos(stackMaxItemsStart);

        SaveBehaviour.instance = gameObject.AddComponent<SaveBehaviour>();

        limit.enabled = false;

        splatCanvas = GameObject.Find(GameObjectName.SPLAT).GetComponent<Canvas>();
        splatCanvas.enabled = false;

        GameObject burgerCloseObject = GameObject.Find(GameObjectName.BURGER_CLOSE);
        burgerClosedAnimator = burgerCloseObject.GetComponent<Animator>();
        burgerClosedAnimator.Play("burgerclose_off");
        burgerClosedScore = Utils.getChildByNameRecursively(burgerClosedAnimator.transform, "burger_score").GetComponent<Text>();
        burgerClosedName = Utils.getChildByNameRecursively(burgerClosedAnimator.transform, "burger_name").GetComponent<Text>();
        burgerClosedBonus = Utils.getChildByNameRecursively(burgerClosedAnimator.transform, "bonus_name").GetComponent<Text>();

        currentBackgroundAnimator = firstBackground.GetComponent<Animator>();
    }

    /// <summary>
    /// Sets the current maximum and places the bar 2 units above the stack base plus one item
    /// height per allowed item; e.g. base 0, item height 0.5 and maximum 6 give y = 5, with x and z
    /// at zero.
    /// </summary>
    private void UpdateLimitBarPos(int newStackMax)
    {
        stackCurrentMaxItems = newStackMax;
        Vector3 pos = Vector3.zero;
        pos.y = limitBasePositionY + 2 + stackCurrentMaxItems * stackItemHeight;
        limit.transform.position = pos;
    }

    public void HandleInitializationCompleted()
    {
        // recipesList is null until this runs, so every recipe lookup and check depends on it.
        recipesList = RecipeBook.Instance.Recipes;
        RecipeBook.Instance.unlockedNewRecipe += ShowRecipeUnlock;
    }

    /// <summary>
    /// Recipes with unlock score 0 get no popup. Otherwise the popup opens now, or the recipe is
    /// held until canShowRecipeUnlock is set again; only the latest held recipe is kept.
    /// </summary>
    void ShowRecipeUnlock(Recipe recipe)
    {
        if (recipe.unlockScore == 0)
        {
            return;
        }
        if (canShowRecipeUnlock)
        {
            recipeUnlockPopup.EnterJustUnlock(recipe);
        }
        else
        {
            justUnlockedRecipe = recipe;
        }
    }

    /// <summary>
    /// Clears the stack and every per-source score, restores the default item speed, and enables
    /// input, spawner and stack for a new round.
    /// </summary>
    public void Restart()
    {
        character.stack.items.Clear();
        gameover = false;
        hamburguerValues.itemSpeed = hamburguerValues.defaultItemSpeed;
        inputHandler.SetGameMode();
        alive = true;
        for (int i = 0; i != scoreBySource.Length; ++i)
        {
            scoreBySource[i] = 0;
        }
        currentScore = 0;
        hamburgerQty = 0;
        GetSpawner().Restart();
        hud.Show();
        inputHandler.SetGameMode();
        GetSpawner().enabled = true;
        character.stack.enabled = true;
        if (restarted != null)
        {
            restarted();
        }
    }

    /// <summary>
    /// Any column other than 0 or 1 maps to the right position.
    /// </summary>
    public Vector3 GetPositionFor(int column)
    {
        if (column == 0)
        {
            return leftPosition;
        }
        else if (column == 1)
        {
            return centerPosition;
        }
        else
        {
            return rightPosition;
        }
    }

    void Update()
    {
        // mode is the input routine chosen by the latest Set...Mode call, and it runs every frame.
        inputHandler.mode();

        // Shows a recipe unlock that was held back while canShowRecipeUnlock was false.
        if (justUnlockedRecipe != null && canShowRecipeUnlock)
        {
            recipeUnlockPopup.EnterJustUnlock(justUnlockedRecipe);
            justUnlockedRecipe = null;
        }

        // The background timer runs only during live, unpaused play; every backgroundAnimationTime
        // seconds one of two clips is picked with equal chance.
        if (alive && character.stack.enabled)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= backgroundAnimationTime)
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    currentBackgroundAnimator.Play("anim1");
                }
                else
                {
                    currentBackgroundAnimator.Play("anim2");
                }
                currentTime = 0;
            }
        }
    }

    /// <summary>
    /// Paused is represented by the spawner being disabled, which IsPaused reads.
    /// </summary>
    public void Pause()
    {
        inputHandler.SetPauseMode();
        GetSpawner().enabled = false;
        character.stack.enabled = false;
        // Caso exista movimento em algum objeto ao pausar, todos os objetos presentes na lista enabledItems serão impedidos de se mover.
        foreach (Item item in Item.enabledItems)
        {
            item.Pause();
        }
    }

    public void Resume()
    {
        inputHandler.SetGameMode();
        GetSpawner().enabled = true;
        character.stack.enabled = true;
        foreach (Item item in Item.enabledItems)
        {
            item.Resume();
        }
    }

    /// <summary>
    /// Items already parented to the stack are skipped; loose items stop being active, become
    /// kinematic and start shrinking.
    /// </summary>
    private void DisableActiveItems()
    {
        for (int i = 0; i != Item.enabledItems.Count; ++i)
        {
            Item item = Item.enabledItems[i];
            if (item.transform.parent != null)
            {
                continue;
            }
            Item.enabledItems[i].isActive = false;
            Item.enabledItems[i].rigidbody.isKinematic = true;
            Item.enabledItems[i].scaleItemDown = true;
            Item.enabledItems[i].bounceTime = 0.0f;
        }
    }

    /// <summary>
    /// hamburguerHeight is the stack count after the new item. At one below the limit the top bun
    /// is forced: e.g. with limit 6 the fifth item plays the alert, clears loose items, locks
    /// movement, speeds items up and spawns Bread in the character's column.
    /// </summary>
    public void ItemStacked(int hamburguerHeight, int itemScore, ScoreSource scoreSource)
    {
        IncrementScore(itemScore, scoreSource);

        if (hamburguerHeight == (stackCurrentMaxItems - 1))
        {
            limit.GetComponent<Animator>().Play("burgerbar_alert");
            DisableActiveItems();
            character.cancelInput = true;
            hamburguerValues.itemSpeed *= topBunSpeedFactor;
            GetSpawner().CreateItem("Bread", character.stack.column);
        }
    }

    /// <summary>
    /// Called by Stack before it clears its items, so CheckRecipesBonusScore still sees the full
    /// stack height.
    /// </summary>
    public void HamburguerComplete()
    {
        SoundManager.instance.PlayEvent(SoundEventId.MELBEREX_GOOD);
        canShowRecipeUnlock = false;

        DisableActiveItems();

        // Undoes the top-bun speed-up and input lock only when ItemStacked applied them.
        if (character.cancelInput)
        {
            hamburguerValues.itemSpeed /= topBunSpeedFactor;
            character.cancelInput = false;
        }
        hamburgerQty++;
        // The limit grows by one per completed burger until it reaches stackMaxItemsEnd.
        if (stackCurrentMaxItems < stackMaxItemsEnd) {
            UpdateLimitBarPos(stackCurrentMaxItems + 1);
        }
        limit.GetComponent<Animator>().Play("burger_feedback_idle");
        hud.ShowBurgerCount(hamburgerQty);
        CheckRecipesBonusScore();
        AchievementTracker.TrackBurgerCompletedInRow(hamburgerQty);
        AchievementTracker.TrackBurgerCompleted(hamburgerQty);
    }

    /// <summary>
    /// Adds to the source bucket and the total, refreshes the HUD, lets RecipeBook unlock recipes
    /// for the new total, and raises the session best when exceeded.
    /// </summary>
    public void IncrementScore(int amount, ScoreSource source)
    {
        scoreBySource[(int)source] += amount;
        currentScore += amount;
        hud.ShowScore(currentScore);
        AchievementTracker.TrackScore(amount);
        RecipeBook.Instance.CheckUnlocked(currentScore);
        if (currentScore > sessionBestScore)
        {
            sessionBestScore = currentScore;
        }
    }

    /// <summary>
    /// Called every Stack frame. Maps the session best to level 0, 1 or 2 against the thresholds,
    /// and asks the spawner for a new pattern only when the level changes; e.g. medium 100, hard
    /// 500 and best 250 give level 1.
    /// </summary>
    public void CheckDifficulty()
    {
        int oldDifficulty = difficulty;
        if (sessionBestScore >= difficultyLimits.hard)
        {
            difficulty = 2;
        }
        else if (sessionBestScore >= difficultyLimits.medium)
        {
            difficulty = 1;
        }
        else
        {
            difficulty = 0;
        }
        if (oldDifficulty != difficulty)
        {
            GetSpawner().ChangePattern();
        }
    }

    /// <summary>
    /// Linear search by recipe Name; returns null when nothing matches.
    /// </summary>
    public GameObject GetRecipeModel(string key)
    {
        foreach (Recipe recipe in recipesList)
        {
            if (recipe.Name == key)
            {
                return recipe.model;
            }
        }
        return null;
    }

    /// <summary>
    /// Resets recipe counters, saves prefs and best scores, hides the HUD, disables input and stops
    /// the combo.
    /// </summary>
    public void GameOver()
    {
        for (int i = 0; i < recipesList.Count; i++)
        {
            recipesList[i].Reset();
        }
        PlayerPrefs.Save();
        SaveScore();
        limit.GetComponent<Animator>().Play("burger_feedback_idle");
        hud.Hide();
        inputHandler.SetDisabledMode();
        gameover = true;
        alive = false;
        SoundManager.instance.StopEvent(SoundEventId.COMBO_TIME);
        character.stack.comboTime = 0.0f;
    }

    public void Lose()
    {
        SoundManager.instance.PlayEvent(SoundEventId.MELBEREX_BAD);

        GameOver();
        character.Lose();
        business.Lose();

        // HandleItemExplosionEnd is invoked by name after timeToShowAdd seconds.
        Invoke("HandleItemExplosionEnd", timeToShowAdd);

        if (lost != null)
        {
            lost();
        }
    }

    private void SaveScore()
    {
        if (hamburgerQty > Score.GetBestBurgerCount())
        {
            Score.SetBestBurgerCount(hamburgerQty);
        }
        if (currentScore > Score.GetBest())
        {
            Score.SetBest(currentScore);
        }
    }
    /// <summary>
    /// Recipes unlocked during the round are listed first; RecipesUnlockAccepted then opens the
    /// lose popup.
    /// </summary>
    void HandleItemExplosionEnd()
    {
        if (RecipeBook.Instance.justUnlocked.Count > 0)
        {
            recipeUnlockPopup.EnterNewUnlocks();
        }
        else
        {
            losePopup.Enter();
        }
    }

    public void RecipesUnlockAccepted()
    {
        losePopup.Enter();
    }

    /// <summary>
    /// If an ad is ready, sound is paused and the restart waits for HandleAdsEnded; otherwise
    /// another ad is requested and the round restarts now.
    /// </summary>
    public void HandleLosePopupAccepted()
    {
        if (Ads.IsReadyToPlayAds())
        {
            PrepareToShowAds();
            Ads.ShowAds();
        }
        else
        {
            Ads.RequestAds();
            Restart();
        }
    }

    private void PrepareToShowAds()
    {
        SoundManager.instance.Pause();
    }

    /// <summary>
    /// Completion path for an ad: restores business state and sound, then starts a new round.
    /// </summary>
    public void HandleAdsEnded(string nullString)
    {
        business.HandleAdsEnded();
        SoundManager.instance.Resume();
        Restart();
    }

    public PatternGenerator GetPatterGenerator()
    {
        return patternGenerator;
    }

    /// <summary>
    /// Looks the component up on every call.
    /// </summary>
    public Spawner GetSpawner()
    {
        return spawner.GetComponent<Spawner>();
    }

    public InputHandler GetInputHandler()
    {
        return inputHandler;
    }

    /// <summary>
    /// Updates each unlocked recipe's counters for one caught item. Or-recipes count a streak of
    /// matching or combo items that resets on any other item; and-recipes count bread separately
    /// and tally each matching ingredient slot.
    /// </summary>
    public void CheckItemInRecipes(Item item)
    {
        foreach (Recipe recipe in recipesList)
        {
            if (recipe.locked) {
            }
            else if (recipe.or) {
                // Or-recipes read the first five itemNames entries, so they need at least five.
                if (item.type == Type.Combo ||
                    item.name == recipe.itemNames[0] || 
                    item.name == recipe.itemNames[1] || 
                    item.name == recipe.itemNames[2] || 
                    item.name == recipe.itemNames[3] || 
                    item.name == recipe.itemNames[4])
                {
                    recipe.orCount++;
                }
                else
                {
                    recipe.orCount = 0;
                }
            }
            else if (item.type == Type.Bread) {
                recipe.andBreadItems++;
            }
            else {
                for (int i = 0; i < recipe.itemNames.Length; i++) {
                    if (item.name == recipe.itemNames[i]) {
                        recipe.andItems[i]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scores a closed burger: the height bonus factor, the base burger score, then the best
    /// matching recipe, and finally resets all recipe counters.
    /// </summary>
    private void CheckRecipesBonusScore()
    {
        int stackHeight = character.stack.items.Count;
        string recipeName;
        float factor = 1.0f;
        burgerClosedBonus.text = string.Empty;

        // e.g. bonus heights 5 and 8 with a stack of 6: the 8 entry is skipped and the 5 entry
        // sets the factor.
        for (int i = heightBonusConfig.Length - 1; i >= 0; --i)
        {
            if (stackHeight < heightBonusConfig[i].height)
            {
                continue;
            }
            factor = heightBonusConfig[i].scoreFactor;
            burgerClosedBonus.text = heightBonusConfig[i].text;
            break;
        }

        // e.g. base 100 and factor 1.5 give 150; the cast truncates toward zero.
        int burgerScore = (int)(hamburguerValues.hamburgerScoreValue * factor);
        IncrementScore(burgerScore, ScoreSource.Burger);

        Recipe greaterRecipeMaked = null;
        foreach (Recipe recipe in recipesList)
        {
            // Recipes scoring less than the current match are skipped, so a later match with an
            // equal or higher score replaces it.
            if (greaterRecipeMaked != null && greaterRecipeMaked.score > recipe.score)
            {
                continue;
            }

            int count = 0;
            if (recipe.or)
            {
                count = recipe.orCount;
            }
            else if (CheckAndRecipe(recipe))
            {
                count = recipe.andBreadItems;
                for (int i = 0; i < recipe.andItems.Length; i++)
                {
                    count += recipe.andItems[i];
                }
            }

            // A recipe matches when its counted items equal the stack height.
            if (count == stackHeight)
            {
                greaterRecipeMaked = recipe;
            }
        }

        if (greaterRecipeMaked != null)
        {
            recipeName = greaterRecipeMaked.Name;
            int recipeScore = (int)(greaterRecipeMaked.score * factor);
            IncrementScore(recipeScore, ScoreSource.Recipe);
            burgerClosedScore.text = "+" + recipeScore;
            SoundManager.instance.PlayEvent(SoundEventId.CLOSE_RECIPE);
        } 
        else
        {
            recipeName = Recipe.NULL_RECIPE_NAME;
            burgerClosedScore.text = "+" + burgerScore;
            SoundManager.instance.PlayEvent(SoundEventId.CLOSE_BURGER);
        }

        burgerClosedName.text = Locale.GetString(recipeName);
        burgerClosedAnimator.Play("burgerclose_in");

        AchievementTracker.TrackMakeRecipe(recipeName);
        RecipeBook.Instance.CheckCompletedRecipe(recipeName);

        // Counters are reset so the next burger starts from zero.
        for (int i = 0; i < recipesList.Count; i++)
        {
            recipesList[i].Reset();
        }
    }

    /// <summary>
    /// True when every non-empty ingredient name was caught at least once; empty names mark unused
    /// slots.
    /// </summary>
    private bool CheckAndRecipe(Recipe recipe)
    {
        for (int i = 0; i < recipe.itemNames.Length; i++)
        {
            if (recipe.itemNames[i] != string.Empty && recipe.andItems[i] == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// All three share z = -1, and the side columns sit one moveQty step either side of centre.
    /// </summary>
    private void SetDefaultPositions()
    {
        leftPosition.Set(-character.moveQty, 0f, -1f);
        centerPosition.Set(0f, 0f, -1f);
        rightPosition.Set(character.moveQty, 0f, -1f);
    }

    /// <summary>
    /// True once the Initialization component is no longer on this object.
    /// </summary>
    public bool IsInitialized
    {
        get { return GetComponent<Initialization>() == null; }
    }
    public void ShowComboBar()
    {
        if (!hud.comboBarIsIn)
        {
            hud.ShowComboBar();
        }
    }

    /// <summary>
    /// When the app is backgrounded during live, unpaused play after the splash videos, the pause
    /// popup is opened.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            if (alive && !IsPaused && SplashVideos.ended)
            {
                inputHandler.pausePopup.Pause();
            }
        }
    }

    public bool IsPaused
    {
        get { return !GetSpawner().enabled; }
    }

    public int GetScore(ScoreSource source)
    {
        return scoreBySource[(int)source];
    }

    /// <summary>
    /// Activates only firstBackground, then resets the character, limit bar and splat.
    /// </summary>
    public void ResetBackground()
    {
        Transform backgroundsContainerTransform = backgroundsContainer.GetComponent<Transform>();
        for (int i = 0; i < backgroundsContainerTransform.childCount; ++i)
        {
            Transform backgroundTransform = backgroundsContainerTransform.GetChild(i);
            backgroundTransform.gameObject.SetActive(backgroundTransform.gameObject == firstBackground);
        }
        currentBackgroundAnimator = firstBackground.GetComponent<Animator>();
        character.ResetPosition();
        UpdateLimitBarPos(stackMaxItemsStart);
        splatCanvas.enabled = false;
    }

    /// <summary>
    /// Resets the limit bar and character, activates one random background, takes its animator and
    /// starts the music keyed by the hash of its name.
    /// </summary>
    public void ResetPositions()
    {
        UpdateLimitBarPos(stackMaxItemsStart);
        character.ResetPosition();
        Transform backgroundsContainerTransform = backgroundsContainer.GetComponent<Transform>();
        int randomBg = UnityEngine.Random.Range(0, backgroundsContainerTransform.childCount);
        for (int i = 0; i < backgroundsContainerTransform.childCount; ++i)
        {
            Transform backgroundTransform = backgroundsContainerTransform.GetChild(i);
            if (randomBg == i) {
                backgroundTransform.gameObject.SetActive(true);
                currentBackgroundAnimator = backgroundTransform.GetComponent<Animator>();
                SoundManager.instance.PlayMusic(backgroundTransform.name.GetHashCode());
            } else {
                backgroundTransform.gameObject.SetActive(false);
            }
        }
        splatCanvas.enabled = false;
        burgerClosedAnimator.Play("burgerclose_off");
    }
}
