// Stand-in for the AndroidNative plug-in's static interstitial calls: they hand on to AndroidAdMobController.
public static class AndroidNative
{
    public static void LoadInterstitialAd()
    {
        AndroidAdMobController.instance.LoadInterstitialAd();
    }

    public static void ShowInterstitialAd()
    {
        AndroidAdMobController.instance.ShowInterstitialAd();
    }
}
