/*
 * Exercises gameplay scripts by building small scenes from tagged boxes and prefabs, stepping the
 * engine a set number of frames, and then asserting on tag counts, transforms, physics values and
 * component state. Each test sets a script's fields directly before the first frame, so those
 * fields are in place when the script first runs. Frame counts are chosen to fall either before or
 * after the moment a behaviour should appear. Away and Press, Missile and Bullet are shared setup
 * helpers.
 */
using UnityEngine;
using Xunit;

public class WorldTests : Scene
{
    /// <summary>
    /// Passes when the two vectors are less than 0.01 apart, which absorbs float error from
    /// accumulated rotation. The failure message prints only the actual vector.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual}");

    /// <summary>
    /// Each row gives a rotation axis, the expected forward vector and the expected up vector. In
    /// Unity's left-handed axes, a net quarter turn about X takes forward (0,0,1) to (0,-1,0) and
    /// up to (0,0,1), as the first row expects.
    /// </summary>
    [Theory]
    [InlineData(90, 0, 0, 0, -1, 0, 0, 0, 1)]
    [InlineData(0, 90, 0, 1, 0, 0, 0, 1, 0)]
    [InlineData(0, 0, 90, 0, 0, 1, -1, 0, 0)]
    public void RotateSpinsAboutEachAxis(int x, int y, int z, float fx, float fy, float fz, float ux, float uy, float uz)
    {
        var spin = new GameObject().AddComponent<ZenraVel.Rotate>();
        (spin.x, spin.y, spin.z) = (x, y, z);
        Engine.Run(50);
        Near(new Vector3(fx, fy, fz), spin.transform.forward);
        Near(new Vector3(ux, uy, uz), spin.transform.up);
    }

    /// <summary>
    /// Moving an object to (50,50,50) takes it out of contact with everything the tests place near
    /// the origin, so it can trigger an exit.
    /// </summary>
    static readonly Vector3 Away = Vector3.one * 50;

    /// <summary>
    /// Three hazards are placed 10 units apart, each with a Player box overlapping it by 0.5, so
    /// one frame can resolve all three contacts independently.
    /// </summary>
    [Fact]
    public void LaserBotAndBoxTakeThePlayer()
    {
        var laser = Box("Laser", 0, 0).AddComponent<LaserScript>();
        laser.deadbody = Prefab("Body");
        var bot = new GameObject("Bot") { tag = "Bot" };
        var botPart = Box("BotPart", 10, 0).AddComponent<BotScript>();
        botPart.transform.parent = bot.transform;
        (botPart.wholeObj, botPart.deadbody) = (bot, Prefab("Corpse"));
        var box = Box("Box", 20, 0).AddComponent<BoxScript>();
        box.newBox = Prefab("NewBox");
        Box("Player", 0.5f, 0);
        Box("Player", 10.5f, 0);
        Box("Player", 20.5f, 0);
        Engine.Frame();
        // In tuple order, one Player remains, one Body exists, both bot objects are gone, one
        // Corpse exists, and the Box has been replaced by one NewBox.
        Assert.Equal((1, 1, 0, 1, 0, 1), (Count("Player"), Count("Body"), Count("BotPart") + Count("Bot"), Count("Corpse"), Count("Box"), Count("NewBox")));
        // The laser's dead body is expected at the player's x of 0.5, but the bot's corpse is
        // expected at its own x of 10.
        Assert.Equal(0.5f, GameObject.FindGameObjectWithTag("Body").transform.position.x);
        Assert.Equal(10f, GameObject.FindGameObjectWithTag("Corpse").transform.position.x);
    }

    [Fact]
    public void BridgeBreaksUnderTwoBodiesAtOnce()
    {
        var bridge = Box("Bridge", 0, 0, size: 2).AddComponent<BridgeScript>();
        bridge.destroyedBridge = Prefab("Broken");
        // The block touches the bridge and then leaves, so the lone PlayerToKill added later must
        // not count that earlier contact as a second body.
        var block = Box("Brocken", 0, 0);
        Engine.Frame();
        block.transform.position = Away;
        Engine.Frame();
        Box("PlayerToKill", 0, 0);
        Engine.Run(2);
        Assert.Equal(1, Count("Bridge"));
        // Putting the block back at x=1, still on the size-2 bridge while the PlayerToKill is
        // there, supplies the second simultaneous body that breaks it.
        block.transform.position = Vector3.right;
        Engine.Run(2);
        Assert.Equal((0, 1), (Count("Bridge"), Count("Broken")));
    }

