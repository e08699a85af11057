using System.Collections;
using UnityEngine;

namespace PRIDALIN
{
/// <summary>
/// Manages the banner, rectangular and interstitial ads used by the game
/// </summary>
public class PRIDALINAdManager : MonoBehaviour
{
    #region Private vars only accessible by this script

    private static bool isRectAdsVisible = false;

    private static int orientation = -1;

    private static bool isAndroidAdsVisible = false;

    public static bool isAdCalled = false;

    // Show ads at top or bottom of the screen

    private static PRIDALINAdManager.AdPosition _adPosition;

    private static string _adMobBannerID;

    private static string _adMobIntertialID;

    #endregion

    private static bool isBugReporterVisible;

    private static string[] ListOfAllTestIds = new string[] {
		"131f5395f99a86c6907475602485bab9",
		"a171247399bd5000005ddeb40d76217d",
		"8f6f8d090c1e79a46b14afac319c9f83",
		"1d53ead9956005c468b4484964c86bb4",
		"6379f48c297b38d1426434a50f6dff81",
		"9a3ae4998c4799f058c80f232d6eedd5",
		"fd46f5433d14fd46ab968e58c9500b48",
		"8bd050424bc26c7c2d64c92cc20261d9",
		"8803f8161f66e7fc810a7ae74e4e8941",
		"655a13d6bdf475bfa045a57db897a9c2",
		"9e1812b0174b8f819f254756ae0ffd57",
		"2d9b1e90f9224712fe2741622b9ba371",
		"29e9060b68ab8ac2370e097dcfadd15d",
		"9fb9a4da509efb2bb418c282a85f790f",
		"d08ee79738e030abb2f915b85182000b",
		"1b2cc388f73dcc651ba0033ffbd31074",
		"ec1dc98545565f4464911f79aeafc9a1",
		"1c2a3f17dce558dc798a5f0fc8900b32",
		"71084807b6010841999491d128a64e60",
		"5c3163b99fbd38040639a67d1f907199",
		"32f4c3bb012444cd222285802fa3209c",
		"7fb2e791e9cf07202948f62bc1706f51",
	};

    #region Ad Management

    /// <summary>
    /// Specify ads potion in the game screen
    /// </summary>
    public enum AdPosition
    {
        TOP,
        BOTTOM
    }

    

    /// <summary>
    /// Reads the orientation asset once and caches the result, where -1 means not read yet. The
    /// result is 0 only when the asset text matches exactly, and 1 otherwise.
    /// </summary>
    public static int GetOrientation()
    {
        if (orientation == -1)
        {
            var asset = (TextAsset)Resources.Load("PRIDALINData/GameOrientation");

            if (asset.text == "MA==")
                orientation = 0;
            else
                orientation = 1;
            // Only the derived int is kept, so the text asset is released right away.
            Resources.UnloadAsset(asset);
        }
        return orientation;
    }

    /// <summary>
    /// Singleton instance of the AdManager 
    /// can be used anywhere in your game script to access any method available
    /// </summary>
    public static PRIDALINAdManager Instance;

    public string AdMobID = "YOUR_ADMOB_BANNER_ID";

    public string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";

    public AdPosition adPosition = AdPosition.BOTTOM;

    /// <summary>
    /// Finishes only once the device reports some network reachability. It checks again every 10
    /// seconds.
    /// </summary>
    public IEnumerator CheckInLoop()
    {
        while (Application.internetReachability == NetworkReachability.NotReachable)
            yield return new WaitForSeconds(10);
    }

    public void ShowRectAds()
    {
        PRIDALINAndroidNativeBridge.Instance.ShowRectAds();
    }

    /// <summary>
    /// Hide rectangular ads
    /// </summary>
    /// <param name="showBannerAds">Should reshow the banner ads once the rectangular ads is hidden</param>
    public void HideRectAds(bool showBannerAds)
    {
        PRIDALINAndroidNativeBridge.Instance.HideRectAds(showBannerAds);
    }

    private void Awake()
    {
        name = "PRIDALINAdManager";

        // Runs before the duplicate check in AwakeDelay, so copies that are then destroyed also
        // call Init.
        PRIDALINAndroidNativeBridge.Instance.Init();

       
        // Stores the cached orientation (0 or 1) in PlayerPrefs and writes it to disk.
        PlayerPrefs.SetInt("Orientation", GetOrientation());
        PlayerPrefs.Save();

        AwakeDelay();
    }

    private void AwakeDelay()
    {
        // The first instance becomes the singleton, and later copies destroy themselves before
        // touching ads.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // This boolean was made in-order to not permit the Admob Ads more than once within the scope of the game  
        if (isAdCalled)
        {
            return;
        }
        // Set before the removed-ads check, so ad setup is skipped for the rest of the session
        // even when ads were removed at this point.
        isAdCalled = true;

        if (isAdRemoved)
        {
            return;
        }
        PRIDALINAndroidNativeBridge.Instance.InitAdMobAds(AdMobID, InterstitialID,
            adPosition == AdPosition.BOTTOM ? PRIDALINAndroidNativeBridge.ADBannerAlignment.BOTTOM : PRIDALINAndroidNativeBridge.ADBannerAlignment.TOP, true);
        isAndroidAdsVisible = true;
        // Only reached when ads are set up. Otherwise the object is not made persistent and
        // unloads with its scene.
        DontDestroyOnLoad(gameObject);

    }

    /// <summary>
    /// Checks whether the ads are visible or not
    /// </summary>
    public static bool isVisible
    {
        get { return isAndroidAdsVisible; }
    }

    /// <summary>
    /// Does nothing once ads are removed. It only loads an interstitial and does not show it.
    /// </summary>
    public static void LoadGoogleInterstisialDelay()
    {
        if (isAdRemoved)
        {
            return;
        }
        PRIDALINAndroidNativeBridge.Instance.LoadInterstitial();
    }

    public static void ShowGoogleLoadGoogleInterstisial()
    {
        if (isAdRemoved)
        {
            return;
        }
        PRIDALINAndroidNativeBridge.Instance.ShowInterstitial();
    }

    /// <summary>
    /// Shows the banner ads
    /// </summary>
    /// <param name="doShow">Should banner ads be visible (true to show ads else false)</param>
    public static void ShowAds(bool doShow)
    {
        // The banner hides whenever any condition fails, so removed ads or a visible bug reporter
        // override a show request.
        if (doShow && !isAdRemoved && !isBugReporterVisible) {
            PRIDALINAndroidNativeBridge.Instance.ShowBannerAd();
            isAndroidAdsVisible = true;
		}
        else
        {
            PRIDALINAndroidNativeBridge.Instance.HideBannerAd();
            isAndroidAdsVisible = false;
        }
    }

    /// <summary>
    /// Specify whether ads are removed (stored in the player preferences)
    /// </summary>
    public static bool isAdRemoved {
        get
        {
            // Ads count as removed only when the stored value is exactly 999. A missing key reads
            // as 0.
            if (PlayerPrefs.GetInt("RemoveAd") == 999)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                // Saved at once so the removal is written to disk, and the banner is hidden
                // immediately.
                PlayerPrefs.SetInt("RemoveAd", 999);
                PlayerPrefs.Save();

                ShowAds(false);
            }
            else
            {
                PlayerPrefs.SetInt("RemoveAd", 0);
                PlayerPrefs.Save();
            }
        }
    }
    #endregion
}

}
