/*
 * Drives scene and component behaviour through the test Host. Each test clears state with
 * Game.Fresh and builds only the objects it needs with Game.With, Box and At. It then advances
 * simulated time with Host.Frame, Host.Run or input calls. Finally it checks text meshes,
 * transforms, drawn textures, log lines or the loaded scene. Box gives an object a Renderer and a
 * sized BoxCollider so raycasts and overlaps can hit it. At gives a bare positioned Transform to
 * serve as a waypoint, and Near compares positions with a tolerance because movement builds up
 * over frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// The tag defaults to Untagged, so only objects given a tag such as Player or Enemy are found
    /// by tag-based searches.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        go.AddComponent<Renderer>();
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static Transform At(float x, float y, float z)
    {
        var t = new GameObject("Point").transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    /// <summary>
    /// Passes when the distance is under within, 0.05 by default; on failure the message prints
    /// both the expected and the actual position.
    /// </summary>
    static void Near(Vector3 expected, Component actual, float within = 0.05f) =>
        Assert.True((expected - actual.transform.position).magnitude < within, expected + " but " + actual.transform.position);

    static string Text(string name) => Host.Find(name).GetComponent<TextMesh>().text;

    /// <summary>Started without a pick, so no fighter is there to die before the two minutes are up.</summary>
    [Fact]
    public void TrialCountsDownFromTwoMinutesThenFreezesOnThePurchasePrompt()
    {
        // Scene 3 is entered directly with no purchase flag saved, so the trial clock runs.
        Game.Fresh();
        Game.Start(3);
        Assert.Equal("02:00", Text("DemoTime"));
        Assert.Null(GameObject.Find("PurchaseLabel"));
        Assert.Null(GameObject.Find("Home"));
        // 1.1 s rather than 1, so a whole second has surely passed: 120 − 1 = 119, shown as 01:59.
        Host.Run(1.1f);
        Assert.Equal("01:59", Text("DemoTime"));
        // Another 119 s makes 120.1 s in all, past the two minutes, so the clock stops at 00:00
        // and the game freezes with timeScale 0.
        Host.Run(119);
        Assert.Equal("00:00", Text("DemoTime"));
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PurchaseLabel"));
        Assert.NotNull(GameObject.Find("Home"));
        // On the prompt the touch controls are gone and the weapon button's collider is off, so
        // only the prompt's buttons take input.
        Assert.Null(GameObject.Find("MobileJoysticks"));
        Assert.False(Host.Find("WeaponChange").GetComponent<Collider>().enabled);
    }

    /// <summary>Only a saved 1 marks the full version; nothing else lifts the trial.</summary>
    [Theory]
    [InlineData(1, "02:00")]
    [InlineData(0, "01:58")]
    [InlineData(2, "01:58")]
    public void OnlyAPurchaseSavedAsOneSkipsTheTrialCountdown(int saved, string shown)
    {
        Game.Fresh();
        PlayerPrefs.SetInt("PurchasedSuccessful", saved);
        PlayerPrefs.Save();
        Game.Start(3);
        // 2.1 s takes a running trial from 02:00 to 01:58, while the full version leaves 02:00 on
        // screen.
        Host.Run(2.1f);
        Assert.Equal(shown, Text("DemoTime"));
    }

    /// <summary>Reached from the start screen, which sets the ads up.</summary>
    [Fact]
    public void GameOverShowsTheScoresAndItsButtonsAndKeysLeaveIt()
    {
        Game.Fresh();
        // The score is set before the start so the game over screen reads it; with no saved high
        // score, 40 also becomes the high score.
        ScoreScript.Score = 40;
        Game.Start(0);
        Application.LoadLevel(4);
        Host.Frame();
        Assert.Equal("Your Score : 40", Text("FinalScore"));
        Assert.Equal("High Score : 40", Text("HighScore"));
        // Home both shows an interstitial and loads the start screen.
        Assert.True(Host.Tap(GameObject.Find("Home")));
        Assert.Equal(1, AndroidAdMobController.instance.InterstitialsShown);
        Assert.Equal("StartUpScreen", Application.loadedLevelName);
        foreach (var (act, scene) in new (System.Action, string)[]
        {
            (() => Host.Tap(GameObject.Find("PlayAgain")), "LoadingScene"),
            (() => Host.Key(KeyCode.Alpha2), "LoadingScene"),
            (() => Host.Key(KeyCode.Escape), "StartUpScreen"),
        })
        {
            // Each action starts from a freshly loaded game over screen, since every one of them
            // leaves it.
            Application.LoadLevel(4);
            Host.Frame();
            act();
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }

    /// <summary>Issue 4. The popup comes from the start screen and needs the promotion list.</summary>
    [Fact]
    public void MoreOnGameOverOpensTheMoreGamesPopup()
    {
        Game.Fresh();
        Game.Promo();
        Game.Start(0);
        Assert.True(Host.RunUntil(() => GameObject.Find("PRIDALINImagePopUp") != null, 10));
        Host.Run(1.5f);
        Host.Tap(GameObject.Find("PRIDALINImagePopup_CloseButton"));
        Host.Run(1.5f);
        Application.LoadLevel(4);
        Host.Frame();
        Assert.Null(GameObject.Find("PRIDALINMorePopUp"));
        Assert.True(Host.Tap(GameObject.Find("More")));
        Assert.NotNull(GameObject.Find("PRIDALINMorePopUp"));
        Assert.Contains("Robot Street Fight", Host.Objects.Where(g => g.activeInHierarchy && g.name == "GameTitle").Select(g => g.GetComponent<TextMesh>().text));
    }

    /// <summary>HighScore and GameOver each keep the larger of the saved high score (50) and the score, across a restart.</summary>
    [Theory]
    [InlineData(30, 50)]
    [InlineData(80, 80)]
    public void AHigherScoreReplacesTheKeptHighScoreAndALowerOneKeepsIt(int score, int high)
    {
        // Each case runs twice on fresh state: once with a bare HighScore component, once through
        // the game over scene (4), which also shows the value.
        foreach (var gameOver in new[] { false, true })
        {
            Game.Fresh();
            PlayerPrefs.SetInt("HighScore", 50);
            PlayerPrefs.Save();
            ScoreScript.Score = score;
            if (gameOver)
                Game.Start(4);
            else
                Game.With<HighScore>();
            Host.Frame();
            if (gameOver)
                Assert.Equal("High Score : " + high, Text("HighScore"));
            // The reset stands for a restart, so the check reads what was persisted: a score of 30
            // keeps 50, a score of 80 replaces it.
            Host.Reset();
            Assert.Equal(high, PlayerPrefs.GetInt("HighScore"));
        }
    }

    /// <summary>
    /// The menu pauses on a touch or Escape, PlayControl on Escape; only PlayControl resumes, on P.
    /// The screen is twice the menu's 800x480 layout, so its GUI is drawn scaled by 2.
    /// </summary>
    [Fact]
    public void EscapeOrATouchOnThePauseRectPausesAndPResumes()
    {
        Game.Fresh();
        // 1600x960 is exactly twice the 800x480 layout, giving a GUI scale of 2.
        Screen.width = 1600;
        Screen.height = 960;
        var menu = Game.With<menu>("HUD");
        menu.btnPlay = new Texture2D(80, 80);
        menu.RectbtnPause = new Rect(700, 20, 80, 80);
        var control = menu.gameObject.AddComponent<PlayControl>();
        control.txtPlay = Game.With<GUITexture>("Play");
        control.txtPause = Game.With<GUITexture>("Pause");
        control.txtStop = Game.With<GUITexture>("Stop");
        Host.Frame();
        // Before any pause, btnPlay is not among the drawn textures.
        Assert.DoesNotContain(Host.Drawn, d => d.texture == menu.btnPlay);
        // This first finger lands far from the pause button and must not get in the way of the
        // second.
        Host.TouchBegin(0, new Vector2(100, 100));
        Host.Frame();
        // Screen y 840 from the bottom is GUI y 960 − 840 = 120 and x is 1480, inside the pause
        // rect scaled by 2 to (1400, 40, 160, 160).
        Host.TouchBegin(1, new Vector2(1480, 960 - 120));
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(Host.Drawn, d => d.texture == menu.btnPlay);
        Host.TouchEnd(0);
        Host.TouchEnd(1);
        Host.Frame();
        Host.Key(KeyCode.P);
        Assert.Equal(1, Time.timeScale);
        Assert.True(control.txtPause.enabled);
        // With PlayControl off, this Escape is handled by the menu alone; P can only resume once
        // PlayControl is back on.
        control.enabled = false;
        Host.Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        control.enabled = true;
        Host.Key(KeyCode.P);
        // With the menu off, Escape reaches PlayControl, which pauses and swaps its Play and Pause
        // textures.
        menu.enabled = false;
        Host.Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(control.txtPlay.enabled);
        Assert.False(control.txtPause.enabled);
    }

    /// <summary>Wheel 1 at scroll speed 3 brings 8 units to 5; Mouse X 45 at speed 2 turns 90 degrees.</summary>
    [Fact]
    public void OrbitCameraZoomsWithTheWheelTurnsWithTheMouseAndStaysInFrontOfWalls()
    {
        Game.Fresh();
        var cam = Game.With<cameracollision_208>();
        cam.target = new GameObject("Player").transform;
        cam.transform.position = new Vector3(0, 0, -8);
        Host.Frame();
        // Held for 3 s: 8 − 1 × 3 = 5 units from the target.
        Host.Axis("Mouse ScrollWheel", 1);
        Host.Run(3);
        Near(new Vector3(0, 0, -5), cam);
        Host.MouseDown(Vector2.zero);
        // 45 × 2 = 90 degrees of yaw around the target at the origin carries the camera from (0,
        // 0, −5) to (−5, 0, 0).
        Host.Axis("Mouse X", 45);
        Host.Frame();
        Host.MouseUp();
        Host.Frame();
        Near(new Vector3(-5, 0, 0), cam);
        // The wall's near face is at x −2.9, between target and camera, so the camera must come in
        // front of it, between −2.9 and −2.
        Box("Wall", new Vector3(-3, 0, 0), new Vector3(0.2f, 4, 4));
        Host.Run(1);
        Assert.InRange(cam.transform.position.x, -2.9f, -2);
    }

    [Fact]
    public void CameraSystemMovesToTheFirstPointThatSeesThePlayer()
    {
        Game.Fresh();
        var cam = Game.With<CameraSystem>();
        cam.target = Box("Player", Vector3.zero, Vector3.one, "Player").transform;
        cam.PointMax = At(0, 10, -10);
        cam.PointMiddle = At(0, 5, -10);
        cam.PointMin = At(0, 1, -5);
        Host.Run(2);
        Near(cam.PointMax.position, cam);
        // This beam crosses the line from PointMax (0, 10, −10) to the player at its midpoint (0,
        // 5, −5), so the camera falls back to PointMiddle, whose line passes z −5 at y 2.5, below
        // the beam.
        Box("Beam", new Vector3(0, 5, -5), new Vector3(4, 1, 1));
        Host.Run(2);
        Near(cam.PointMiddle.position, cam);
        // The second beam at y 2.5 blocks PointMiddle's line, while PointMin is at y 1 at z −5 and
        // its line stays clear.
        Box("Beam", new Vector3(0, 2.5f, -5), new Vector3(4, 1, 1));
        Host.Run(2);
        Near(cam.PointMin.position, cam);
    }

    [Fact]
    public void ClearSightFadesTheObstacleInViewAndRestoresItOnceClear()
    {
        Game.Fresh();
        Game.With<ClearSight>().transform.position = new Vector3(0, 0, -5);
        // The wall at z −2 stands in front of the ClearSight object at z −5.
        var wall = Box("Wall", new Vector3(0, 0, -2), new Vector3(2, 2, 0.2f)).GetComponent<Renderer>();
        var shader = wall.sharedMaterial.shader;
        Host.Run(1);
        Assert.Equal(0.3f, wall.sharedMaterial.color.a, 3);
        Assert.Equal("Transparent/Diffuse", wall.sharedMaterial.shader.name);
        // Moving the wall to x 5 takes it out of view; within 0.2 s its alpha is back to 1, its
        // original shader object returns and its AutoTransparent component is gone.
        wall.transform.position = new Vector3(5, 0, -2);
        Host.Run(0.2f);
        Assert.Equal(1, wall.sharedMaterial.color.a);
        Assert.Same(shader, wall.sharedMaterial.shader);
        Assert.Null(wall.GetComponent<AutoTransparent>());
    }

    [Fact]
    public void FollowAndRadarCamerasTrackThePlayerWhileFolowCamStaysPut()
    {
        Game.Fresh();
        var player = new GameObject("Hero") { tag = "Player" }.transform;
        var follow = Game.With<FollowPlayer>();
        var radar = Game.With<RadarCamera>();
        radar.player = player;
        radar.FOVGUI = new GameObject("FOV").transform;
        radar.transform.position = new Vector3(0, 50, 0);
        var folow = Game.With<FolowCam>();
        folow.target = player;
        folow.transform.position = new Vector3(1, 2, 3);
        Host.Frame();
        // FollowPlayer keeps 200 units above the player and RadarCamera keeps its own height of
        // 50; FollowPlayer and the FOV marker take the player's 90 degree yaw.
        player.position = new Vector3(3, 0, 4);
        player.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        Near(new Vector3(3, 200, 4), follow);
        Near(new Vector3(3, 50, 4), radar);
        Near(new Vector3(1, 2, 3), folow);
        Assert.Equal(90, follow.transform.eulerAngles.y, 1);
        Assert.Equal(90, radar.FOVGUI.eulerAngles.y, 1);
    }

    [Fact]
    public void ScannerStarAndTempRotationSpinAtTheirRates()
    {
        Game.Fresh();
        var scanner = Game.With<RadarScanner>();
        // Degrees per second, so one second gives 30; StarRotation and TempRotation turn at their
        // own fixed rates of 2 and 100.
        scanner.RotationSpeed = 30;
        var star = Game.With<StarRotation>();
        var temp = new GameObject("Temp");
        Host.AddClip(temp.AddComponent<Animation>(), "idle3", 1, WrapMode.Loop);
        temp.AddComponent<TempRotation>();
        Host.Run(1);
        Assert.Equal(30, scanner.transform.eulerAngles.y, 0);
        Assert.Equal(2, star.transform.eulerAngles.y, 0);
        Assert.Equal(100, temp.transform.eulerAngles.y, 0);
        Assert.True(temp.GetComponent<Animation>().IsPlaying("idle3"));
    }

    /// <summary>0.3 px a unit from the centre (1155, 125), ahead drawn up; the blips turn with the centre's yaw.</summary>
    [Fact]
    public void RadarDrawsOneBlipPerTaggedObjectInRangeByBearingAndDistance()
    {
        Game.Fresh();
        var radar = Game.With<Radar3>();
        radar.centerObject = radar.transform;
        radar.radarBG = new Texture2D(1, 1);
        var blip = new Texture2D(1, 1);
        radar.RadaObjects = new[] { new Radar3.RComp { TagName = "Enemy", OnRadar = blip } };
        // At z 10 the blip is 10 × 0.3 = 3 px above the centre, at (1155, 122); z 300 is out of
        // range and draws nothing.
        foreach (var z in new[] { 10, 300 })
            Box("Alien", new Vector3(0, 0, z), Vector3.one, "Enemy");
        // At x 20 the blip is 20 × 0.3 = 6 px right of the centre, at (1161, 125).
        Box("Alien", new Vector3(20, 0, 0), Vector3.one, "Enemy");
        string[] Blips() => Host.Drawn.Where(d => d.texture == blip).Select(d => $"{d.rect.x:0},{d.rect.y:0}").ToArray();
        Host.Frame();
        Assert.Contains(Host.Drawn, d => d.texture == radar.radarBG && d.rect.x == 1080 && d.rect.y == 50);
        Assert.Equal(new[] { "1155,122", "1161,125" }, Blips());
        // Facing +x, the alien at x 20 is now ahead, 6 px up at (1155, 119), and the one at z 10
        // is to the left, 3 px over at (1152, 125).
        radar.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        Assert.Equal(new[] { "1152,125", "1155,119" }, Blips());
    }

    [Fact]
    public void LineProbesLogWhatStandsBetweenTheirPoints()
    {
        Game.Fresh();
        // The plane lies between a and b, so all three probes' lines hit it.
        var plane = Box("PlayerTargetPlane", Vector3.zero, new Vector3(2, 2, 0.1f), "IdealPosition");
        Transform a = At(0, 0, -5), b = At(0, 0, 5);
        var sys = Game.With<CameraSys>();
        sys.PointMin = a;
        sys.PointMax = b;
        var sys2 = Game.With<CameraSystem2>();
        sys2.PointMin = a;
        sys2.PointMax = b;
        var line = Game.With<LineCast>();
        line.transform.position = a.position;
        line.target = b;
        Host.Frame();
        Assert.Equal(new[] { "Player  Found", "Collider: PlayerTargetPlane", "Player Is Not Visible" }, Host.Log);
        // With the plane inactive the lines reach b unhindered and only one message remains.
        plane.SetActive(false);
        Host.Log.Clear();
        Host.Frame();
        Assert.Equal(new[] { "Player Is Visible" }, Host.Log);
    }

    [Fact]
    public void OverlapProbesFindThePlayerInTheirSpheres()
    {
        Game.Fresh();
        // Hero and Rock are each 1 unit from the origin, inside the radius 2 sphere there; Guard
        // stands on PointMin at z 50.
        Box("Hero", new Vector3(1, 0, 0), Vector3.one, "Player");
        Box("Rock", new Vector3(0, 0, 1), Vector3.one);
        Box("Guard", new Vector3(0, 0, 50), Vector3.one, "Player");
        var over = Game.With<over3>();
        over.radius = 2;
        // Nothing stands within 2 units of Point1 at z 30, while Guard stands on PointMin, where
        // over3 ends up.
        over.Point1 = At(0, 0, 30);
        over.PointMin = At(0, 0, 50);
        var lap = Game.With<overLap2>();
        lap.minDist = 2;
        lap.Point1 = At(0, 0, 1);
        var scan = Game.With<OverlapsCollider>();
        scan.radius = 2;
        Host.Key(KeyCode.E);
        Assert.Contains("Found", Host.Log);
        Assert.Contains("Still Not Found", Host.Log);
        Assert.Contains("Finaly found at point1", Host.Log);
        Near(new Vector3(0, 0, 50), over);
        Assert.Contains("Dist1", Host.Log);
        // Guard at z 50 is outside the origin's sphere and is left out.
        Assert.Equal(new[] { "Hero", "Rock" }, scan.ColliderNameList);
        Assert.Equal(new[] { 1f, 1f }, scan.distanceList);
        // Half a second later the lists still hold two entries each, so later frames do not add
        // duplicates.
        Host.Run(0.5f);
        Assert.Equal(new[] { "Hero", "Rock" }, scan.ColliderNameList);
        // Hero at 2.5 leaves the origin's radius 2 sphere; a second E then moves overLap2 to
        // Point1.
        GameObject.Find("Hero").transform.position = new Vector3(2.5f, 0, 0);
        Host.Key(KeyCode.E);
        Near(new Vector3(0, 0, 1), lap);
    }

    [Fact]
    public void Touch2LogsAFingerRestingOnBtnUp()
    {
        Game.Fresh();
        var cam = Game.With<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.gameObject.AddComponent<touch2>();
        // The finger goes down on BtnUP's screen point.
        Host.TouchBegin(0, Host.ScreenPoint(Box("BtnUP", Vector3.zero, Vector3.one)).Value);
        Host.Frame();
        // Nothing is logged on the frame the touch begins; the message comes a frame later, while
        // the finger rests there.
        Assert.Empty(Host.Log);
        Host.Frame();
        Assert.Equal(new[] { "Hi This is multi touch" }, Host.Log);
    }

    [Fact]
    public void ColliderOffTurnsTheColliderOffWhileThePlayerIsFar()
    {
        Game.Fresh();
        var player = new GameObject("Hero") { tag = "Player" }.transform;
        player.position = new Vector3(0, 0, 20);
        var door = Box("Door", Vector3.zero, Vector3.one).GetComponent<Collider>();
        // With MinDiatance 100 and the player 20 units away the collider goes off; at 5 units it
        // comes back.
        door.gameObject.AddComponent<ColliderOff>().MinDiatance = 100;
        Host.Run(1.2f);
        Assert.False(door.enabled);
        player.position = new Vector3(0, 0, 5);
        Host.Run(0.6f);
        Assert.True(door.enabled);
    }

    [Fact]
    public void Path1WalksItsAgentToTheMovingTarget()
    {
        Game.Fresh();
        var path = Game.With<path1>();
        path.agent1 = path.gameObject.AddComponent<NavMeshAgent>();
        path.Targer1 = At(7, 0, 0);
        Host.Run(3);
        Near(new Vector3(7, 0, 0), path);
        // Moving the target mid-run checks that the agent's destination keeps following it.
        path.Targer1.position = new Vector3(7, 0, 7);
        Host.Run(3);
        Near(new Vector3(7, 0, 7), path);
    }

    /// <summary>The fraction's digits are left out: they show hundredths as three digits (reported).</summary>
    [Fact]
    public void TimerShowsMinutesAndSecondsSinceItsAwake()
    {
        Game.Fresh();
        // Ten seconds pass before the timer exists, yet it reads zero, so it counts from its own
        // Awake.
        Host.Run(10);
        var timer = Game.With<TimerScript>();
        timer.mt = timer.gameObject.AddComponent<TextMesh>();
        Host.Frame();
        Assert.Equal("00:00:000", timer.mt.text);
        // 75.5 s is 1 min 15 s plus a fraction.
        Host.Run(75.5f);
        Assert.Matches(@"^01:15:\d{3}$", timer.mt.text);
    }

    [Fact]
    public void KeyLSendsDamageToReceiverAndSenderAndTheCubeLogsWhatEntersIt()
    {
        Game.Fresh();
        var send = Game.With<sendmessage>();
        send.recier = Game.With<recievemessage>().gameObject;
        var cube = Box("Cube", Vector3.zero, Vector3.one);
        cube.GetComponent<Collider>().isTrigger = true;
        cube.AddComponent<triggerOnCube>();
        var ball = Box("Ball", new Vector3(5, 0, 0), Vector3.one);
        // L sends damage 5, and the receiver logs before the sender does.
        Host.Key(KeyCode.L);
        Assert.Equal(new[] { "Recieve MEssage 5", "Send Message 5" }, Host.Log);
        // At x 0.5 the ball's box overlaps the trigger cube.
        ball.transform.position = new Vector3(0.5f, 0, 0);
        Host.Frame();
        Assert.Equal("touched ", Host.Log.Last());
    }

    [Fact]
    public void SceneSwitchKeysLoadTheirScenesAndVOpensThePage()
    {
        Game.Fresh();
        Scenes.Register();
        foreach (var (key, scene) in new[] { (KeyCode.Alpha1, "StartUpScreen"), (KeyCode.Alpha2, "GameOverScene") })
        {
            // A new SCeneSwitchTemp is added before each key, since each key here loads another
            // scene.
            Game.With<SCeneSwitchTemp>();
            Host.Key(key);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Game.With<SCeneSwitchTemp>();
        // V must open exactly one URL.
        Host.Key(KeyCode.V);
        Assert.Equal(new[] { "http://www.eltetix.example/iphoneapps/eltetix.html" }, Host.OpenedUrls);
    }

    [Fact]
    public void ShakeNudgesItsStartAndBoardPositionCopiesTheBoardToTheCamera()
    {
        Game.Fresh();
        var cam = Game.With<Camera>();
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(1, 2, -10);
        Game.With<boardPosition>().sourceObj = Host.Prefab(new GameObject("Board"));
        var shake = Game.With<shake>();
        shake.startingPosition = new Vector3(1, 2, 3);
        Host.Frame();
        // boardPosition instantiates the Board prefab at the main camera's position.
        Near(cam.transform.position, GameObject.Find("Board(Clone)").transform);
        // The shake offset is random but bounded: x and y stay within ±0.2, z is untouched, and
        // the offset is not zero.
        var d = shake.transform.localPosition - shake.startingPosition;
        Assert.InRange(d.x, -0.2f, 0.2f);
        Assert.InRange(d.y, -0.2f, 0.2f);
        Assert.Equal(0, d.z);
        Assert.NotEqual(0, d.magnitude);
    }

    [Fact]
    public void GuiTestOverlaysTheScreenAndTempInAppShowsItsButton()
    {
        Game.Fresh();
        var gui = Game.With<GUITest>();
        gui.txForeground = new Texture2D(4, 4);
        gui.fAlpha = 0.5f;
        Game.With<TempInApp>();
        Host.Frame();
        // The foreground covers the whole 1280x720 screen at the alpha set in fAlpha.
        Assert.Contains(Host.Drawn, d => d.texture == gui.txForeground && d.rect.width == 1280 && d.rect.height == 720 && d.color.a == 0.5f);
        Assert.Contains("Click\n\nHere\n\n\n\n\n\t\tFor InApp", Host.Labels);
    }

    [Fact]
    public void TargetHerePassesThePickedCharacterOnToTergetInOthercs()
    {
        Game.Fresh();
        startScene.CurrentCharacter = new GameObject("Hero");
        Game.With<startScene>().gameObject.AddComponent<TargetHere>();
        var other = Game.With<TergetInOthercs>();
        // Within a tenth of a second the static CurrentCharacter's transform reaches
        // TergetInOthercs.TargetShift.
        Host.Run(0.1f);
        Assert.Same(startScene.CurrentCharacter.transform, other.TargetShift);
    }
}
