/*
 * Wraps an ad object taken from the Android activity through Unity's Java bridge. Init creates and
 * configures it, and the other methods forward calls to it. Every method does nothing off Android,
 * where IsReadyToPlayAds returns false.
 */
using UnityEngine;

public static class Ads
{
	static AndroidJavaObject freewheel;
	
	public static void Init()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

			string domain = "http://bea4.v.fwmrm.net";
			int networkId = 0;
			string siteSectionId = "YOUR_SITE_SECTION_ID";
			string profileId = "YOUR_PROFILE_ID";
			string siteSectionIdTemplateKeyName = "toon-dummy-ros";
			int nPixelsPerInch = 160;
			double videoViewportWidth = 90;
			// The other methods call this object, so on Android Init must run before them.
			freewheel = jo.Call<AndroidJavaObject>( "initFreeWheel" );	
			// Arguments are passed by position, so their order and types must match the Java
			// method's parameters.
			freewheel.Call ("SetConfig"
			                , domain
			                , networkId
			                , siteSectionId
			                , profileId
			                , siteSectionIdTemplateKeyName
			                , nPixelsPerInch
			                , videoViewportWidth);		
		}
	}
	
	public static void RequestAds()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			freewheel.Call ("requestAds");
		}
	}
	
	public static void ShowAds()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			freewheel.Call ("showAds");
		}
	}
	
	public static bool IsReadyToPlayAds() {
		if(Application.platform == RuntimePlatform.Android)
		{
			return freewheel.Call<bool>("isReadyToPlayAds");			
		}
		return false;
	}
}
