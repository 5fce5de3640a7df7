/// <summary>
/// Holds the language code MelberexLocale checks to route strings through ArabicFixer.
/// </summary>
public static class LanguageCode
{
	public static readonly string ARABIC = "ar";
}
