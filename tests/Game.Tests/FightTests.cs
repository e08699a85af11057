/*
 * Drives the fighting side of the game through the simulated host, frame by frame, and checks its
 * results: stick and keyboard movement, attack and weapon taps, aliens that chase, hit, die and
 * respawn, pickups that heal, health and lives, and scoring. Play reaches PlayMode01 the way the
 * menus do. Alien, Pickup and Player each start a fresh game and build bare objects around one
 * script, so that script can be tried alone. Time moves only through Host.Frame, Host.Run and
 * Host.RunUntil, and every expected number below is read after a known run of frames or seconds.
 * Static values such as PlayerFight2.health and ScoreScript.Score are set and read directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>PlayMode01 as the Play button reaches it from the Start Scene, with fighter 1.</summary>
    static GameObject Play()
    {
        Game.Fresh();
        Game.Start(1);
        Application.LoadLevel(3);
        Host.Frame();
        Host.Frame();
        return GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// Looks up a game script by its type name in the assembly that holds ad. Tests use this for
    /// classes whose names are built from a number at run time, such as Alien04SetUp or
    /// PowerFromAlien7.
    /// </summary>
    static Component Add(GameObject go, string type) => go.AddComponent(typeof(ad).Assembly.GetType(type));

    /// <summary>A bare alien of a kind, far from the tagged player, with the children its Start looks up.</summary>
    static GameObject Alien(int kind)
    {
        Game.Fresh();
        Player(Vector3.zero);
        var alien = new GameObject("Alien0" + kind);
        foreach (var name in new[] { "MonsterBlood", "MonsterDead", "AlienSpot" + kind })
            new GameObject(name).transform.parent = alien.transform;
        alien.transform.position = new Vector3(0, 0, 50);
        alien.AddComponent<BoxCollider>();
        var clips = alien.AddComponent<Animation>();
        // Each of the three clips the alien scripts play lasts one second; the weapon tests watch
        // the death clip to see whether the alien was killed.
        foreach (var clip in new[] { "attack2", "move_loop", "death" })
            Host.AddClip(clips, clip, 1);
        alien.AddComponent<AudioSource>();
        alien.AddComponent<AIFollow>();
        var setUp = Add(alien, "Alien0" + kind + "SetUp");
        // The field is set by reflection because the SetUp class here is known only by its name.
        setUp.GetType().GetField("PlayerPower").SetValue(setUp, Host.Prefab(new GameObject("Power")));
        Host.Frame();
        return alien;
    }

    /// <summary>
    /// A trigger sphere that carries the PowerFromAlien script of the given number; the pickup
    /// tests walk a player into it.
    /// </summary>
    static GameObject Pickup(int number, Vector3 position)
    {
        var go = new GameObject("Power" + number);
        go.transform.position = position;
        go.AddComponent<SphereCollider>().isTrigger = true;
        Add(go, "PowerFromAlien" + number);
        return go;
    }

    /// <summary>
    /// A player tagged Player with a CharacterController, for the scripts that find the player by
    /// its tag or move it.
    /// </summary>
    static GameObject Player(Vector3 position)
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = position;
        player.AddComponent<CharacterController>();
        return player;
    }

    [Fact]
    public void SticksTurnDragsIntoMovementAndRotationOfThePlayer()
    {
        Game.Fresh();
        var pad = Game.With<CustomJoyStick>();
        pad.isLandScape = true;
        pad.Center = new Vector2(200, 200);
        Host.Frame();
        Host.TouchBegin(1, new Vector2(187.5f, 187.5f));
        Host.Frame();
        Host.TouchMove(1, new Vector2(217.5f, 227.5f));
        Host.Frame();
        // The delta is measured from where the touch began, not from Center: 217.5 − 187.5 = 30
        // and 227.5 − 187.5 = 40. Measured from the 200,200 centre it would have been 17.5,27.5.
        Assert.Equal(new Vector2(30, 40), pad.JoyStickDeltaMovement);

        var player = Play();
        var sticks = GameObject.Find("MobileJoysticks").GetComponent<MobileJoystick>();
        var idle = new List<bool>();
        SimpleMobileControls.onCharacterIdle += idle.Add;
        // The left-half press at 300,360 is held for 0.3 seconds, and the stick is expected to
        // show grey at quarter alpha while it is held.
        Host.MouseDown(new Vector2(300, 360));
        Host.Run(0.3f);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), sticks.movementjoystick.renderer.material.color);
        Host.MouseMove(new Vector2(640, 360));
        // A drag of 340 pixels to the right, from x 300 to 640 at the same height, is expected to
        // give a full stick of 1 on x and 0 on y. After a second of that, the player has moved
        // between 8 and 11 units along x.
        Host.Run(1);
        Assert.Equal(1, sticks.position.x, 3);
        Assert.Equal(0, sticks.position.y, 3);
        Assert.InRange(player.transform.position.x, 8, 11);
        Host.MouseUp();
        Host.Run(1.2f);
        Assert.Equal(Vector2.zero, sticks.position);
        Assert.Equal(Color.clear, sticks.movementjoystick.renderer.material.color);
        // onCharacterIdle is expected to fire exactly twice: false when moving starts, then true
        // after the release.
        Assert.Equal(new[] { false, true }, idle);

        // From here input comes as touches, with the platform set to Android. Touch 0 on the right
        // half, at x 900, is expected to drive the rotation stick rather than the movement stick.
        Application.platform = RuntimePlatform.Android;
        Host.TouchBegin(0, new Vector2(900, 360));
        Host.Run(0.3f);
        Host.TouchMove(0, new Vector2(900, 700));
        Host.Frame();
        Host.Frame();
        Assert.Equal(0, sticks.rotation.x, 3);
        Assert.Equal(1, sticks.rotation.y, 3);
        Host.TouchMove(0, new Vector2(1200, 360));
        Host.Frame();
        Host.Frame();
        Assert.Equal(1, sticks.rotation.x, 3);
        // A full stick to the right for two frames is expected to leave the player turned to 20
        // degrees of yaw.
        Assert.Equal(20, player.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void KeyboardAndMouseMoversFollowTheirKeysAndTheMouse()
    {
        Game.Fresh();
        // Each mover is a separate tagged player placed 10 units apart on x, so each position
        // change can be checked on its own.
        GameObject Mover<T>(float x) where T : Component
        {
            var go = Player(new Vector3(x, 0, 0));
            go.AddComponent<T>();
            return go;
        }
        var touchMov = Mover<TouchMov>(0);
        // The attack clip lasts 0.8 seconds and plays once; the O key later checks that it starts.
        Host.AddClip(touchMov.AddComponent<Animation>(), "1h_attack2", 0.8f, WrapMode.Once);
        var hump = Mover<TempHump>(10);
        var walk = Mover<TempWalk>(20);
        var fps = Mover<FPSWalker>(30);
        var look = Game.With<MouseLook>();
        var sword = Game.With<sword_motion>();
        var hero = new GameObject("Hero");
        Game.With<PlayerRebirth>().ActvePlayer = hero.transform;
        Host.Frame();

        foreach (var (key, way) in new[] { (KeyCode.W, Vector3.forward), (KeyCode.S, -Vector3.forward), (KeyCode.A, -Vector3.right), (KeyCode.D, Vector3.right) })
        {
            var from = new[] { touchMov, hump, walk, fps }.Select(g => g.transform.position).ToArray();
            Host.KeyDown(key);
            Host.Run(0.5f);
            // Holding A is expected to hide the hero through PlayerRebirth. The other keys leave
            // it shown, and it must be shown again once A is released.
            Assert.Equal(key != KeyCode.A, hero.activeSelf);
            Host.KeyUp(key);
            Host.Frame();
            // Half a second of holding moves TouchMov, TempHump and FPSWalker 3 units along the
            // key's direction. TempWalk is expected to move 2.5 units the opposite way.
            Assert.True((touchMov.transform.position - from[0] - way * 3).magnitude < 0.01f, key + " TouchMov");
            Assert.True((hump.transform.position - from[1] - way * 3).magnitude < 0.01f, key + " TempHump");
            Assert.True((walk.transform.position - from[2] + way * 2.5f).magnitude < 0.01f, key + " TempWalk");
            Assert.True((fps.transform.position - from[3] - way * 3).magnitude < 0.01f, key + " FPSWalker");
        }
        Assert.True(hero.activeSelf);

        Host.KeyDown(KeyCode.Space);
        Host.Frame();
        // One frame with Space held is expected to lift the two jumping movers off the ground,
        // above y 0.
        Assert.True(hump.transform.position.y > 0);
        Assert.True(fps.transform.position.y > 0);
        Host.KeyUp(KeyCode.Space);

        Host.Axis("Mouse X", 5);
        Host.MouseMove(new Vector2(0, 30));
        Host.Frame();
        // Mouse X of 5 turns TouchMov to 10 degrees and MouseLook to 75 degrees. The sword's z
        // reads 330, the same angle as −30, after the mouse moved to y 30.
        Assert.Equal(10, touchMov.transform.eulerAngles.y, 3);
        Assert.Equal(75, look.transform.eulerAngles.y, 3);
        Assert.Equal(330, sword.transform.eulerAngles.z, 3);

        Host.Key(KeyCode.O);
        Assert.True(touchMov.GetComponent<Animation>().IsPlaying("1h_attack2"));

        // Walking on while the attack holds for many frames: each frame moves at once.
        playAnim.IsAttacking = true;
        var at = touchMov.transform.position;
        Host.KeyDown(KeyCode.W);
        Host.Run(0.3f);
        Assert.True((touchMov.transform.position - at).magnitude > 1.5f);
        Assert.True(touchMov.GetComponent<TouchMov>().hitMonster);
        Host.KeyUp(KeyCode.W);

        // After standing a while, a step off a ledge starts the fall from rest.
        walk.transform.position = new Vector3(20, 10, 0);
        Host.Frame();
        Assert.True(walk.transform.position.y > 9.9f);
    }

    [Fact]
    public void AttackTapPlaysTheAttackAndWeaponChangeTapsCycleWeaponsWithShields()
    {
        var player = Play();
        var attack = GameObject.Find("Attack");
        Assert.True(Host.Tap(attack));
        Assert.True(playAnim.IsAttacking);
        Assert.True(player.animation.IsPlaying("1h_attack2"));
        // The button shows white right after the tap and grey with full alpha 0.1 seconds later.
        // By 0.8 seconds the attack is over.
        Assert.Equal(Color.white, attack.renderer.material.color);
        Host.Run(0.1f);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), attack.renderer.material.color);
        Host.Run(0.7f);
        Assert.False(playAnim.IsAttacking);

        // Seven taps go through the six weapons and back to the first, with shield2 beside the
        // axes and the morningstar and shield1 beside the swords. Only the player's active
        // children are listed.
        foreach (var shown in new[] { "axe1 shield2", "axe2 shield2", "morningstar01 shield2", "sword1 shield1", "sword2 shield1", "sword3 shield1", "axe1 shield2" })
        {
            Assert.True(Host.Tap(GameObject.Find("WeaponChange")));
            Assert.Equal(shown, string.Join(" ", Host.Objects.Where(g => g.transform.parent == player.transform && g.activeSelf).Select(g => g.name)));
        }
    }

    [Fact]
    public void AliensChaseShowOnRadarHitByKindAndDieIntoAPickupAndTheNextAlien()
    {
        var damage = new[] { 25, 25, 27, 28, 30 };
        Play();
        var alien = GameObject.Find("Alien04");
        for (int n = 0; n < 6; n++)
        {
            // The kind cycles 4, 5, 6, 7, 8 and back to 4 for n = 5, and damage[kind − 4] gives
            // the health each kind takes per attack, for example 27 for kind 6.
            int kind = n % 5 + 4;
            var spot = alien.transform.FindChild("AlienSpot" + kind).gameObject;
            float start = alien.transform.position.z;
            float health = PlayerFight2.health;
            Host.Run(2.5f);
            Assert.True(alien.animation.IsPlaying("move_loop"));
            Assert.Equal(2, alien.animation["move_loop"].speed);
            Assert.True(alien.transform.position.z < start);
            Assert.False(spot.activeSelf);
            Assert.True(Host.RunUntil(() => PlayerFight2.health < health, 10));
            Assert.Equal(health - damage[kind - 4], PlayerFight2.health);
            Assert.True(spot.activeSelf);
            Assert.True(alien.animation.IsPlaying("attack2"));

            // Weapon taps happen only on kind 4 turns. From Play's start the first three taps
            // reach morningstar01, and at n = 5 three more reach sword3. Both kill in 4 hits,
            // which is the number of hits the loop below deals.
            for (int tap = 0; tap < 3 && kind == 4; tap++)
                Host.Tap(GameObject.Find("WeaponChange"));
            Host.Tap(GameObject.Find("Attack"));
            // Each hit moves the alien to z 1.5 and then back to 1.2 over two frames, so that
            // every pass counts as a fresh hit.
            for (int hit = 0; hit < 4; hit++)
            {
                alien.transform.position = new Vector3(0, 0, 1.5f);
                Host.Frame();
                alien.transform.position = new Vector3(0, 0, 1.2f);
                Host.Frame();
            }
            Assert.True(alien.animation.IsPlaying("death"));
            Assert.False(spot.activeSelf);
            Assert.True(alien.transform.FindChild("MonsterDead").gameObject.activeSelf);
            // The pickup whose number matches the kind appears 3 units above the spot where the
            // alien died at z 1.2.
            Assert.Equal(new Vector3(0, 3, 1.2f), Host.Find("Power" + kind + "(Clone)").transform.position);
            if (n == 5)
            {
                // A second alien in the scene while this one bleeds and dies hides only its own effects.
                var other = (GameObject)Object.Instantiate(GameObject.Find("Vars").GetComponent<ad>().Aliens[3]);
                Host.Frame();
                Assert.False(other.transform.FindChild("MonsterBlood").gameObject.activeSelf);
                Assert.True(alien.transform.FindChild("MonsterBlood").gameObject.activeSelf);
                Assert.True(alien.transform.FindChild("MonsterDead").gameObject.activeSelf);
                break;
            }

            // The next kind wraps from 8 back to 4. For kind 4, (4 − 3) % 5 + 4 = 5; for kind 8,
            // (8 − 3) % 5 + 4 = 4.
            GameObject Next() => Host.Find("Alien0" + ((kind - 3) % 5 + 4) + "(Clone)");
            Host.Run(9.5f);
            Assert.Null(Next());
            // The next alien must not exist at 9.5 seconds after the death and must appear within
            // the following second. The dead alien is then gone, which is why the Unity null test
            // on it fails.
            Assert.True(Host.RunUntil(() => Next() != null, 1));
            Assert.False(alien);
            alien = Next();
            Assert.Equal(new Vector3(0, 0, 25), alien.transform.position);
            Assert.Equal(n + 1, ad.SharedTracker);
            Assert.Equal(n + 1, ad.SharedDistroyd);
        }
        // Even when all the checks pass, a logged exception anywhere in the six rounds still fails
        // the test.
        Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
    }

    [Fact]
    public void EachWeaponThatEntersAnAlienScoresItsPoints()
    {
        Play();
        var alien = GameObject.Find("Alien04");
        var score = GameObject.Find("ScoreText").GetComponent<TextMesh>();
        // The score text carries a leading space, even at zero.
        Assert.Equal(" 0", score.text);
        int total = 0;
        // The points follow the weapon order axe1, axe2, morningstar01, sword1, sword2, sword3, so
        // the expected running totals are 10, 22, 35, 45, 60 and 73.
        foreach (var points in new[] { 10, 12, 13, 10, 15, 13 })
        {
            Host.Tap(GameObject.Find("WeaponChange"));
            alien.transform.position = new Vector3(0, 0, 1.2f);
            Host.Frame();
            alien.transform.position = new Vector3(0, 0, 5);
            Host.Frame();
            Assert.Equal(" " + (total += points), score.text);
        }
    }

    [Fact]
    public void APickupSpinsHealsThePlayerWhoWalksInAndVanishesAfterTenSeconds()
    {
        Game.Fresh();
        var player = Player(new Vector3(10, 0, 0));
        var pickup = Pickup(4, Vector3.zero);
        var other = Pickup(9, new Vector3(-10, 0, 0));
        PlayerFight2.health = 100;
        Host.Run(1);
        // The pickup is expected to spin at 100 degrees per second of yaw.
        Assert.Equal(100, pickup.transform.eulerAngles.y, 1);
        player.transform.position = Vector3.zero;
        Host.Frame();
        // Pickup 4 heals 80, so the health set at 100 becomes 180, and the pickup is destroyed on
        // contact.
        Assert.Equal(180, PlayerFight2.health);
        Assert.False(pickup);
        // The untouched pickup is still there at about 9.8 seconds and gone by about 10.1, so it
        // has a ten-second life.
        Host.Run(8.8f);
        Assert.True(other);
        Host.Run(0.3f);
        Assert.False(other);
    }

    [Fact]
    public void DamageLowersHealthAndItsBarAndTheThirdDeathEndsTheGameWithAnInterstitial()
    {
        Game.Fresh();
        var timer = Game.With<RespawnTimer>();
        timer.RespawnText = timer.gameObject.AddComponent<TextMesh>();
        Host.Frame();
        Assert.Equal("Respawing...", timer.RespawnText.text);
        Game.With<HealthBar>();
        Host.KeyDown(KeyCode.D);
        for (int i = 0; i < 10; i++)
            Host.Frame();
        // With D held for ten frames, the last texture the health bar draws is expected to be 60
        // wide.
        Assert.Equal(60, Host.Drawn.Last().rect.width);

        Game.Fresh();
        Game.Start(0);
        Host.Tap(GameObject.Find("Start"));
        Host.Tap(GameObject.Find("Play"));
        Host.Frame();
        var player = GameObject.FindGameObjectWithTag("Player");
        ad.SharedTracker = ad.SharedDistroyd = 2;
        var shown = AndroidAdMobController.instance.InterstitialsShown;
        Assert.True(Host.RunUntil(() => PlayerFight2.health < 250, 10));
        // The first hit takes 25 from 250. The bar follows a moment later at 225 / 250 = 0.9 of
        // its width.
        Assert.Equal(225, PlayerFight2.health);
        Host.Run(0.5f);
        Assert.Equal(0.9f, GameObject.Find("PlayerHealthBar").transform.localScale.x, 3);
        Assert.True(Host.RunUntil(() => player.animation.IsPlaying("dead3"), 15));
        // Once the dead3 clip is playing, one more hit of 25 is expected to play the death sound
        // once and remove the control menu.
        player.SendMessage("ApplyDamage", 25);
        Assert.Single(Host.Sounds, s => s == "death");
        Assert.Null(GameObject.Find("Controll Menu"));
        Assert.True(Host.RunUntil(() => !player.activeSelf, 1.1f));
        // The player is hidden within 1.1 seconds, with the lives text at 2.
        Assert.Equal("2", GameObject.Find("PlayerLifeFont").GetComponent<TextMesh>().text);
        // The player stays hidden for another 1.9 seconds and returns within 0.2 more, at the full
        // 250 health, with the menu and a full bar back.
        Host.Run(1.9f);
        Assert.False(player.activeSelf);
        Host.Run(0.2f);
        Assert.True(player.activeSelf);
        Assert.Equal(250, PlayerFight2.health);
        Assert.NotNull(GameObject.Find("Controll Menu"));
        Host.Run(0.5f);
        Assert.Equal(1, GameObject.Find("PlayerHealthBar").transform.localScale.x, 3);
        // The game is expected to end within 40 seconds, with exactly one more interstitial shown
        // and both counters back at zero.
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "GameOverScene", 40));
        Assert.Equal(shown + 1, AndroidAdMobController.instance.InterstitialsShown);
        Assert.Equal(0, ad.SharedTracker + ad.SharedDistroyd);
    }

    [Fact]
    public void PickupsHealByTheirAmountUpTo250()
    {
        // amounts[number − 1] is the heal of each pickup. Every number is tried just under and
        // just over the 250 cap.
        var amounts = new[] { 10, 50, 50, 80, 60, 60, 100, 200, 150 };
        for (int number = 1; number <= 9; number++)
            foreach (var over in new[] { -1, 1 })
            {
                Game.Fresh();
                Player(Vector3.zero);
                Pickup(number, Vector3.zero);
                // For pickup 4: 250 − 1 − 80 = 169 heals to 249, while 250 + 1 − 80 = 171 would
                // reach 251 and is capped at 250.
                PlayerFight2.health = 250 + over - amounts[number - 1];
                Host.Frame();
                Assert.Equal(over < 0 ? 249 : 250, PlayerFight2.health);
            }
    }

    [Theory]
    [InlineData("axe1", true, 10)]
    [InlineData("axe2", true, 5)]
    [InlineData("morningstar01", true, 4)]
    [InlineData("sword1", true, 10)]
    [InlineData("sword2", true, 5)]
    [InlineData("sword3", true, 4)]
    [InlineData("sword3", false, 0)]
    public void WeaponHitsKillAnAlienInHitsByWeaponNameOnlyWhileAttacking(string weapon, bool attacking, int hitsToKill)
    {
        for (int kind = 4; kind <= 8; kind++)
        {
            var alien = Alien(kind);
            var blade = new GameObject(weapon) { tag = "PlayerWeapon" };
            blade.AddComponent<BoxCollider>().isTrigger = true;
            playAnim.IsAttacking = attacking;
            int hits = 0;
            // Up to 12 passes are made; each one puts the blade inside the alien for a frame and
            // then takes it out for a frame.
            while (hits < 12 && !alien.animation.IsPlaying("death"))
            {
                blade.transform.position = alien.transform.position;
                Host.Frame();
                blade.transform.position = Vector3.zero;
                Host.Frame();
                hits++;
            }
            // An alien that never dies records 0, which is how the non-attacking case expects no
            // kill within 12 passes.
            Assert.Equal(hitsToKill, alien.animation.IsPlaying("death") ? hits : 0);
        }
    }
}
