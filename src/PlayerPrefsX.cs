/*
 * Stores string lists and booleans in PlayerPrefs, which natively hold only strings, ints and
 * floats.
 */
using System;
using UnityEngine;

public static class PlayerPrefsX 
{
	/// <summary>
	/// The list is stored as one comma-joined string. An element that contains a comma reads back
	/// as two.
	/// </summary>
	public static void SetStringList(string key, string[] strings)
	{
		PlayerPrefs.SetString (key, string.Join (",", strings));
	}

	public static string[] GetStringList(string key)
	{
		string stringList = PlayerPrefs.GetString (key, string.Empty);

		// An empty stored string and a missing key both give a zero-length array. This includes a
		// saved empty list or a list of one empty string.
		if (stringList.Equals (string.Empty)) 
		{
			return new string[0];
		}

		return stringList.Split (new char[] { ',' });
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt (key, BoolToInt (value));
	}

	/// <summary>
	/// Stored as 1 or 0. Only a stored 1 reads back as true.
	/// </summary>
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt (key, BoolToInt (defaultValue)) == 1;
	}

	private static int BoolToInt(bool defaultValue)
	{
		return defaultValue ? 1 : 0;
	}
}