    [Fact]
    public void BrockenShowsSpikesFallingRollsWithASoundAndASphereSlowsIt()
    {
        Box("Ground", 0, -0.5f, false).AddComponent<BoxCollider>().isTrigger = true;
        var block = Box("Brocken", 0, 3, false).AddComponent<Brocken>();
        block.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var rb = block.gameObject.AddComponent<Rigidbody>();
        block.spikes = new GameObject("Spikes");
        block.audio = block.gameObject.AddComponent<AudioSource>();
        block.audio.clip = new AudioClip(1);
        Engine.Run(20);
        // After 20 frames the block is still in the air, with spikes shown and a mass of 3.
        Assert.Equal((true, 3f), (block.spikes.activeSelf, rb.mass));
        Engine.Run(100);
        // After landing, the spikes are hidden, the mass has dropped to 0.5 and isGrounded is set.
        Assert.Equal((false, 0.5f, true), (block.spikes.activeSelf, rb.mass, block.isGrounded));
        Box("Player", 1, 0.5f);
        rb.velocity = Vector3.right * 0.1f;
        Engine.Run(3);
        Assert.True(block.audio.isPlaying);
        var sphere = Box("Sphere", 0, 0.5f);
        Engine.Run(2);
        // A sphere overlapping the block raises drag to 13, and moving it away returns drag to 0
        // on the next frame.
        Assert.Equal(13f, rb.drag);
        sphere.transform.position = Away;
        Engine.Frame();
        Assert.Equal(0f, rb.drag);
        sphere.transform.position = Vector3.zero;
        Engine.Run(2);
        // Deactivating the sphere while it overlaps the block, followed by Click, must also leave
        // drag at 0 rather than at 13.
        sphere.SetActive(false);
        Click();
        Assert.Equal(0f, rb.drag);
        // Stopping the block is expected to stop the rolling sound within two frames.
        rb.velocity = Vector3.zero;
        Engine.Run(2);
        Assert.False(block.audio.isPlaying);
    }

    [Fact]
    public void BugFixerLiftsAndDestroyOtherDestroysAllButTheSuperPlayer()
    {
        Box("Fix", 10, 0).AddComponent<BugFixer>();
        var player = Box("Player", 10, 0.5f);
        Box("Killer", 0, 0).AddComponent<DestroyOther>().destroyself = true;
        Box("Brocken", 0.5f, 0);
        Box("PlayerWithSuperPowers", -0.5f, 0);
        Engine.Frame();
        // After one frame, the player placed over the fixer has been lifted from y 0.5 to 1.
        Assert.Equal(1f, player.transform.position.y);
        // The killer removes the Brocken but spares PlayerWithSuperPowers, and it survives the
        // first frame even with destroyself set.
        Assert.Equal((0, 1, 1), (Count("Brocken"), Count("PlayerWithSuperPowers"), Count("Killer")));
        // The killer is gone only after a long run, so its self-destruction is delayed rather than
        // immediate.
        Engine.Run(350);
        Assert.Equal(0, Count("Killer"));
    }

    [Fact]
    public void MakeUselessTurnsIntoItsUselessForm()
    {
        Box("Thing", 0, 0).AddComponent<MakeUseless>().uslessObj = Prefab("UselessThing");
        Box("Useless", 0.5f, 0);
        Engine.Frame();
        Assert.Equal((0, 1), (Count("Thing"), Count("UselessThing")));
    }

