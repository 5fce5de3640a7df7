/*
 * MonoBehaviour that starts ads in Awake and sends the Upsight app-open request on Start and on
 * each resume from pause.
 */
using UnityEngine;
public class Business : MonoBehaviour 
{
	#region Ads

	public void HandleAdsEnded() {
	}
	#endregion

	public void Lose() {
	}

	#region Lifetime

	void Awake () {
		// Init must come before RequestAds, because it creates the object that RequestAds calls on
		// Android.
		Ads.Init();
		Ads.RequestAds();
	}
	
	// Use this for initialization
	void Start () {
		
		// Initialize Upsight
		Upsight.init( upsightAndroidAppToken, upsightAndroidAppSecret, null );
		
		Upsight.requestAppOpen();

		// Register for push notifications
		if( upsightRegisterForPushNotifications )
			Upsight.registerForPushNotifications();
	}

	void OnApplicationPause( bool pauseStatus )
	{
		// pauseStatus is false when the app resumes.
		if( !pauseStatus ) {
			Upsight.requestAppOpen();
		}
	}

	#endregion

	#region Wallet
	bool upsightRegisterForPushNotifications = false;

	string upsightAndroidAppToken = "YOUR_UPSIGHT_APP_TOKEN";

	string upsightAndroidAppSecret = "YOUR_UPSIGHT_APP_SECRET";
	#endregion
}
