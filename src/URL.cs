/*
 * Asset holding web addresses and page anchors, several opened by the root menu.
 */
using UnityEngine;

public class URL : ScriptableObject
{
	public string cnServerUrl = null;
	public string privacyAndTermsOfUse = null;
	public string privacyPolicyAnchor = null;
	public string termsOfUseAnchor = null;
	public string rateGame = null;
	public string moreGames = null;
}