    [Fact]
    public void MagnetFlipsGravityAndTheNextBodyFlipsItBack()
    {
        // In tuple order: gravity points up, the player reports normalGravity false, the Brocken
        // block is turned 180 degrees about Z, and the magnet animates with state 1.
        Level();
        var p = Player(9, floating: true);
        var block = Box("Brocken", 20, 0);
        var magnet = Box("Magnet", 0, 0).AddComponent<Magnet>();
        magnet.anim = magnet.gameObject.AddComponent<Animator>();
        magnet.gameObject.AddComponent<AudioSource>();
        Box("PlayerToKill", 0.5f, 0);
        Engine.Run(2);
        Assert.Equal((9.81f, false, 180f, 1), (Physics.gravity.y, p.normalGravity, System.MathF.Round(block.transform.eulerAngles.z), magnet.anim.GetInteger("Anim")));
        // A second body reaching the magnet from the other side restores all four values.
        Box("PlayerToKill", -0.5f, 0);
        Engine.Frame();
        Assert.Equal((-9.81f, true, 0f, 0), (Physics.gravity.y, p.normalGravity, System.MathF.Round(block.transform.eulerAngles.z), magnet.anim.GetInteger("Anim")));
    }

    /// <summary>
    /// Builds a button at the origin with an animator and an audio source, plus an animated Door as
    /// its target. It puts a box with the given tag 0.5 away so that the box overlaps the button
    /// from the first frame.
    /// </summary>
    static Button Press(string tag, out GameObject door)
    {
        var button = Box("Button", 0, 0).AddComponent<Button>();
        button.anim = button.gameObject.AddComponent<Animator>();
        button.gameObject.AddComponent<AudioSource>();
        button.otherObject = door = new GameObject("Door");
        door.AddComponent<Animator>();
        Box(tag, 0.5f, 0);
        return button;
    }

    [Fact]
    public void ButtonShowsWhilePressedAndHidesOnRelease()
    {
        var button = Press("Player", out var door);
        // The door starts inactive, so seeing it active afterwards shows that the press enabled
        // it.
        door.SetActive(false);
        Engine.Run(2);
        Assert.Equal((true, 1), (door.activeSelf, button.anim.GetInteger("Anim")));
        GameObject.FindGameObjectWithTag("Player").transform.position = Away;
        Engine.Frame();
        Assert.Equal((false, 0), (door.activeSelf, button.anim.GetInteger("Anim")));
    }

    [Fact]
    public void InverseButtonAnimatesTheOtherWayAndADeadPlayerReleasesIt()
    {
        var button = Press("Brocken", out var door);
        // With inverse animation the door's Anim is 0 while pressed and 1 after release.
        button.Animated = button.InverseAnimated = true;
        var doorAnim = door.GetComponent<Animator>();
        Engine.Run(2);
        Assert.Equal(0, doorAnim.GetInteger("Anim"));
        GameObject.FindGameObjectWithTag("Brocken").transform.position = Away;
        Engine.Frame();
        Assert.Equal(1, doorAnim.GetInteger("Anim"));
        // Once inverse mode is off, a PlayerDead body on the button drives the door's Anim back to
        // 0.
        button.InverseAnimated = false;
        Box("PlayerDead", 0, 0.5f);
        Engine.Frame();
        Assert.Equal(0, doorAnim.GetInteger("Anim"));
    }

    [Fact]
    public void PickUpButtonTurnsPlayersAndUpPickersIntoEachOther()
    {
        Level();
        var button = Press("Player", out _);
        button.isPickUpButton = true;
        button.pickUpObjects = Prefab("UpPicker");
        button.pickUpObjects.AddComponent<Animator>();
        button.playerObj = Engine.Prefab(Player(30, floating: true).gameObject);
        Box("UpPicker", 5, 0).AddComponent<Animator>();
        Box("UpPicker", 8, 0).AddComponent<Animator>();
        Engine.Run(2);
        // Within two frames an UpPicker is animating with state 1.
        Assert.Equal(1, GameObject.FindGameObjectWithTag("UpPicker").GetComponent<Animator>().GetInteger("Anim"));
        Engine.Run(150);
        var players = GameObject.FindGameObjectsWithTag("Player");
        // After the full swap there are two Players and one UpPicker left. The two players differ
        // in CanBePlayed, so exactly one of them is controllable.
        Assert.Equal((2, 1), (players.Length, Count("UpPicker")));
        Assert.NotEqual(players[0].GetComponent<PlayerMove>().CanBePlayed, players[1].GetComponent<PlayerMove>().CanBePlayed);
    }

