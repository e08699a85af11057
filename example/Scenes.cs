// The host's part of the game: registers the five scenes in build order and builds each from the
// game's real components, with blank placeholder objects named as the scripts look them up.
using PRIDALIN;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Register adds these in index order, so index 0, StartUpScreen, is the scene that Program's
    /// LoadLevel(0) opens.
    /// </summary>
    public static readonly string[] Names = { "StartUpScreen", "Start Scene", "LoadingScene", "PlayMode01", "GameOverScene" };

    public static void Register()
    {
        Host.AddScene(Names[0], StartUpScreen);
        Host.AddScene(Names[1], StartScene);
        Host.AddScene(Names[2], () => Make("pleaseWait", Vector3.zero).AddComponent<pleaseWait>());
        Host.AddScene(Names[3], PlayMode01);
        Host.AddScene(Names[4], GameOverScene);
    }

    /// <summary>
    /// The parent is set before localPosition, so the position ends up relative to the parent; in
    /// the other order, reparenting keeps the world position and changes the local one.
    /// </summary>
    static GameObject Make(string name, Vector3 localPosition, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>A tappable placeholder: a blank box with a renderer.</summary>
    static GameObject Button(string name, Vector3 localPosition, Transform parent = null, float width = 1, float height = 1)
    {
        // The collider is what makes it tappable, because Program's tap only picks active objects
        // with a collider. The depth is always 0.1, so Start measures 3 by 1 by 0.1.
        var go = Make(name, localPosition, parent);
        go.AddComponent<Renderer>();
        go.AddComponent<BoxCollider>().size = new Vector3(width, height, 0.1f);
        return go;
    }

    static TextMesh Text(string name, Vector3 localPosition, Transform parent, string text = "")
    {
        var mesh = Make(name, localPosition, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// Only a camera without a parent is tagged MainCamera. The popup cameras sit under their
    /// popups at depth 10 and 11, so they draw over the main camera's depth 0.
    /// </summary>
    static GameObject Camera(string name, Vector3 localPosition, Transform parent = null, float depth = 0)
    {
        var go = Make(name, localPosition, parent);
        go.AddComponent<Camera>().depth = depth;
        if (parent == null)
            go.tag = "MainCamera";
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Gives the object one Animation and registers each clip on it under its name, length and wrap
    /// mode.
    /// </summary>
    static Animation Clips(GameObject go, params (string name, float length, WrapMode mode)[] clips)
    {
        var animation = go.AddComponent<Animation>();
        foreach (var clip in clips)
            Host.AddClip(animation, clip.name, clip.length, clip.mode);
        return animation;
    }

    /// <summary>
    /// StartUpScript sits on the main camera beside an AudioSource. The download popup and two
    /// promotion popups are built after it, and each promotion popup has its own camera.
    /// </summary>
    static void StartUpScreen()
    {
        var cam = Camera("Main Camera", new Vector3(0, 0, -10));
        cam.AddComponent<AudioSource>();
        cam.AddComponent<StartUpScript>().ClickSound = Clip("click");
        Button("Start", new Vector3(0, -2, 0), null, 3, 1);
        Make("PRIDALINAdManager", Vector3.zero).AddComponent<PRIDALINAdManager>();

        var download = Make("DownloadPopUpAtStart", Vector3.zero).AddComponent<DownloadPopUpAtStart_New>();
        var popup = Make("PopUp", new Vector3(0, 2, 0), download.transform);
        download.MoreGamePopup = popup;
        download.TranspernetBG = Make("TranspernetBG", new Vector3(0, 0, 1), download.transform);
        // TranspernetBG is the only part of the download popup that is built inactive.
        download.TranspernetBG.SetActive(false);
        download.TargetPosition = Make("TargetPosition", Vector3.zero, download.transform).transform;
        download.GameNameParent = Make("GameNameParent", new Vector3(0, 1, 0), popup.transform).transform;
        download.myGameName = Text("GameName", Vector3.zero, download.GameNameParent);
        foreach (var answer in new[] { "YesToPopUp", "NoToPopUp" })
        {
            // Yes sits at x -2 and No at x 2. Both hold the same popup and download script, so
            // they differ only by name.
            var selection = Button(answer, new Vector3(answer == "YesToPopUp" ? -2 : 2, -0.5f, 0), popup.transform).AddComponent<PopupSelection>();
            selection.PopUpPerent = popup;
            selection.PopupObject = download;
        }

        // Placed 1000 units along x, away from the start screen's objects near the origin. Its
        // child camera at local z -10 sits at world (1000, 0, -10).
        var more = Make("PRIDALINMorePopUp", new Vector3(1000, 0, 0));
        Camera("Camera_PRIDALINMore", new Vector3(0, 0, -10), more.transform, 10);
        var common = Make("CommonParent", Vector3.zero, more.transform);
        var content = Make("ContentParent", new Vector3(0, 1.848677f, 0), common.transform);
        var row = Make("HorizontalElements", new Vector3(0, -3, 0), content.transform);
        // Two slots, Content_1 at x -2 and Content_2 at x 2, each 3 by 1.2 with GameDownload,
        // GameIcon and GameTitle children.
        for (int i = 1; i <= 2; i++)
        {
            var slot = Button("Content_" + i, new Vector3(i == 1 ? -2 : 2, 0, 0), row.transform, 3, 1.2f);
            Make("GameDownload", Vector3.zero, slot.transform);
            Make("GameIcon", new Vector3(-1, 0, 0), slot.transform).AddComponent<Renderer>();
            Text("GameTitle", new Vector3(0.5f, 0, 0), slot.transform);
        }
        // PRIDALINPromotionV2 sends a tap on any collider whose name starts with MorePop_Action to
        // ProcessInteraction, and one named exactly MorePop_Close to Close, so these names must
        // stay as they are.
        Button("MorePop_Action_UpperBanner", new Vector3(0, 3, 0), common.transform, 6, 1.5f);
        Button("MorePop_Close", new Vector3(5, 4, -0.1f), common.transform, 0.8f, 0.8f);
        // Added after its children are built, so they already exist when AddComponent runs its
        // Awake.
        var morePopUp = more.AddComponent<PRIDALINMorePopUp>();
        morePopUp.MaxMessageSize = 14;
        morePopUp.PopUpTitle = Text("PopUpTitle", new Vector3(0, 4.8f, 0), common.transform);
        morePopUp.Message = Text("Message", new Vector3(0, -4.8f, 0), common.transform);

        // The image popup repeats the pattern 2000 units along x, and its camera's depth of 11
        // draws above the more popup's 10.
        var image = Make("PRIDALINImagePopUp", new Vector3(2000, 0, 0));
        Camera("PRIDALINImagePopup_Camera", new Vector3(0, 0, -10), image.transform, 11);
        var imageParent = Make("CommonParent", Vector3.zero, image.transform);
        Button("PRIDALINImagePopup_ImageBG", Vector3.zero, imageParent.transform);
        // Scaled by half and set 0.1 nearer the camera, the close box covers x from -0.25 to 0.25
        // over the 1-wide background. Physics.Raycast returns the nearest hit, so a central tap
        // closes the popup and a tap on the rim calls Action.
        Button("PRIDALINImagePopup_CloseButton", new Vector3(0, 0, -0.1f), imageParent.transform).transform.localScale = new Vector3(0.5f, 0.5f, 1);
        image.AddComponent<PRIDALINImagePopUp>();
    }

    static void StartScene()
    {
        var cam = Camera("Main Camera", new Vector3(0, 0, -10));
        cam.AddComponent<AudioSource>();
        // PlayerSelection gets the six previews, Player1 to Player6, and two sounds; the four
        // buttons below are linked to nothing here.
        var selection = cam.AddComponent<PlayerSelection>();
        var previews = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            previews[i] = Make("Player" + (i + 1), Vector3.zero);
            previews[i].AddComponent<Renderer>();
        }
        selection.Player1 = previews[0];
        selection.Player2 = previews[1];
        selection.Player3 = previews[2];
        selection.Player4 = previews[3];
        selection.Player5 = previews[4];
        selection.Player6 = previews[5];
        selection.PlaySound = Clip("play");
        selection.SwitchPlayer = Clip("switch");
        Button("NextPlayer", new Vector3(4, 0, 0));
        Button("PreviousPlayer", new Vector3(-4, 0, 0));
        Button("Play", new Vector3(0, -3, 0), null, 2);
        Button("Back", new Vector3(-7, 4, 0));
    }

    /// <summary>A fighter: the character prefab that PlayerHere spawns, with its six weapons and two shields.</summary>
    static GameObject Fighter(int number)
    {
        var go = Make("Fighter" + number, Vector3.zero);
        go.tag = "Player";
        go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        go.AddComponent<Renderer>();
        Clips(go, ("1h_attack2", 0.8f, WrapMode.Once), ("dead3", 1f, WrapMode.Once));
        go.AddComponent<AudioSource>();
        var fight = go.AddComponent<PlayerFight2>();
        fight.PlayerDeath = Clip("death");
        fight.XFactor = new Vector3(1, 0.2f, 1);
        go.AddComponent<SimpleMobileControls>();
        go.AddComponent<playAnim>();
        var weapon = go.AddComponent<Weapon>();
        // Six weapon children, each tagged PlayerWeapon with a trigger BoxCollider at (0.5, 1,
        // 0.8). A trigger reports overlaps without blocking movement.
        foreach (var name in new[] { "axe1", "axe2", "morningstar01", "sword1", "sword2", "sword3" })
        {
            var w = Make(name, new Vector3(0.5f, 1, 0.8f), go.transform);
            w.tag = "PlayerWeapon";
            w.AddComponent<Renderer>();
            var box = w.AddComponent<BoxCollider>();
            box.size = new Vector3(0.3f, 1, 0.3f);
            box.isTrigger = true;
        }
        Make("shield1", new Vector3(-0.5f, 1, 0.5f), go.transform).AddComponent<Renderer>();
        Make("shield2", new Vector3(-0.5f, 1, 0.5f), go.transform).AddComponent<Renderer>();
        // FindChild looks the children up by the names used above. If a name changes in only one
        // place, FindChild gives null and .gameObject throws; morningstar01 fills morningStar.
        weapon.axe1 = go.transform.FindChild("axe1").gameObject;
        weapon.axe2 = go.transform.FindChild("axe2").gameObject;
        weapon.morningStar = go.transform.FindChild("morningstar01").gameObject;
        weapon.sword1 = go.transform.FindChild("sword1").gameObject;
        weapon.sword2 = go.transform.FindChild("sword2").gameObject;
        weapon.sword3 = go.transform.FindChild("sword3").gameObject;
        weapon.shield1 = go.transform.FindChild("shield1").gameObject;
        weapon.shield2 = go.transform.FindChild("shield2").gameObject;
        // PlayerHere receives what Host.Prefab returns, not the object built here.
        return Host.Prefab(go);
    }

    /// <summary>
    /// Makes a trigger sphere of radius 1. Numbers 4 to 8 get their own PowerFromAlien script, and
    /// any other number, such as the 1 used in PlayMode01, gets PowerFromAlien1.
    /// </summary>
    static GameObject Power(int number)
    {
        var go = Make("Power" + number, Vector3.zero);
        go.AddComponent<Renderer>();
        var sphere = go.AddComponent<SphereCollider>();
        sphere.radius = 1;
        sphere.isTrigger = true;
        switch (number)
        {
            case 4: go.AddComponent<PowerFromAlien4>(); break;
            case 5: go.AddComponent<PowerFromAlien5>(); break;
            case 6: go.AddComponent<PowerFromAlien6>(); break;
            case 7: go.AddComponent<PowerFromAlien7>(); break;
            case 8: go.AddComponent<PowerFromAlien8>(); break;
            default: go.AddComponent<PowerFromAlien1>(); break;
        }
        return go;
    }

    /// <summary>An alien of kind 4 to 8 with its set-up script, its follower, its score and its own blood, death effects and radar spot.</summary>
    static GameObject Alien(int kind, Vector3 position)
    {
        // Kinds 4 to 8 give the names Alien04 to Alien08. The 1 by 2 by 1 box is centred one unit
        // up, so it spans y from 0 to 2.
        var go = Make("Alien0" + kind, position);
        go.AddComponent<Renderer>();
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(1, 2, 1);
        box.center = new Vector3(0, 1, 0);
        Clips(go, ("attack2", 1f, WrapMode.Once), ("move_loop", 1f, WrapMode.Loop), ("death", 1f, WrapMode.Once));
        go.AddComponent<AudioSource>();
        Make("MonsterBlood", new Vector3(0, 1, 0), go.transform).AddComponent<Renderer>();
        Make("MonsterDead", Vector3.zero, go.transform).AddComponent<Renderer>();
        Make("AlienSpot" + kind, new Vector3(0, 3, 0), go.transform).AddComponent<Renderer>();
        // Each alien builds its own Power prefab of the same kind and hands it over as
        // PlayerPower.
        var power = Host.Prefab(Power(kind));
        switch (kind)
        {
            case 4: go.AddComponent<Alien04SetUp>().PlayerPower = power; break;
            case 5: go.AddComponent<Alien05SetUp>().PlayerPower = power; break;
            case 6: go.AddComponent<Alien06SetUp>().PlayerPower = power; break;
            case 7: go.AddComponent<Alien07SetUp>().PlayerPower = power; break;
            // The default catches 8 and any other kind, so Alien(3) would get Alien08SetUp while
            // its Power gets PowerFromAlien1.
            default: go.AddComponent<Alien08SetUp>().PlayerPower = power; break;
        }
        go.AddComponent<AIFollow>();
        go.AddComponent<ScoreScript>();
        return go;
    }

    static void PlayMode01()
    {
        var cam = Camera("Main Camera", new Vector3(0, 25, -20));
        // The camera stands 25 up and 20 back and looks down at a point 5 ahead of the origin.
        cam.transform.LookAt(new Vector3(0, 0, 5));
        cam.AddComponent<RayCastToDetactPlane>();
        // Attack and WeaponChange are camera children, so they move with it. RayCastToDetactPlane
        // on the camera sends ClickEffect to the object a tap hits, and sets weaponSwitch only for
        // the exact name WeaponChange.
        var attack = Button("Attack", new Vector3(1.6f, -0.7f, 2), cam.transform, 0.3f, 0.3f);
        attack.AddComponent<ClickAnimation>();
        var weaponChange = Button("WeaponChange", new Vector3(1.6f, -0.2f, 2), cam.transform, 0.3f, 0.3f);
        weaponChange.AddComponent<ClickAnimation>();

        var here = Make("PlayerHere", Vector3.zero).AddComponent<PlayerHere>();
        here.Character1 = Fighter(1);
        here.Character2 = Fighter(2);
        here.Character3 = Fighter(3);
        here.Character4 = Fighter(4);
        here.Character5 = Fighter(5);
        here.Character6 = Fighter(6);
        Make("PlayrPre", Vector3.zero).AddComponent<PlayrPre>();

        var menu = Make("Controll Menu", Vector3.zero);
        var sticks = Make("MobileJoysticks", Vector3.zero, menu.transform);
        var joystick = sticks.AddComponent<MobileJoystick>();
        joystick.movementbg = Make("movementbg", Vector3.zero, sticks.transform);
        joystick.movementjoystick = Make("movementjoystick", Vector3.zero, sticks.transform);
        joystick.rotationbg = Make("rotationbg", Vector3.zero, sticks.transform);
        joystick.rotationjoystick = Make("rotationjoystick", Vector3.zero, sticks.transform);
        foreach (var part in new[] { joystick.movementbg, joystick.movementjoystick, joystick.rotationbg, joystick.rotationjoystick })
            part.AddComponent<Renderer>();

        Make("PlayerHealthBar", Vector3.zero).AddComponent<Renderer>();
        Text("PlayerLifeFont", Vector3.zero, null, "3");
        Text("ScoreText", Vector3.zero, null);
        var box = Make("PlayerBox", Vector3.zero).AddComponent<PlayerBox>();
        box.gameObject.AddComponent<Renderer>();
        // Six face materials, Face1 to Face6, as many as there are fighters.
        box.PlayerFace = new Material[6];
        for (int i = 0; i < 6; i++)
            box.PlayerFace[i] = new Material(Shader.Find("Diffuse")) { name = "Face" + (i + 1) };

        var vars = Make("Vars", Vector3.zero).AddComponent<ad>();
        vars.SpawnPoint = Make("SpawnPoint", new Vector3(0, 0, 25)).transform;
        // The five alien prefabs cover kinds 4 to 8 in order, and the spawn point is 25 ahead
        // along z.
        vars.Aliens = new[] { Host.Prefab(Alien(4, Vector3.zero)), Host.Prefab(Alien(5, Vector3.zero)), Host.Prefab(Alien(6, Vector3.zero)),
                              Host.Prefab(Alien(7, Vector3.zero)), Host.Prefab(Alien(8, Vector3.zero)) };
        // Besides the prefabs, one Alien04 stands at z 20 and one PowerFromAlien1 sphere at (-6,
        // 0, -6) from the start.
        Alien(4, new Vector3(0, 0, 20));
        Power(1).transform.position = new Vector3(-6, 0, -6);

        var demo = Make("DemoTime", Vector3.zero).AddComponent<DemoTime>();
        demo.TextTimeMesh = demo.gameObject.AddComponent<TextMesh>();
        demo.TextTimeMesh.text = "02:00";
        // The purchase label and the Home button start inactive. The joystick root and
        // WeaponChange are handed to DemoTime as JoystickDisable and WeaponChangeDisable.
        demo.PruchaseLable = Text("PurchaseLabel", Vector3.zero, null, "Buy the full version").gameObject;
        demo.PruchaseLable.SetActive(false);
        demo.Home = Button("Home", new Vector3(-1.6f, 0.7f, 2), cam.transform, 0.3f, 0.3f);
        demo.Home.SetActive(false);
        demo.JoystickDisable = sticks;
        demo.WeaponChangeDisable = weaponChange;
        Make("FullAdInPlayArea", Vector3.zero).AddComponent<FullAdInPlayArea>();
    }

    static void GameOverScene()
    {
        var cam = Camera("Main Camera", new Vector3(0, 0, -10));
        // GameOver sits on the camera and gets the FinalScore and HighScore texts; the three
        // 2-wide buttons are linked to nothing here.
        var over = cam.AddComponent<GameOver>();
        over.FinalScore = Text("FinalScore", new Vector3(0, 3, 0), null);
        over.HighScore = Text("HighScore", new Vector3(0, 2, 0), null);
        Button("PlayAgain", new Vector3(-3, -2, 0), null, 2);
        Button("Home", new Vector3(0, -2, 0), null, 2);
        Button("More", new Vector3(3, -2, 0), null, 2);
    }
}
