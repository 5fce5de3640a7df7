/*
 * The top screen of the in-game menu. It labels its buttons, opens the help, settings and credits
 * screens through GotoMenu, and opens store and legal links. Its back button returns to the main
 * menu. Its Enter stores the shared back button in CNMenu, so other screens' Escape handling
 * depends on it having run. Legal pages are shown in a web view instantiated from a prefab. While
 * the web view is open, the whole menu container is hidden. Closing the web view destroys it,
 * shows the menu again and replays the in animation.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;


public class CNRootMenu : CNMenu, UILanguageChangedListener
{	
	[HideInInspector]
	public MainMenu mainMenu;
    public CNHelpMenu helpMenu;
    public CNSettingsMenu settingsMenu;
    public CNCreditsMenu creditsMenu;
	public URL url;
	public GameObject webViewPrefab;

	/// <summary>
	/// True from opening a web view until its back callback runs.
	/// </summary>
	public bool webViewActive = false;

    
	void Start()
	{
		SetupButtons();
		UI.AddLanguageChangedListener(this);
		Enter();
		PlayInAnimation();	

		// Set last, so a GotoMenu back to root issued during Start would target null.
		CNMenu.rootMenu = this;
	}

	/// <summary>
	/// Blocks both clicks and the Escape shortcut for 0.15 seconds after entering, which stops one
	/// key or tap from leaving at once. The re-enable is found by its method name string, so
	/// renaming ReEnableBackButton breaks it.
	/// </summary>
	void TempDisableBackButton()
	{
		CNMenu.backButton.interactable = false;
		Invoke("ReEnableBackButton", 0.15f);
	}

	void ReEnableBackButton()
	{
		CNMenu.backButton.interactable = true;
	}

	void OnDestroy()
	{
		UI.RemoveLanguageChangedListener(this);
	}

    /// <summary>
    /// Input is enabled here and then disabled again by PlayInAnimation. It comes back only when
    /// the in animation ends.
    /// </summary>
    public override void Enter()
    {
        SetBackHandler(BackToMainMenu);
        EnableInput();

        GameObject backButton = GameObject.Find(GameObjectName.CN_MENU + "/Header/btn_back");
		CNMenu.backButton = backButton.GetComponent<Button>();

		TempDisableBackButton();
		PlayInAnimation();	

    }

	public void BackToMainMenu()
	{
        UI.PlayTapSound();
		// The listener is removed here as well as in OnDestroy. This runs both from the back
		// button and from a data reset in the settings screen.
		UI.RemoveLanguageChangedListener(this);
		mainMenu.Enter();
	}

    public void HandleHelp()
    {
        GotoMenu(helpMenu);
    }
    
    public void HandleSettings()
    {
        GotoMenu(settingsMenu);
    }

    public void HandleMoreCN()
    {
		UI.PlayTapSound();

		Application.OpenURL(url.moreGames);
    }

    public void HandleRateGame()
    {
        UI.PlayTapSound();
		Application.OpenURL(url.rateGame);
    }

    public void HandleAchievements()
    {
        UI.PlayTapSound();
    }

    public void HandleLeaderboards()
    {
        UI.PlayTapSound();
    }
    
    public void HandleTerms()
    {
		UI.PlayTapSound();
		
		ShowWebView(url.privacyAndTermsOfUse, url.termsOfUseAnchor);
    }

    public void HandlePrivacy()
    {
		UI.PlayTapSound();

        ShowWebView(url.privacyAndTermsOfUse, url.privacyPolicyAnchor);
    }

	/// <summary>
	/// The container is hidden after the web view starts loading, and is shown again only through
	/// ReenterFromWeb.
	/// </summary>
	void ShowWebView(string url, string anchor)
	{
		webViewActive = true;

		GameObject webView = Instantiate(webViewPrefab);
		WebView webViewController = webView.GetComponent<WebView>();
		webViewController.onBack = ReenterFromWeb;
		webViewController.LoadCacheAndShow(url, anchor);

		CNMenuContainer.SetActive(false);
	}

	void ReenterFromWeb(GameObject webViewGameObject)
	{
		webViewActive = false;
		CNMenuContainer.SetActive(true);
		Destroy(webViewGameObject);
		PlayInAnimation();		
	}

    public void HandleCredits()
    {
        GotoMenu(creditsMenu);
    }

    void SetupButtons()
    {

        // Achievements and leaderboard buttons are hidden at start, whatever their handlers do.
        gameObject.FindWithPath(CNIds.ACHIEVEMENTS.Path).SetActive(false);
        gameObject.FindWithPath(CNIds.LEADERBOARD.Path).SetActive(false);	

        foreach (KeyValuePair<string, int> pair in ButtonNameToLocaleIdMap)
        {
			// Each key is a direct child name. The added ".Text" selects that child's own Text
			// child, so "Help" labels Help/Text.
			gameObject.FindWithPath(pair.Key + ".Text").GetComponent<Text>().text = Locale.GetString(pair.Value);
        }

        gameObject.FindWithPath(CNIds.LEGAL.Path).GetComponent<Text>().text = Locale.GetString(LocaleIds.legal);
    }

	public void ChangeLanguage(Font newFont) {}

	/// <summary>
	/// Builds a new dictionary on every read. Keys must match the button children's names exactly.
	/// </summary>
	public Dictionary<string, int> ButtonNameToLocaleIdMap
	{
		get
		{
			Dictionary<string, int> dict = new Dictionary<string, int>();

			dict.Add("Help", LocaleIds.help);
			dict.Add("Settings", LocaleIds.settings);
			dict.Add("MoreCN", LocaleIds.moreCartoon);
            dict.Add("Rate", LocaleIds.rateThisGame);
			dict.Add("Terms", LocaleIds.termsOfUse);
			dict.Add("Privacy", LocaleIds.privacyPolicy);
			dict.Add("Credits", LocaleIds.credits);

			return dict;
		}
	}


    /// <summary>
    /// The menu container is this screen's parent. Hiding it hides every menu screen at once.
    /// </summary>
    GameObject CNMenuContainer
    {
        get
        {
            return transform.parent.gameObject;
        }
    }

}
