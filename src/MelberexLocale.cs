/*
 * Keeps the current language and the string lookup used by the game. Set records the language,
 * starts loading its text, and, when asked, saves when it was chosen. HandleLocaleLoad builds
 * Locale from fresh, cached or built-in text, picks the lookup function and raises changed. Set
 * replaces any requested code with en, so every call works with English.
 */
using System;
using UnityEngine;
using System.IO;

public static class MelberexLocale
{
	public static StrDelegate changed;
    public delegate string LocaleDelegate (int localeId);
    /// <summary>
    /// Assigned only in HandleLocaleLoad, so it stays null until the first load finishes; callers
    /// wait for changed before using it.
    /// </summary>
    public static LocaleDelegate GetString;
	static string currentLanguageCode = string.Empty;
	
	public static void LocalInit(string languageCode) {
		Set ("en");
	}

	public static void Set( string languageCode, bool chosen = false, long chooseTime = 0 ) {
		languageCode = "en";
		// Only a change of code starts a load; repeating the current code just updates the chosen
		// time.
		if (!currentLanguageCode.Equals(languageCode)) {
			Load(currentLanguageCode, languageCode);
			currentLanguageCode = languageCode;
            PlayerPrefs.SetString(PlayerPrefsKey.LOCALE, languageCode);
		}

		if( chosen )
		{
			if( chooseTime == 0 )
			{
				// Convert DateTime to milliseconds offset from 1/1/2015
				chooseTime = (long) ( DateTime.Now - System.DateTime.Parse( "1/1/2015 0:0:0" ) ).TotalMilliseconds;
			}
			
			PlayerPrefs.SetString( PlayerPrefsKey.LOCALE_CHOOSE_TIME, chooseTime + "" );
		}
	}

	static void Load(string prevLanguageCode, string languageCode) {
        URL urls = (URL)Resources.Load("config/URL");
        // Cancels the previous language's request before starting the new one; on the first call
        // the previous code is empty.
        ResourceLoader.instance.CancelLoad(
            GetPathToLocale(
                prevLanguageCode,
                urls.cnServerUrl
            )
        );
		ResourceLoader.instance.Load(GetPathToLocale(languageCode, urls.cnServerUrl), HandleLocaleLoad);
	}
	
	static void HandleLocaleLoad(WWW www, bool timeOut) {
		string text = string.Empty;
		if (!timeOut && www.error == null && www.text.IndexOf("<!DOCTYPE HTML>", StringComparison.OrdinalIgnoreCase) < 0) {
			WWWFileMethods.CacheText(www);
            text = www.text;
		}
		else {
			text = WWWFileMethods.GetCachedText(www);
		}
		
		if (text != string.Empty) {
			Locale.InitWithText(text, WWWFileMethods.GetLocalCachePath(www));
        }
        else {
			Locale.Init(currentLanguageCode);
		}

		if (currentLanguageCode.Equals(LanguageCode.ARABIC)) {
			GetString = GetArabicString;
		}
		else {
			GetString = Locale.GetString;
		}
		// changed is invoked without a null check, so a handler must be subscribed before a load
		// completes.
		changed(GetCode());
	}

	static string GetArabicString(int hashCode) {
		return ArabicSupport.ArabicFixer.Fix(Locale.GetString(hashCode));
	}

	static string GetPathToLocale(string languageCode, string serverUrl) {
		return Path.Combine(serverUrl, Path.Combine("locale", Locale.CodeToName(languageCode)+".txt"));
	}

	#region Getters
	public static string GetCode() {
		return currentLanguageCode;
	}
	#endregion 
	
	#region Properties	
	public static bool Initialized {
		get {
			return !currentLanguageCode.Equals(string.Empty);
		}
	}
	
	public static string[] Codes {
        get {
			return new string[] { "en", "fr", "it", "ru", "tr", "pt", "es", "ja", "zh", "ko" };
		}
	}
	#endregion
}
