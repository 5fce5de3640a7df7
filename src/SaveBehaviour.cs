using System.Collections.Generic;

using UnityEngine;

public class SaveBehaviour : MonoBehaviour 
{
    Dictionary<string , MergeDelegate> localExternalMerges;

	[HideInInspector]
	public Game game;

	public static SaveBehaviour instance;

    #if UNITY_IPHONE

    [System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void _saveInt(string key, int value);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _saveString(string key, string value);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _saveStringList(string key, string[] stringList, int count);
    
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern int _getiCloudInt(string key, int defaultValue);

    #else

    private static void _saveInt(string key, int value) {}

    private static void _saveString(string key, string value) {}

    private static void _saveStringList(string key, string[] stringList, int count) {}

    private static int _getiCloudInt(string key, int defaultValue)
    {
        return 0;
    }

    #endif

	void Start()
	{
		game = Game.GetInstance();
	}

    public void SaveString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        _saveString(key, value);
    }

	public void SaveInt(string key, int value)
	{
        PlayerPrefs.SetInt(key, value);
        _saveInt(key, value);
	}

    public void SaveStringList(string key, string[] stringList)
    {
        PlayerPrefsX.SetStringList(key, stringList);
        _saveStringList(key, stringList, stringList.Length);
    }

	public void HandleBestHamburgerCountIncremented(int newBestHamburgerCount)
	{
        SaveInt(PlayerPrefsKey.BEST_HAMBURGUER_SCORE, newBestHamburgerCount);
	}

	public void HandleBestScoreIncremented(int newBestScore)
	{
        SaveInt(PlayerPrefsKey.BEST_SCORE, newBestScore);
	}


    public void Reset()
    {
        LocalReset();
    }

    void LocalReset()
    {
        Score.Reset();
        RecipeBook.Instance.Reset();

        PlayerPrefs.SetInt(PlayerPrefsKey.BEST_SCORE, 0);
        PlayerPrefs.SetInt(PlayerPrefsKey.BEST_HAMBURGUER_SCORE, 0);
        PlayerPrefsX.SetStringList(PlayerPrefsKey.UNLOCKED_RECIPES, new string[0]);
    }
		
	void OnApplicationQuit()
	{
		PlayerPrefs.Save();
	}
}
