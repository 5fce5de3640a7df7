/*
 * Maps language codes to font asset names through a config asset loaded from Resources, then loads
 * the matching font. It falls back to the default name when no code matches.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageFont {
    public string languageCode;
    public string fontAssetName;
}

public class FontConfig : ScriptableObject {
    public string defaultFontName;
    public LanguageFont[] languageFonts;

    private string GetLanguageFontName(string languageCode) {
        foreach (var languageFont in languageFonts) {
            if (languageFont.languageCode.Equals(languageCode))
                return languageFont.fontAssetName;
        }
        return defaultFontName;
    }

    public static Font GetLanguageFont(string languageCode) {
        var config = ((FontConfig)Resources.Load("config/fontConfig"));
        var font = (Font)Resources.Load("fonts/" + config.GetLanguageFontName(languageCode));
        // The config reference is dropped before UnloadUnusedAssets so the config asset can be
        // unloaded, while the returned font stays referenced.
        config = null;
        Resources.UnloadUnusedAssets();

        if (font == null) {
            Debug.LogError("FontConfig: no font configured for " + languageCode + ". Configure it in Resources/config/fontConfig.asset.");
            return null;
        }
        return font;
    }
}
