/*
 * Runs the menus and scene loading through the simulated host: the promotion popup read from a
 * PromoService.aspx reply, character selection in the start scene and in several earlier selection
 * screens, and the loading screens that lead to PlayMode01. The helpers write a reply folder,
 * register empty scenes, list which Player objects or clones exist, and set up a selection screen
 * on the main camera with six character prefabs. Step and Touch turn each selection screen's own
 * input into one advance of its selection: a tap on ArrowNext, a touch on a drawn GUI button, or a
 * touch at the middle of the screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Exactly 40 characters long. The popup test expects GameNameParent to be scaled to half for a
    /// name this long.
    /// </summary>
    const string Name40 = "Alien Blade Arena: The Forty Letter Name";

    /// <summary>A promotion host folder that holds only this PromoService.aspx reply.</summary>
    static string Reply(string json)
    {
        // A new GUID folder on every call keeps each test's reply apart from the others.
        var folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "PromoService.aspx"), json);
        return folder;
    }

    static void Scenes(params string[] names)
    {
        // Registers scenes that build nothing, in the order given, so the tests can check which
        // level was loaded by the scene's name.
        foreach (var name in names)
            Host.AddScene(name, () => { });
    }

    static string[] Shown() => Enumerable.Range(1, 6).Select(i => "Player" + i).Where(n => GameObject.Find(n) != null).ToArray();

    /// <summary>
    /// Unity names an instantiated object after its source followed by "(Clone)", so this lists
    /// everything the scripts spawned.
    /// </summary>
    static string[] Clones() => Host.Objects.Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name).ToArray();

    /// <summary>An earlier selection screen: its script on the main camera, six character prefabs, ArrowNext in view.</summary>
    static MonoBehaviour Selector(Type kind)
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        new GameObject("ArrowNext").AddComponent<BoxCollider>();
        var script = (MonoBehaviour)cam.AddComponent(kind);
        for (int i = 1; i <= 6; i++)
            kind.GetField("Character" + i).SetValue(script, Host.Prefab(new GameObject("C" + i)));
        if (script is touchArea area)
        {
            // Twice its native layout size, so its GUI is drawn scaled by 2.
            Screen.width = 960;
            Screen.height = 1600;
            area.alphaF = 1;
            area.btnSelPlayer = new Texture2D(1, 1);
            area.btnPlay = new Texture2D(1, 1);
        }
        Host.Frame();
        return script;
    }

    /// <summary>
    /// A complete tap: the touch begins in one frame and ends in the next.
    /// </summary>
    static void Touch(Vector2 at)
    {
        Host.TouchBegin(0, at);
        Host.Frame();
        Host.TouchEnd(0);
        Host.Frame();
    }

    /// <summary>Touches the middle of the GUI button drawn with this texture.</summary>
    static void Touch(Texture button)
    {
        var rect = Host.Drawn.First(d => d.texture == button && d.color.a > 0).rect;
        // GUI rectangles count y down from the top, while touch positions count up from the
        // bottom, so the centre's y is flipped against Screen.height. Only a draw with visible
        // alpha is taken.
        Touch(new Vector2(rect.center.x, Screen.height - rect.center.y));
    }

    static void Step(MonoBehaviour selector)
    {
        if (selector is startScene)
            Host.Tap(GameObject.Find("ArrowNext"));
        else if (selector is touchArea area)
            Touch(area.btnSelPlayer);
        else
            Touch(new Vector2(640, 360));
    }

    [Theory]
    [InlineData("YesToPopUp", "market://details?id=com.example.blade")]
    [InlineData("NoToPopUp", null)]
    public void PromotionReplyShowsItsShrunkNameTwoSecondsLaterAndTheAnswerClosesIt(string answer, string url)
    {
        Game.Fresh();
        Game.Promo(Reply("{\"Name\":\"" + Name40 + "\",\"PackageName\":\"com.example.blade\"}"));
        Game.Start();
        Assert.True(Host.RunUntil(() => GameObject.Find("PopUp") != null, 5));
        // The popup is expected no earlier than two seconds of game time.
        Assert.True(Time.time >= 2);
        Assert.NotNull(GameObject.Find("TranspernetBG"));
        Assert.Equal(Name40, GameObject.Find("GameName").GetComponent<TextMesh>().text);
        Assert.Equal(0.5f, GameObject.Find("GameNameParent").transform.localScale.x, 3);
        Assert.True(Host.Tap(GameObject.Find(answer)));
        Assert.Null(GameObject.Find("PopUp"));
        // Yes is expected to open the market page for the reply's PackageName; No opens nothing.
        Assert.Equal(url == null ? new string[0] : new[] { url }, Host.OpenedUrls);
        Host.Run(0.2f);
        Assert.Null(Host.Find("DownloadPopUpAtStart"));
    }

    [Theory]
    [InlineData("{\"PackageName\":\"com.example.blade\"}")]
    [InlineData("{\"Name\":\"Alien Blade Arena\"}")]
    [InlineData(null)]
    public void PromotionReplyWithoutNameOrPackageNameOrNoReplyShowsNothing(string reply)
    {
        Game.Fresh();
        if (reply != null)
            Game.Promo(Reply(reply));
        Game.Start();
        Host.Run(3);
        Assert.Null(GameObject.Find("PopUp"));
        Assert.Null(GameObject.Find("TranspernetBG"));
    }

    [Fact]
    public void ATouchWithoutTheMouseActsOnStartAndOnTheSelectionPlanes()
    {
        Game.Fresh();
        Game.Start();
        // Touches land at the object's screen position, with no mouse input at all.
        Touch(Host.ScreenPoint(GameObject.Find("Start")).Value);
        Assert.Equal("Start Scene", Application.loadedLevelName);
        Host.Run(0.5f);
        Touch(Host.ScreenPoint(GameObject.Find("NextPlayer")).Value);
        Assert.Equal(new[] { "Player2" }, Shown());
    }

    [Fact]
    public void PickedCharacterOfStartSceneIsSpawnedInPlayModeAfterEscapeAndStartAgain()
    {
        Game.Fresh();
        Game.Start(1);
        // From scene 1, Escape is expected to return to StartUpScreen.
        Host.Key(KeyCode.Escape);
        Assert.Equal("StartUpScreen", Application.loadedLevelName);
        Host.Tap(GameObject.Find("Start"));
        Host.Run(0.5f);
        Assert.True(Host.Tap(GameObject.Find("NextPlayer")));
        Assert.Equal(new[] { "Player2" }, Shown());
        Assert.Contains("switch", Host.Sounds);
        Host.Tap(GameObject.Find("Play"));
        // Play goes through LoadingScene first and reaches PlayMode01 a frame later, spawning the
        // fighter that matches Player2.
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Host.Frame();
        Assert.Equal("PlayMode01", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Fighter2(Clone)"));
    }

    [Fact]
    public void PlayerSelectionWrapsBothWaysAndBackGoesToStartUpScreen()
    {
        Game.Fresh();
        Game.Start(1);
        // Previous from the first character wraps to the sixth, and Next from the sixth wraps to
        // the first.
        Host.Tap(GameObject.Find("PreviousPlayer"));
        Assert.Equal(new[] { "Player6" }, Shown());
        Host.Tap(GameObject.Find("NextPlayer"));
        Assert.Equal(new[] { "Player1" }, Shown());
        Host.Tap(GameObject.Find("Back"));
        Assert.Equal("StartUpScreen", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(typeof(startScene))]
    [InlineData(typeof(StartUsingTouch))]
    [InlineData(typeof(touchArea))]
    public void EarlierSelectionCycleWrapsFromSixToOne(Type kind)
    {
        Game.Fresh();
        var selector = Selector(kind);
        // CharacterNum is set to the last of the six, so a single step must wrap around to C1.
        kind.GetField("CharacterNum").SetValue(selector, 6);
        Step(selector);
        Assert.Equal(new[] { "C1(Clone)" }, Clones());
    }

    [Fact]
    public void StartSceneClickCyclesRightButtonLoadsLevelOneAndHomeQuits()
    {
        Game.Fresh();
        Scenes("Zero", "One");
        var selector = Selector(typeof(startScene));
        Step(selector);
        Step(selector);
        // After two steps only C3's clone is left, so each step is expected to replace the earlier
        // clone rather than add another.
        Assert.Equal(new[] { "C3(Clone)" }, Clones());
        Host.KeyDown(KeyCode.Home);
        Host.Frame();
        Assert.True(Host.QuitRequested);
        // The right mouse button, button 1, is expected to load level one within two frames.
        Host.MouseDown(new Vector2(10, 10), 1);
        Host.Frame();
        Host.Frame();
        Assert.Equal("One", Application.loadedLevelName);
    }

    [Fact]
    public void TouchAreaSelectRectCyclesAndPlayRectLoadsLevelOne()
    {
        Game.Fresh();
        Scenes("Zero", "One");
        var area = (touchArea)Selector(typeof(touchArea));
        Step(area);
        Step(area);
        Assert.Equal(new[] { "C3(Clone)" }, Clones());
        Touch(area.btnPlay);
        Assert.Equal("One", Application.loadedLevelName);
    }

    [Fact]
    public void StartUsingTouchCyclesOnceForEachFinishedTap()
    {
        Game.Fresh();
        var selector = Selector(typeof(StartUsingTouch));
        Host.TouchBegin(0, new Vector2(640, 360));
        Host.Run(0.5f);
        // A touch held for half a second spawns nothing while it is held.
        Assert.Empty(Clones());
        Host.TouchEnd(0);
        Host.Frame();
        Step(selector);
        // Ending the held touch counts as one step, and Step's tap makes a second, which reaches
        // C3.
        Assert.Equal(new[] { "C3(Clone)" }, Clones());
    }

    [Fact]
    public void StartSceneControllerArrowNextStepsOneTwoThreeAndStops()
    {
        Game.Fresh();
        var controller = (StartSceneController)Selector(typeof(StartSceneController));
        // Select is lazy: the taps run only when ToArray walks the sequence, so each
        // PlayerSelection is read just after its own tap.
        var steps = Enumerable.Range(0, 3).Select(_ =>
        {
            Host.Tap(GameObject.Find("ArrowNext"));
            return controller.PlayerSelection;
        });
        // ArrowNext steps the selection to 2 and then 3, and a third tap leaves it at 3.
        Assert.Equal(new[] { 2, 3, 3 }, steps.ToArray());
    }

    [Fact]
    public void PleaseWaitLoadsPlayMode()
    {
        Game.Fresh();
        Game.Start(2);
        Host.Frame();
        Assert.Equal("PlayMode01", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingStatusLoadsLevelTwoOnceStreamedAndLevelZeroOnlyOnKeyOne()
    {
        Game.Fresh();
        Scenes("Zero", "One");
        // Scene Two builds its own LoadingStatus, so the key press after the load is handled in
        // that scene.
        Host.AddScene("Two", () => Game.With<LoadingStatus>());
        Game.With<LoadingStatus>();
        Host.Run(0.5f);
        Assert.Equal("Two", Application.loadedLevelName);
        Host.Key(KeyCode.Alpha1);
        Assert.Equal("Zero", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingBarStaysAtMaxWidthAndLoadinglevelLoadsLevelOne()
    {
        Game.Fresh();
        Scenes("Zero", "One");
        var bar = Game.With<GUITexture>("LoadingBar");
        var loading = bar.gameObject.AddComponent<loading>();
        loading.loadingbar = bar;
        loading.MaxloadingWidth = 200;
        Host.Run(1);
        // After a second the bar is expected to sit at its maximum width of 200.
        Assert.Equal(200, bar.pixelInset.width);
        bar.gameObject.SendMessage("Loadinglevel");
        Host.Frame();
        Assert.Equal("One", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuRightButtonStartsLoadOfLevelOneAndLabelsProgress()
    {
        Game.Fresh();
        Scenes("Zero", "One");
        var menu = Game.With<GUIText>("Counter").gameObject.AddComponent<MainMenu>();
        menu.cntr = menu.GetComponent<GUIText>();
        Host.Run(0.5f);
        // No labels are drawn before the right-button click starts the load.
        Assert.Empty(Host.Labels);
        Host.MouseDown(new Vector2(10, 10), 1);
        Host.Frame();
        Assert.Contains(Host.Labels, l => l.StartsWith("Loading 0%"));
        Host.Frame();
        Assert.Equal("One", Application.loadedLevelName);
    }

    [Fact]
    public void PlayModeSpawnsThePickWithItsFaceZeroesTheScoreAndKeyOneGoesToLevelZero()
    {
        Game.Fresh();
        // The picked index 4 is expected to spawn Fighter4 alone with the Face4 material, and the
        // earlier score of 50 must show as " 0".
        PlayerSelection.staticIndex = 4;
        ScoreScript.Score = 50;
        Game.Start(3);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Fighter4(Clone)"));
        Assert.Single(Clones(), n => n.StartsWith("Fighter"));
        Assert.Equal("Face4", GameObject.Find("PlayerBox").GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal(" 0", GameObject.Find("ScoreText").GetComponent<TextMesh>().text);
        Host.Key(KeyCode.Alpha1);
        Assert.Equal("StartUpScreen", Application.loadedLevelName);
    }
}