    /// <summary>
    /// Speed 5 is the value the explosion test expects a slowed missile to be reset to. Each
    /// missile gets its own hit, explosion and shot-down prefabs so that each outcome can be
    /// counted by tag.
    /// </summary>
    static Follow Missile(float x, float speed = 5)
    {
        var missile = Box("Missile", x, 0).AddComponent<Follow>();
        (missile.moveSpeed, missile.rotationSpeed) = (speed, 100);
        (missile.hit, missile.explosion, missile.ShooterDown) = (Prefab("Hit"), Prefab("Boom"), Prefab("Down"));
        return missile;
    }

    [Fact]
    public void MissileHomesInAndKillsThePlayerThenVanishes()
    {
        var player = Box("Player", 0, 5);
        var missile = Missile(0);
        Engine.Run(10);
        // Homing straight up at moveSpeed 5, the missile has covered 1 unit in 10 frames, which is
        // 0.1 per frame.
        Near(Vector3.up, missile.transform.position);
        Engine.Run(70);
        Assert.Equal((0, 1), (Count("Player"), Count("Hit")));
        // The missile is still counted on the frame of the hit and disappears one frame later.
        Engine.Frame();
        Assert.Equal(0, Count("Missile"));
    }

    [Fact]
    public void MissileExplodesOnOtherThingsShootsDownTurretsAndRestoresMissileSpeed()
    {
        Box("Player", 40, 0);
        // The slow missile starts 40 units from both the player and the shooter, so it is still
        // flying when the other missile hits. Its speed is then expected to read 5.
        var slowed = Missile(-40, 0.5f);
        Missile(0);
        Box("Shooter", 2, 0);
        Engine.Run(30);
        // In tuple order: one missile is left, the shooter is gone, and one Down and one Boom have
        // spawned.
        Assert.Equal((1, 0, 1, 1), (Count("Missile"), Count("Shooter"), Count("Down"), Count("Boom")));
        Assert.Equal(5f, slowed.moveSpeed);
    }

    [Fact]
    public void TurretTurnsToThePlayerAndFiresEvery3To6Seconds()
    {
        Box("Player", 0, 5);
        var turret = Box("Shooter", 0, 0).AddComponent<ShooterScript>();
        (turret.rotationSpeed, turret.spawn, turret.bullet) = (100, turret.gameObject, Prefab("Bullet"));
        // The turret has turned to face the player at (0,5). The two frame counts bracket the
        // firing window, with 150 frames ending before the earliest shot and 301 frames reaching
        // past the latest.
        Engine.Run(150);
        Near(Vector3.up, turret.transform.forward);
        Assert.Equal(0, Count("Bullet"));
        Engine.Run(151);
        Assert.Equal(1, Count("Bullet"));
    }

    [Fact]
    public void PickableTurretArmsThePlayerWhoKeepsItsState()
    {
        Level();
        var p = Player(floating: true);
        (p.dontUsePortal, p.CanBePlayed, p.ReihenfolgeBei3, p.are3) = (true, false, 2, true);
        var gun = Player(30, floating: true);
        gun.canShoot = true;
        var turret = Box("Shooter", 0.5f, 0.5f).AddComponent<ShooterScript>();
        (turret.canBePicked, turret.newPlayerWithGun, turret.spawn) = (true, Engine.Prefab(gun.gameObject), turret.gameObject);
        Engine.Run(2);
        var armed = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
        // canShoot comes from the gun prefab, while the other four values come from the player
        // that picked the turret up.
        Assert.Equal((true, true, false, 2, true), (armed.canShoot, armed.dontUsePortal, armed.CanBePlayed, armed.ReihenfolgeBei3, armed.are3));
        Assert.Equal((1, 0), (Count("Player"), Count("Shooter")));
    }

