/*
 * Runs the startup sequence and then removes itself. Awake sets the frame rate and local sound and
 * score state. Start hooks locale events, starts the locale, requests the recipe and pattern
 * config files, and prepares popups and save handlers. Each load callback sets its flag and calls
 * InformReady. InformReady proceeds only once all three flags are set, then tells the game, items
 * and main menu that startup finished and destroys this component.
 */
using UnityEngine;
using System;
using System.IO;

public class Initialization: MonoBehaviour {

    public URL urls;
	[Header("Web:")]
	public TextAsset webPatternFile;
	public string webPatternsConfigUrl;
	public string webRecipesConfigUrl;
	public TextAsset webRecipeFile;
	[Header("Mobile:")]
	public string patternsConfigUrl;
	public TextAsset patternFile;
	public string recipesConfigUrl;
	public TextAsset recipeFile;
	public ItemConfig itemConfig;
	public string languageCode = "en";

    [Space(10)]
	private Game game;
	private PatternGenerator patternGenerator;
	private ResourceLoader resourceLoader;

	private bool recipesConfigLoaded;
	private bool patternsConfigLoaded;
	private bool localeLoaded;
	
	#region Lifetime

	void Awake() {
		Application.targetFrameRate = 60;
		Sound.Init();
		Score.LocalInitialize();
	}
	
	// Use this for initialization
	void Start() {
		game = Game.GetInstance ();
		patternGenerator = game.GetPatterGenerator ();
		resourceLoader = ResourceLoader.instance;
		// Subscribed before LocalInit starts a load, so its completion reaches HandleLocaleLoad;
		// if the locale is already initialized, localeLoaded waits for the next changed event.
		MelberexLocale.changed += HandleLocaleLoad;
		MelberexLocale.changed += UI.ChangeLanguage;
		if (!MelberexLocale.Initialized) {
			MelberexLocale.LocalInit(languageCode);
		}

		resourceLoader.Load(Path.Combine(urls.cnServerUrl, recipesConfigUrl), HandleRecipesFileLoad);
		resourceLoader.Load(Path.Combine(urls.cnServerUrl, patternsConfigUrl), HandlePatternsFileLoad);

		SetupPopups();
		LinkEventsToHandlers();
	}

	void SetupPopups()
	{
		PausePopup pausePopup = GameObject.Find(GameObjectName.PAUSE_POPUP).GetComponent<PausePopup>();
		pausePopup.gameObject.SetActive(false);
		HUD hud = GameObject.Find(GameObjectName.HUD).GetComponent<HUD>();
		hud.gameObject.SetActive(false);
		LosePopup losePopup = GameObject.Find(GameObjectName.LOSE_POPUP).GetComponent<LosePopup>();
		losePopup.gameObject.SetActive(false);
		losePopup.game = Game.GetInstance();
		losePopup.mainMenu = GameObject.Find(GameObjectName.MAIN_MENU).GetComponent<MainMenu>();
		hud.pausePopup = pausePopup;
	}

	void LinkEventsToHandlers()
	{
		SaveBehaviour saveBehaviour = game.GetComponent<SaveBehaviour>();
		Score.bestIncremented += saveBehaviour.HandleBestScoreIncremented;
		Score.bestBurgerCountIncremented += saveBehaviour.HandleBestHamburgerCountIncremented;
	}

	#endregion
	
	#region Initialization handlers
	public void HandleRecipesFileLoad(WWW www, bool timeOut) {
		recipesConfigLoaded = true;
		HandlePatternGeneratorFileLoad(www, RecipeBook.Instance.ParseRecipesCsv, recipeFile, timeOut);
	}

	public void HandlePatternsFileLoad(WWW www, bool timeOut) {
		patternsConfigLoaded = true;
		HandlePatternGeneratorFileLoad(www, patternGenerator.ParsePatternsCsv, patternFile, timeOut);
	}

	public void HandlePatternGeneratorFileLoad(WWW www, ParserDelegate parserMethod, TextAsset defaultConfig, bool timeOut) {
		string text = string.Empty;
		// Fresh text is cached and used only with no timeout, no error and no HTML doctype.
		// Otherwise the cached copy is used, falling back to the bundled TextAsset if that is
		// empty.
		if (!timeOut && www.error == null && www.text.IndexOf("<!DOCTYPE HTML>", StringComparison.OrdinalIgnoreCase) < 0) {
			WWWFileMethods.CacheText(www);
			text = www.text;
		}
		else {
			text = WWWFileMethods.GetCachedText(www);	
			if (text == string.Empty) {
				text = defaultConfig.text;
			}
		}
		
		parserMethod(text);
		
		InformReady();
	}
	
	public void HandleLocaleLoad(string languageCode) {
		// Unsubscribes so later language changes do not rerun startup.
		MelberexLocale.changed -= HandleLocaleLoad;
		localeLoaded = true;
		InformReady();
	}
	
	
	public void InformReady() {
		if (IsReady) {
			game.HandleInitializationCompleted();
			itemConfig.Initialize();
			GameObject.Find(GameObjectName.MAIN_MENU).GetComponent<MainMenu>().HandleInitializationCompleted();
			// Destroys only this component, not its GameObject.
			GameObject.Destroy(this);
			GC.Collect();
		}
	}
	
	/// <summary>
	/// All three flags must be true; each is set by its handler and never reset.
	/// </summary>
	public bool IsReady {
		get { return recipesConfigLoaded && patternsConfigLoaded && localeLoaded; }
	}
	#endregion
}
