// Stand-in for the AndroidNative plug-in's AdMob banner: keeps whether it is loaded and on screen.
using UnityEngine;

public class GoogleMobileAdBanner
{
    public readonly TextAnchor anchor;
    public readonly GADBannerSize size;

    public bool ShowOnLoad;

    public GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        this.anchor = anchor;
        this.size = size;
    }

    public bool IsLoaded { get; private set; }

    public bool IsOnScreen { get; private set; }

    public int width
    {
        get
        {
            return size == GADBannerSize.MEDIUM_RECTANGLE ? 300 : 320;
        }
    }

    public int height
    {
        get
        {
            return size == GADBannerSize.MEDIUM_RECTANGLE ? 250 : 50;
        }
    }

    /// <summary>
    /// An unloaded banner is only marked to show once it loads.
    /// </summary>
    public void Show()
    {
        if (IsLoaded)
        {
            IsOnScreen = true;
        }
        else
        {
            ShowOnLoad = true;
        }
    }

    public void Hide()
    {
        if (IsLoaded)
        {
            IsOnScreen = false;
        }
        else
        {
            ShowOnLoad = false;
        }
    }

    /// <summary>
    /// Called by AndroidAdMobController when the banner's load completes.
    /// </summary>
    internal void Load()
    {
        IsLoaded = true;
        if (ShowOnLoad)
        {
            IsOnScreen = true;
        }
    }
}