    static ChangeTagAfter Bullet(float x, float y, int direction)
    {
        var bullet = Box("Bullet", x, y).AddComponent<ChangeTagAfter>();
        (bullet.direction, bullet.destroyedBrocken) = (direction, Prefab("Shards"));
        return bullet;
    }

    [Theory]
    [InlineData(9, 0, 3)]
    [InlineData(10, 1, 3)]
    [InlineData(11, 1, 2)]
    [InlineData(12, 0, 2)]
    public void MirrorsTurnBullets(int layer, int direction, int turned)
    {
        // The mirror is placed 1.5 units along the bullet's path: at negative x for direction 0
        // and at positive x for direction 1.
        var mirror = Box("Mirror", direction == 0 ? -1.5f : 1.5f, 0);
        mirror.layer = layer;
        // The mirror is parented under an object named Mirrors before the bullet starts moving.
        mirror.transform.parent = new GameObject("Mirrors").transform;
        var bullet = Bullet(0, 0, direction);
        Engine.Run(3);
        Assert.Equal(turned, bullet.direction);
    }

    [Fact]
    public void BulletFliesBreaksPushesAndTurnsIntoSpikes()
    {
        // With direction 2 and no obstacle, the bullet climbs 1.5 units in 5 frames, which is 0.3
        // per frame, and is then retagged as Spikes.
        var free = Bullet(0, 0, 2);
        Bullet(10, 0, 1);
        // A direction-1 bullet at x 10 reaches the breakable at 11.5, which leaves one Shards and
        // no Breakable.
        Box("Breakable", 11.5f, 0);
        Bullet(20, 0, 0);
        // Gravity is off so that any x velocity the crate gains comes from a direction-0 bullet
        // pushing it toward negative x.
        var crate = Box("Crate", 18.5f, 0).AddComponent<Rigidbody>();
        crate.useGravity = false;
        Engine.Run(5);
        Assert.Equal(1.5f, free.transform.position.y, 3);
        Assert.Equal(("Spikes", 1, 0, 1), (free.tag, Count("Spikes"), Count("Breakable"), Count("Shards")));
        Assert.True(crate.velocity.x < 0);
    }

    [Fact]
    public void BetaSpawnsOneOfFourInALevelAndShootersNowAndThenOnTheMenu()
    {
        var level = new GameObject().AddComponent<Beta>();
        (level.shooter, level.shooter2, level.shooter3, level.shooter4) = (Prefab("S1"), Prefab("S2"), Prefab("S3"), Prefab("S4"));
        var menu = new GameObject().AddComponent<Beta>();
        (menu.isMainMenu, menu.shooter, menu.shooter2) = (true, Prefab("M1"), Prefab("M2"));
        Engine.Run(201);
        // Whatever number the level Beta picks, exactly one of the four shooter prefabs exists,
        // and it is the one named by that number.
        Assert.Equal(1, Count("S" + level.number));
        Assert.Equal(1, Count("S1") + Count("S2") + Count("S3") + Count("S4"));
        Engine.Run(2200);
        // Over 2200 frames the menu Beta has spawned both M1 and M2, and its spawns sit at z -1.
        Assert.True(Count("M1") > 0 && Count("M2") > 0);
        Assert.Equal(-1f, GameObject.FindGameObjectWithTag("M1").transform.position.z);
    }

    [Fact]
    public void RunSoundIsHeardOnlyWhileANonPlayerIsInside()
    {
        // The zone carries both the script and its audio source. Muting it first means that an
        // unmute can only come from the script.
        var zone = Box("Zone", 0, 0);
        zone.AddComponent<AudioRunFixBug>();
        var sound = zone.AddComponent<AudioSource>();
        sound.mute = true;
        // A Player inside the zone leaves the sound muted.
        Box("Player", 0.5f, 0);
        Engine.Run(2);
        Assert.True(sound.mute);
        // A Brocken inside unmutes the sound, and moving it away mutes it again on the next frame.
        var rock = Box("Brocken", -0.5f, 0);
        Engine.Run(2);
        Assert.False(sound.mute);
        rock.transform.position = Away;
        Engine.Frame();
        Assert.True(sound.mute);
    }
}
