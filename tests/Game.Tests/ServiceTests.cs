/*
 * Exercises the ad, notification, sharing, promotion, LAN and encrypted-preference services
 * through the same Host as the screen tests. Banner and Interstitials read the fake AdMob
 * controller; the first banner is the standard one and Banners[1] is the rectangle. Until advances
 * frames with short real sleeps so real TCP sockets can make progress. RunTest stands for
 * relaunching the process: stored prefs survive while a new Test object either stores values or
 * fetches and prints them.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PRIDALIN;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Prefix of the fully qualified Java method names that Host.JavaCalls records.
    /// </summary>
    const string Java = "com.game.nativebridge.NativeBridge.";

    static GoogleMobileAdBanner Banner => AndroidAdMobController.instance.Banners[0];

    static int Interstitials => AndroidAdMobController.instance.InterstitialsShown;

    /// <summary>Frames with a little real time between them, for real TCP.</summary>
    static bool Until(Func<bool> condition)
    {
        // At most 300 rounds, about three seconds of real time; the condition is checked once more
        // after the loop so a late success still counts.
        for (int i = 0; i < 300 && !condition(); i++)
        {
            Thread.Sleep(10);
            Host.Frame();
        }
        return condition();
    }

    /// <summary>A new run of the process: same prefs folder, a Test object with Fetch as set.</summary>
    static void RunTest(bool fetch)
    {
        Host.Reset();
        Game.With<Test>().Fetch = fetch;
        Host.Frame();
    }

    [Fact]
    public void AdsShowTheBannerSwapInTheRectangleHideWhenRemovedAndShowAnInterstitialEvery120Seconds()
    {
        Game.Fresh();
        Game.Start(0);
        Host.Frame();
        var rect = AndroidAdMobController.instance.Banners[1];
        Assert.True(Banner.IsOnScreen);
        Assert.False(rect.IsOnScreen);
        PRIDALINAdManager.ShowAds(false);
        Assert.False(Banner.IsOnScreen);
        PRIDALINAdManager.ShowAds(true);
        Assert.True(Banner.IsOnScreen);
        var manager = GameObject.Find("PRIDALINAdManager").GetComponent<PRIDALINAdManager>();
        manager.ShowRectAds();
        // Showing the rectangle hides the banner, and hiding it with true brings the banner back.
        Assert.True(rect.IsOnScreen && !Banner.IsOnScreen);
        manager.HideRectAds(true);
        Assert.True(!rect.IsOnScreen && Banner.IsOnScreen);

        Game.With<FullAdInPlayArea>();
        Game.With<ShowBanner>();
        // No interstitial at 119 s, one at 121, two at 241: one every 120 s.
        Host.Run(119);
        Assert.Contains("Banner Shows", Host.Log);
        Assert.Equal(0, Interstitials);
        Host.Run(2);
        Assert.Equal(1, Interstitials);
        Host.Run(120);
        Assert.Equal(2, Interstitials);

        // Setting the flag hides the banner at once and persists 999 under RemoveAd.
        PRIDALINAdManager.isAdRemoved = true;
        Assert.False(Banner.IsOnScreen);
        Assert.Equal(999, PlayerPrefs.GetInt("RemoveAd"));
    }

    /// <summary>RemoveAd stored before the start screen (no banner set up) or after it (ShowAds refuses).</summary>
    [Theory]
    [InlineData(999, true, false)]
    [InlineData(999, false, false)]
    [InlineData(998, true, true)]
    [InlineData(998, false, true)]
    public void OnlyRemoveAd999KeepsTheBannerHidden(int stored, bool beforeStart, bool shown)
    {
        Game.Fresh();
        // Stored before start, the value is read when the ads are set up; stored later, it is read
        // by ShowAds(true).
        if (beforeStart)
            PlayerPrefs.SetInt("RemoveAd", stored);
        Game.Start(0);
        Host.Frame();
        if (!beforeStart)
        {
            PRIDALINAdManager.ShowAds(false);
            PlayerPrefs.SetInt("RemoveAd", stored);
            PRIDALINAdManager.ShowAds(true);
            Host.Frame();
        }
        Assert.Equal(shown, AndroidAdMobController.instance.Banners.Any(b => b.IsOnScreen));
    }

    [Fact]
    public void NativeBridgeSchedulesDailyNotificationsReportsTheScreenSizeAndSharesAScreenshot()
    {
        Game.Fresh();
        Game.Start(0);
        var scheduled = AndroidNotificationManager.instance.Scheduled;
        scheduled.Clear();
        AndroidSocialGate.Shared.Clear();
        Screen.width = 800;
        Screen.height = 480;
        var bridge = PRIDALINAndroidNativeBridge.Instance;
        bridge.SetGameNotification("Alien Arena", "Come back");
        // Forty-nine daily notifications, at day × 86400 seconds for days 1 to 49; entries under
        // one day are left out of the comparison.
        Assert.Equal(Enumerable.Range(1, 49).Select(day => day * 86400), scheduled.Where(n => n.Seconds >= 86400).Select(n => n.Seconds));
        Assert.All(scheduled, n => Assert.Equal(("Alien Arena", "Come back"), (n.Title, n.Message)));

        var size = Vector2.zero;
        // The callback fires on the next frame, with the screen size set above.
        bridge.GetAndroidScreenSize((w, h) => size = new Vector2(w, h));
        Host.Frame();
        Assert.Equal(new Vector2(800, 480), size);

        // The screenshot is captured on the next frame, so sharing comes after it; its texture
        // matches the 800x480 screen.
        bridge.TakeScreenShotToShare();
        Host.Frame();
        bridge.ShareIntentImage("Look");
        var shared = Assert.Single(AndroidSocialGate.Shared);
        Assert.Equal("Look", shared.Message);
        Assert.Equal((800, 480), (shared.Texture.width, shared.Texture.height));
    }

    /// <summary>Issue 4: StartCall makes the Java class, so these do not fail on a null.</summary>
    [Fact]
    public void PickersAndApkInstallReachTheBridgesJavaClass()
    {
        Game.Fresh();
        var bridge = PRIDALINAndroidNativeBridge.Instance;
        // Each call is recorded as the Java prefix plus the method name, in call order.
        bridge.ShowGalleryPicker();
        bridge.ShowCameraPicker();
        bridge.InstallApk(new byte[] { 1, 2 });
        Assert.Equal(new[] { Java + "ShowGallery", Java + "ShowCamera", Java + "InstallApk" }, Host.JavaCalls);
    }

    [Fact]
    public void MoreGamesRotateBannersListIconsScrollOpenStoreLinksAndBringTheAdBannerBackOnClose()
    {
        Game.Fresh();
        Game.Promo();
        Game.Start(0);
        // The image popup opens first on start and is closed so the more-games popup can be tested
        // alone.
        Assert.True(Host.RunUntil(() => GameObject.Find("PRIDALINImagePopUp"), 10));
        Host.Run(1);
        Assert.True(Host.Tap(GameObject.Find("PRIDALINImagePopup_CloseButton")));
        Host.Run(1);

        Assert.True(PRIDALINMorePopUp.Instance.Show());
        Assert.False(Banner.IsOnScreen);
        var upper = GameObject.Find("MorePop_Action_UpperBanner");
        // Texture width tells the two rotating banner images apart: 8 is the first and 2 the
        // second.
        Func<int> shown = () => upper.renderer.sharedMaterial.GetTexture("_Target").width;
        Assert.Equal(8, shown());
        Host.Run(4.5f);
        Assert.Equal(2, shown());
        Host.Run(5);
        Assert.Equal(8, shown());

        var icon = GameObject.Find("MorePop_Action_IconElements$com.example.game2");
        Assert.Equal("HorizontalElements_0", icon.transform.parent.name);
        Assert.Equal("Robot Street Fight", icon.transform.FindChild("GameTitle").GetComponent<TextMesh>().text);
        Assert.Equal("Ninja Rooftop Run", GameObject.Find("MorePop_Action_IconElements$com.example.game3").GetComponentInChildren<TextMesh>().text);

        var content = GameObject.Find("ContentParent").transform;
        foreach (var (from, to) in new[] { (200, 500), (500, 200) })
        {
            Host.MouseDown(new Vector2(100, from));
            Host.Frame();
            for (int i = 1; i <= 9; i++)
            {
                // Nine steps of 300 / 9 ≈ 33 px drag the content; while it is held, it sits
                // between 0.6 and 2.2 units from its resting y of 1.848677.
                Host.MouseMove(new Vector2(100, from + (to - from) * i / 9));
                Host.Frame();
            }
            Host.Run(0.5f);
            Assert.InRange(Math.Abs(content.localPosition.y - 1.848677f), 0.6f, 2.2f);
            Host.MouseUp();
            // A second after release it springs back to rest, to two decimals.
            Host.Run(1);
            Assert.Equal(1.848677f, content.localPosition.y, 2);
        }

        Assert.True(Host.Tap(icon));
        Assert.True(Host.Tap(upper));
        // The icon's link opens first, then the upper banner's.
        Assert.Equal(new[] { "market://details?id=com.example.game2", "market://details?id=com.example.game1" }, Host.OpenedUrls);
        // Waits for the rotation to reach the second image before closing.
        Assert.True(Host.RunUntil(() => shown() == 2, 6));
        Assert.True(Host.Tap(GameObject.Find("MorePop_Close")));
        Host.Run(1.1f);
        Assert.Null(GameObject.Find("PRIDALINMorePopUp"));
        Assert.True(Banner.IsOnScreen);

        // Reopened on a list with one banner left and an HTML view among the icons: the banner
        // rotation starts from that banner and the popup shows the other icons.
        var list = PRIDALINPromotionV2.Instance.ListOfPromotionElements;
        // After removing the first element, the entry at index 1 is game3's; as an HTML view it
        // gets no icon, and the banner now links game2.
        list.RemoveAt(0);
        list[1].IsHTMLView = true;
        Assert.True(PRIDALINMorePopUp.Instance.Show());
        Host.Run(2.1f);
        Assert.Null(GameObject.Find("MorePop_Action_IconElements$com.example.game3"));
        Assert.True(Host.Tap(upper));
        Assert.Equal("market://details?id=com.example.game2", Host.OpenedUrls.Last());
    }

    [Fact]
    public void ImagePromotionShowsSizedToTheScreenOpensItsLinkOnATapThenHidesAndGivesTheInputBack()
    {
        Game.Fresh();
        Game.Promo();
        Game.Start(0);
        // The game receives no input while the image popup is up.
        Assert.True(Host.RunUntil(() => GameObject.Find("PRIDALINImagePopUp"), 10));
        Assert.False(MyInput.XInput);
        Host.Run(1);
        var image = GameObject.Find("PRIDALINImagePopup_ImageBG");
        // A 2:1 image scaled to 16.8 by 8.4 to fit the screen.
        Assert.Equal(16.8f, image.transform.localScale.x, 3);
        Assert.Equal(8.4f, image.transform.localScale.y, 3);
        Assert.True(Host.Tap(image));
        Assert.Equal(new[] { "market://details?id=com.example.game4" }, Host.OpenedUrls);
        Host.Run(1);
        Assert.Null(GameObject.Find("PRIDALINImagePopUp"));
        Assert.True(MyInput.XInput);
    }

    [Fact]
    public void LanSessionServesAPeerJoinsAServerShowsStatusNodesAndPingAndDisconnects()
    {
        Game.Fresh();
        var lan = Game.With<ConnectionScript>();
        // Binding port 0 lets the system choose a free port; the listener is stopped so
        // ConnectionScript can serve on that number.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var port = ((IPEndPoint)server.LocalEndpoint).Port;
        server.Stop();
        lan.NetPort = port;
        Host.Frame();
        Host.Click("Connect As Server");
        Host.Frame();
        using (var peer = new TcpClient())
        {
            peer.Connect(IPAddress.Loopback, port);
            // Polls with real sleeps until the server's status counts the peer.
            Assert.True(Until(() => Host.Labels.Contains("Connected Nodes :1")));
            Assert.Contains("Server Created Successfully", Host.Labels);
        }
        Host.Click("Disconnect");
        Host.Frame();
        Host.Frame();
        Assert.Contains("Connection is not established", Host.Labels);

        // For the client run, a real listener stays open on a fresh free port.
        server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        lan.IPAdd = "127.0.0.1";
        lan.NetPort = ((IPEndPoint)server.LocalEndpoint).Port;
        Host.Click("Connect As Client");
        Assert.True(Until(() => Host.Labels.Contains("Client Connected Successfully")));
        Assert.Contains(Host.Labels, label => label.StartsWith("Ping To Server"));
        Host.Click("Disconnect");
        Host.Frame();
        server.Stop();
    }

    [Fact]
    public void EncryptedPrefsStoredInOneRunPrintInTheNextAndAChangedValuePrintsTampered()
    {
        Game.Fresh();
        // The first run stores the values; the second fetches and prints them.
        RunTest(false);
        RunTest(true);
        Assert.Equal(new[] { "String : In the end", "Int : 534", "Float : 14.678" }, Host.Log);
        // Overwriting the stored string directly fails only the string's check, while the int and
        // float still print.
        PlayerPrefs.SetString("StringKey", "In the start");
        PlayerPrefs.Save();
        RunTest(true);
        Assert.Equal(new[] { "String Tampered", "Int : 534", "Float : 14.678" }, Host.Log);
    }

    /// <summary>With the string's change in the test above: each type refused, and nothing stored reads as tampered.</summary>
    [Theory]
    [InlineData("IntKey", "535", "String : In the end|Int Tampered|Float : 14.678")]
    [InlineData("FloatKey", "14.5", "String : In the end|Int : 534|Float Tampered")]
    [InlineData(null, null, "String Tampered|Int Tampered|Float Tampered")]
    public void EncryptedPrefsRefuseAChangedIntOrFloatAndAMissingKey(string key, string value, string printed)
    {
        Game.Fresh();
        // With no key nothing is stored beforehand, so every fetch reads as tampered.
        if (key != null)
        {
            RunTest(false);
            // Overwrites one stored entry with a plain value after the storing run.
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }
        RunTest(true);
        Assert.Equal(printed.Split('|'), Host.Log);
    }
}
