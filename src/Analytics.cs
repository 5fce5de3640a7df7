/*
 * Receives a custom event name and its data as JSON text.
 */
using UnityEngine;

public class Analytics
{
	public static void TrackCustomEvent( string eventName, string jsonDict)
	{

	}
}
