// Stand-in for the AndroidNative plug-in's AdMob controller: banners and interstitials "load" on the
// next frame, fire the plug-in's events by name, and what is shown is recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidAdMobController : MonoBehaviour
{
    private static AndroidAdMobController _instance;

    public string BannerId;
    public string InterstitialId;

    /// <summary>
    /// Every banner made by CreateAdBanner, in order.
    /// </summary>
    public List<GoogleMobileAdBanner> Banners = new List<GoogleMobileAdBanner>();

    /// <summary>
    /// How many times ShowInterstitialAd was called.
    /// </summary>
    public int InterstitialsShown;

    private bool interstitialRequested;
    private Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

    public static AndroidAdMobController instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AndroidAdMobController");
                _instance = go.AddComponent<AndroidAdMobController>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    public void Init(string bannerId, string interstitialId)
    {
        BannerId = bannerId;
        InterstitialId = interstitialId;
    }

    /// <summary>
    /// The banner loads on the next Update.
    /// </summary>
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        GoogleMobileAdBanner banner = new GoogleMobileAdBanner(anchor, size);
        Banners.Add(banner);
        return banner;
    }

    public void addEventListener(string eventName, Action handler)
    {
        List<Action> handlers;
        if (!listeners.TryGetValue(eventName, out handlers))
        {
            handlers = new List<Action>();
            listeners[eventName] = handlers;
        }
        handlers.Add(handler);
    }

    /// <summary>
    /// The interstitial loads on the next Update.
    /// </summary>
    public void LoadInterstitialAd()
    {
        interstitialRequested = true;
    }

    public void ShowInterstitialAd()
    {
        InterstitialsShown++;
        Dispatch("on_interstitial_ad_opened");
    }

    void Update()
    {
        foreach (GoogleMobileAdBanner banner in Banners.ToArray())
        {
            if (!banner.IsLoaded)
            {
                banner.Load();
                Dispatch("on_banner_ad_loaded");
            }
        }

        if (interstitialRequested)
        {
            interstitialRequested = false;
            Dispatch("on_interstitial_ad_loaded");
        }
    }

    private void Dispatch(string eventName)
    {
        List<Action> handlers;
        if (listeners.TryGetValue(eventName, out handlers))
        {
            // A copy, so a handler may add listeners while this runs.
            foreach (Action handler in handlers.ToArray())
            {
                handler();
            }
        }
    }
}
