/*
 * Bridges a Unity game to Android features: AdMob banner, rectangle and interstitial ads,
 * repeating local notifications, screenshot sharing, APK install and gallery or camera pickers.
 * Callers reach everything through the lazily created singleton, which binds a Java class used by
 * the install, picker and integer-query calls. Ad calls require InitAdMobAds first; it creates two
 * shared static banners and registers controller listeners. The controller's event names are
 * routed to private handlers, which forward to the public delegates when a subscriber is attached.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class PRIDALINAndroidNativeBridge : MonoBehaviour
{
	public enum ADBannerAlignment
	{
		TOP,
		BOTTOM
	}
	
	
	/// <summary>
	/// Shared singleton, created on first access to Instance and reused afterwards.
	/// </summary>
	private static PRIDALINAndroidNativeBridge instance;
	private AndroidJavaClass androidClass;
	
	public	delegate	void	OnGotScreenSize(float width, float height);
	
	public delegate void	EventOnBannerAdLoaded();
	public EventOnBannerAdLoaded					eventOnBannerAdLoaded;
	
	public delegate void	EventOnBannerAdClosed();
	public EventOnBannerAdClosed					eventOnBannerAdClosed;
	
	public delegate void	EventOnBannerAdFailedToLoad();
	public EventOnBannerAdFailedToLoad				eventOnBannerAdFailedToLoad;
	
	public delegate void	EventOnBannerAdOpened();
	public EventOnBannerAdOpened					eventOnBannerAdOpened;
	
	
	
	
	public delegate void	EventOnInterstitialAdClosed();
	public EventOnInterstitialAdClosed				eventOnInterstitialAdClosed;
	
	public delegate void	EventOnInterstitialAdFailedToLoad();
	public EventOnInterstitialAdFailedToLoad		eventOnInterstitialAdFailedToLoad;
	
	public delegate void	EventOnInterstitialAdLoaded();
	public EventOnInterstitialAdLoaded				eventOnInterstitialAdLoaded;
	
	public delegate void	EventOnInterstitialAdOpened();
	public EventOnInterstitialAdOpened				eventOnInterstitialAdOpened;
	
	
	
	public delegate void	DidImageReceivedFromPicker( string path );
	public DidImageReceivedFromPicker				didImageReceivedFromPicker;
	
	
	private static bool							lastInputXEnabled = true;
	
	public static float							ScreenDensity = 1.0f;
	
	/// <summary>
	/// On first access this builds a new GameObject, adds this component and sends it "StartCall".
	/// Unity's SendMessage runs synchronously, so androidClass is bound before the instance is
	/// returned.
	/// </summary>
	public static PRIDALINAndroidNativeBridge Instance
    {
		get
		{
			if (instance == null)
			{
				
				
				GameObject go = new GameObject("PRIDALINAndroidNativeBridge");
				instance = go.AddComponent<PRIDALINAndroidNativeBridge>();
				instance.SendMessage("StartCall");
			}

			return instance;
		}
	}
	
	public	void		Init()
	{
	}
	
	/// <summary>
	/// Binds the Java class used by InstallApk, the picker methods and checkMyIntOnJava. A
	/// component added some other way than through Instance skips this call and leaves androidClass
	/// null.
	/// </summary>
	void StartCall()
	{
		androidClass = new AndroidJavaClass("com.game.nativebridge.NativeBridge");
	}
	
	/// <summary>
	/// Static, so only the first SetGameNotification call in a process schedules anything.
	/// </summary>
	static private bool	notificationShown = false;
	
	public void SetGameNotification( string title , string message )
	{
		if (!notificationShown)
		{
			notificationShown = true;
			SetNotificationOnTime (title, message, System.DateTime.Now.AddMinutes (1));
		}
	}
	
	/// <summary>
	/// Cancels all pending local notifications first, so repeated scheduling replaces the old set
	/// instead of adding to it. Debug builds also get one notification 10 seconds out, for quick
	/// checking.
	/// </summary>
	private void SetNotificationOnTime( string title , string message, DateTime onTime )
	{
		
		AndroidNotificationManager.instance.CancelAllLocalNotifications ();
		
		if(Debug.isDebugBuild) {
			AndroidNotificationManager.instance.ScheduleLocalNotification( title, message, 10 );
		}
		
		// Delays are in seconds, 86400 being one day: i=1 gives 1 day, i=49 gives 49 days, so 49
		// daily reminders in all.
		for(int i=1;i<50;++i) {
		  AndroidNotificationManager.instance.ScheduleLocalNotification( title, message, i*86400 );
		}
	}
	
	/// <summary>
	/// Guard used by the ad methods: logs an error and returns true until InitAdMobAds has run.
	/// </summary>
	private bool	AdMobInitError()
	{
		if (!adsInitDone)
		{
			Debug.LogError( "Call PRIDALINAndroidNativeBridge.Instance.InitAdMobAds first before using Admob Functions" );
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Set only after InitAds returns, and static, so it stays set for the whole process.
	/// </summary>
	static bool	adsInitDone = false;
	public void InitAdMobAds ( string bannerID , string interstitialID, ADBannerAlignment adbannerAlignment , bool showBannerAdOnLoad )
	{
		InitAds ( bannerID , interstitialID, adbannerAlignment, showBannerAdOnLoad );
		adsInitDone = true;
	}
	
	
	public void RequestBanner ()
	{
		if( AdMobInitError() )
		{
			return;
		}
	}
	
	public void SetTestIds ( string[] testIds)
	{
	}
	
	/// <summary>
	/// Both banners are null until InitAds creates them, which is why ad methods check
	/// AdMobInitError before touching them.
	/// </summary>
	public static GoogleMobileAdBanner	adBannerPlgnin;
	public static GoogleMobileAdBanner	adRectPlgnin;
	
	public void ShowBannerAd()
	{
		if( AdMobInitError() )
		{
			return;
		}
		
		adBannerPlgnin.Show();
	}
	
	public void HideBannerAd()
	{
		if( AdMobInitError() )
		{
			return;
		}
		
		adBannerPlgnin.Hide();
	}
	
	/// <summary>
	/// Swaps the bottom or top banner for the medium rectangle, but only once the rectangle has
	/// loaded; otherwise nothing changes.
	/// </summary>
	public void ShowRectAds()
	{
		if( AdMobInitError() )
		{
			return;
		}
		
		if( adRectPlgnin.IsLoaded )
		{
			adBannerPlgnin.Hide();
			adRectPlgnin.Show();
		}
	}
	
	public bool isRectAdsVisible
	{
		get
		{
			return adRectPlgnin.IsLoaded;
		}
	}
	
	/// <summary>
	/// Hides the rectangle only if it is on screen. The standard banner is shown again only when
	/// the caller asks for it.
	/// </summary>
	public void HideRectAds( bool showBannerAds )
	{
		if( AdMobInitError() )
		{
			return;
		}
		
		if( adRectPlgnin.IsOnScreen )
			adRectPlgnin.Hide();
		
		if( showBannerAds )
			adBannerPlgnin.Show();
	}
	
	public void LoadInterstitial()
	{
		if( AdMobInitError() )
		{
			return;
		}
		AndroidNative.LoadInterstitialAd();
	}
	
	public void ShowInterstitial()
	{
		if( AdMobInitError() )
		{
			return;
		}
		
		AndroidNative.ShowInterstitialAd();
	}
	
	
	
	/// <summary>
	/// Initialises the controller with both unit IDs, then creates a smart banner at the chosen
	/// edge and a centred medium rectangle that never shows by itself. Finally it maps each
	/// controller event name to the handler that forwards it.
	/// </summary>
	private void InitAds ( string bannerID, string intertisialID , ADBannerAlignment adbannerAlignment , bool showBannerAdOnLoad )
	{

		//ADMOB INCLUDE_START
		AndroidAdMobController.instance.Init( bannerID, intertisialID );
		
		// BOTTOM maps to TextAnchor.LowerCenter; TOP and any other value map to UpperCenter.
		adBannerPlgnin = AndroidAdMobController.instance.CreateAdBanner (( adbannerAlignment == ADBannerAlignment.BOTTOM ) ? 	TextAnchor.LowerCenter : TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
		
		adBannerPlgnin.ShowOnLoad = showBannerAdOnLoad;
		
		adRectPlgnin = AndroidAdMobController.instance.CreateAdBanner( TextAnchor.MiddleCenter, GADBannerSize.MEDIUM_RECTANGLE );
		adRectPlgnin.ShowOnLoad = false;
		
		AndroidAdMobController.instance.addEventListener( "on_interstitial_ad_loaded", 	OnInterstisialsLoaded);
		AndroidAdMobController.instance.addEventListener( "on_interstitial_ad_opened", 	OnInterstisialsOpen);
		
		AndroidAdMobController.instance.addEventListener( "on_interstitial_ad_closed", 			OnInterstitialAdClosed);
		AndroidAdMobController.instance.addEventListener( "on_interstitial_ad_failed_loading", OnInterstitialAdFailedToLoad);
		
		
		
		AndroidAdMobController.instance.addEventListener( "on_banner_ad_loaded", 			OnBannerAdLoaded);
		AndroidAdMobController.instance.addEventListener( "on_banner_ad_closed", 			OnBannerAdClosed);
		AndroidAdMobController.instance.addEventListener( "on_banner_ad_failed_loading", 	OnBannerAdFailedToLoad);
		AndroidAdMobController.instance.addEventListener( "on_banner_ad_opened", 			OnBannerAdOpened);
		//ADMOB INCLUDE_END
	}
	
	/// <summary>
	/// Runs the coroutine, which calls the callback before its first yield, so the result arrives
	/// during this call.
	/// </summary>
	public void GetAndroidScreenSize( OnGotScreenSize onGotScreenSize )
	{
		//ADMOB INCLUDE_START
		StartCoroutine( WaitAndSendScreenSize( onGotScreenSize ) );
		//ADMOB INCLUDE_END
	}
	/// <summary>
	/// Default rectangle size of 300 by 250, replaced by the real banner size once the rectangle
	/// exists.
	/// </summary>
	public static float			rectAdsWidth		= 300.0f;
	public static float			rectAdsHeight		= 250.0f;
	
	private static bool	rectAdsSizeFetched		= false;
	
	/// <summary>
	/// Copies the rectangle's size and loaded state into the statics when it exists, then reports
	/// Screen.width and Screen.height in pixels to the callback.
	/// </summary>
	private IEnumerator WaitAndSendScreenSize( OnGotScreenSize onGotScreenSize )
	{
		print ("*****WaitAndSendScreenSize(OnGotScreenSize onGotScreenSize)");
		if (adRectPlgnin != null)
		{
			rectAdsWidth			= adRectPlgnin.width;
			rectAdsHeight			= adRectPlgnin.height;
			rectAdsSizeFetched		= adRectPlgnin.IsLoaded;
		}
		
		//ADMOB INCLUDE_START
		print ("*-*-*-*-rectAdsSize : " + rectAdsWidth + "," + rectAdsHeight + ":: rectAdsSizeFetched : " + rectAdsSizeFetched + " :: isRectAdsVisible : " + isRectAdsVisible);
		//ADMOB INCLUDE_END
		
		//ADMOB INCLUDE_START
		onGotScreenSize( Screen.width, Screen.height );
		//ADMOB INCLUDE_END
		
		yield break;
	}
	
	/// <summary>
	/// Passes the raw bytes to the Java side's static InstallApk.
	/// </summary>
	public void InstallApk(byte[] data)
	{
		androidClass.CallStatic("InstallApk", data);
	}

	
	//InterstisialsAds
	static bool IsInterstisialsAdReady;
	
	/// <summary>
	/// A loaded interstitial is shown straight away, then marked ready and the loaded event is
	/// raised.
	/// </summary>
	void OnInterstisialsLoaded() {
		
		AndroidAdMobController.instance.ShowInterstitialAd();
		IsInterstisialsAdReady = true;
		
		OnInterstitialAdLoaded();
		
	}
	
	/// <summary>
	/// Opening clears the ready flag set on load.
	/// </summary>
	void OnInterstisialsOpen() {
		
		IsInterstisialsAdReady = false;
		OnInterstitialAdOpened();

	}
	
	public bool interstialAdAvailableToLoad
	{
		get
		{
			return IsInterstisialsAdReady;
		}
	}
	
	//bannerAds
	void OnBannerAdLoaded() {
		Debug.Log ("Ad Loaded");
		if (eventOnBannerAdLoaded != null)
		{
    		eventOnBannerAdLoaded ();
		}
	}
	
	/// <summary>
	/// Like the other forwarding handlers, this raises its delegate only when a subscriber is
	/// attached.
	/// </summary>
	void OnBannerAdClosed() {
		if (eventOnBannerAdClosed != null)
		{
    		eventOnBannerAdClosed ();
		}
	}
	
	void OnBannerAdFailedToLoad() {
		if (eventOnBannerAdFailedToLoad != null)
		{
    		eventOnBannerAdFailedToLoad ();
		}
	}
	
	void OnBannerAdOpened() {
		
		if (eventOnBannerAdOpened != null)
		{
    		eventOnBannerAdOpened ();
		}

	}
	
	
	
	void OnInterstitialAdClosed()
	{
		if (eventOnInterstitialAdClosed != null)
		{
    		eventOnInterstitialAdClosed ();
		}
	}
	void OnInterstitialAdFailedToLoad() 
	{
		if (eventOnInterstitialAdFailedToLoad != null)
		{
    		eventOnInterstitialAdFailedToLoad ();
		}
	}
	
	void OnInterstitialAdLoaded() 
	{
		if (eventOnInterstitialAdLoaded != null)
		{
    		eventOnInterstitialAdLoaded ();
		}
	}
	
	void OnInterstitialAdOpened() 
	{
		if (eventOnInterstitialAdOpened != null)
		{
    		eventOnInterstitialAdOpened ();
		}
	}

	
	/// <summary>
	/// Only the "READY" message triggers the Java getMyInt call; the result is written to the
	/// guiText on this GameObject.
	/// </summary>
	public void checkMyIntOnJava(string message)
	{
		if (message == "READY") 
		{
			string mMessage = androidClass.CallStatic<int>("getMyInt").ToString();
			guiText.text = "My Int: " + mMessage;
		}
	}

	
	/// <summary>
	/// Saves "img.png". On mobile, Unity writes a relative screenshot path under
	/// persistentDataPath, the same place ShareIntentImage reads from.
	/// </summary>
	public void TakeScreenShotToShare()
	{
		Application.CaptureScreenshot("img.png");
	}
	
	public void ShareIntentImage( string messageToShow )
	{
		string fullPath = Application.persistentDataPath + "/img.png";
		// Starts at 1x1 because LoadImage resizes the texture to the image's real size.
		// ReadAllBytes throws if the screenshot file is not there yet.
		Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);      //Pick the texture from screenshot
		byte[] byteTexture = File.ReadAllBytes(fullPath);
		texture.LoadImage(byteTexture);
		
		
		AndroidSocialGate.StartShareIntent( messageToShow, messageToShow, texture, string.Empty ); 
		
		byteTexture = null;
		
		// The texture is destroyed once the share intent is started, then unused assets are
		// unloaded and a collection forced to release the decoded image memory.
		Destroy(texture);
		Resources.UnloadUnusedAssets();
		
		GC.Collect();
		
	}
	
	
	/// <summary>
	/// Unlike the ad handlers, this calls the delegate without a null check, so a subscriber must
	/// be assigned before a picker result arrives.
	/// </summary>
	void ImageReceivedFromPicker( string path)
	{
		didImageReceivedFromPicker( path );
	}

	/// <summary>
	/// Both pickers call static Java methods through androidClass, so they need the instance
	/// obtained via Instance.
	/// </summary>
	public void ShowGalleryPicker()
	{
		androidClass.CallStatic("ShowGallery");
	}
	
	public void ShowCameraPicker()
	{
		androidClass.CallStatic("ShowCamera");
	}
	
	public void ShowInWebView ( string  url )
	{
	}
	
	public void DestroyWebView()
	{
	}

}
