/*
 * Drives PlayerMove and the scripts it meets (Button, SphereScript, Follow, ChangeTagAfter) with
 * held keys, mouse aims, clicks and tagged trigger boxes, then checks positions, velocities,
 * animator integers, tags and object counts. Each test starts on Scene's reset engine and builds
 * the camera rig with Level() and characters with Player(). Player() sets a MoveSpeed of 5, which
 * the asserts expect to give 0.1 units of walking per frame. Moving a box to (50, 50, 50) ends its
 * contact with the character. A test can then check what happens on leaving and, after moving the
 * box back, on entering again.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlayerTests : Scene
{
    [Fact]
    public void RunMovesTurnsAnimatesAndSounds()
    {
        var cam = Level();
        var p = Player();
        // Ten frames of D at 0.1 a frame reach x = 1. Ten frames of A bring the character back to
        // 0, leaving it facing nearly -z.
        Hold(KeyCode.D, 10);
        Assert.Equal(1f, p.transform.position.x, 3);
        // Running sets Anim to 1 on both the character's animator and the camera's.
        Assert.Equal((1, 1), (p.animator.GetInteger("Anim"), cam.GetComponent<Animator>().GetInteger("Anim")));
        Assert.True(p.audioRun.isPlaying);
        Hold(KeyCode.A, 10);
        Assert.Equal(0f, p.transform.position.x, 3);
        Assert.True(p.transform.forward.z < -0.9f);
        // A single frame with no key held sets Anim back to 0.
        Engine.Frame();
        Assert.Equal(0, p.animator.GetInteger("Anim"));
    }

    [Fact]
    public void JumpNeedsGroundNoDontJumpZoneAndAPauseAndLandingReArmsIt()
    {
        Level();
        var p = Player();
        // The first Space sets Jump to -1 and clears canJump. Pressing again at once, with canJump
        // set by hand, leaves it set. W, pressed after 20 more frames, is expected to jump: Jump
        // becomes 0 and canJump is cleared.
        Hold(KeyCode.Space);
        Assert.Equal((-1, false), (p.animator.GetInteger("Jump"), p.canJump));
        p.canJump = true;
        Hold(KeyCode.Space);
        Assert.True(p.canJump);
        Engine.Run(20);
        Hold(KeyCode.W);
        Assert.Equal((0, false), (p.animator.GetInteger("Jump"), p.canJump));
        // The Feder box is placed at the character's current height so that the two overlap
        // mid-jump. The contact re-arms canJump and plays audioFeder.
        var feder = Box("Feder", 0, p.transform.position.y);
        Engine.Frame();
        Assert.True(p.canJump && p.audioFeder.isPlaying);
        feder.transform.position = Vector3.one * 50;
        // Sixty frames let the character fall back to the ground. The ground box's top is at y 0,
        // so the character's unit box comes to rest centred at 0.5.
        Engine.Run(60);
        Assert.Equal(0.5f, p.transform.position.y, 3);
        Assert.True(p.canJump);

        // Inside a DontJump zone, Space leaves canJump set, and leaving the zone sets
        // BigAllowToJump.
        var zone = Box("DontJump", 0, 0.5f);
        Engine.Frame();
        Hold(KeyCode.Space);
        Assert.True(p.canJump);
        zone.transform.position = Vector3.one * 50;
        Engine.Frame();
        Assert.True(p.BigAllowToJump);
        // A DontJump2 zone clears canJump while the character walks in it and re-arms it when the
        // character leaves.
        zone.tag = "DontJump2";
        zone.transform.position = Vector3.zero;
        Hold(KeyCode.D, 3);
        Assert.False(p.canJump);
        zone.transform.position = Vector3.one * 50;
        Engine.Frame();
        Assert.True(p.canJump);
    }

    [Fact]
    public void JumpPushesDownWhenGravityIsFlipped()
    {
        Level();
        // The character floats, so ground contact plays no part in the jump.
        var p = Player(floating: true);
        p.normalGravity = false;
        Hold(KeyCode.Space);
        // With normalGravity off, the expected vertical velocity is -380 * 0.02 = -7.6, pointing
        // down.
        Assert.Equal(-380 * 0.02f, p.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void ClickWalksTowardThePointAndStopsInItsDeadZone()
    {
        Level();
        // The large BackGround box at z 25 gives the mouse ray something to hit behind the scene.
        Box("BackGround", 0, 0, size: 40).transform.position = new Vector3(0, 0, 25);
        var p = Player(floating: true);
        Aim(3, 3);
        // After 60 frames the character stands at x 2.3 to 2.4, short of the aimed 3, so it stops
        // inside a dead zone around the point.
        Click(60);
        Assert.InRange(p.transform.position.x, 2.3f, 2.4f);
        // With canMove4Directions on and mask set to 1, the walk also goes in depth, ending near x
        // 1.1 to 1.2 and z 4.8 to 4.9.
        p.canMove4Directions = true;
        p.mask = 1;
        Aim(1, 3);
        Click(150);
        Assert.InRange(p.transform.position.x, 1.09f, 1.21f);
        Assert.InRange(p.transform.position.z, 4.8f, 4.9f);
    }

    [Fact]
    public void WrapsAtTheEdgesAndCapsUpwardSpeed()
    {
        var cam = Level();
        var p = Player(floating: true);
        p.transform.position = new Vector3(8.05f, 0, 0);
        p.GetComponent<Rigidbody>().velocity = Vector3.up * 20;
        Engine.Frame();
        // At x 8.05 the character is expected to wrap to -8 and leave one Portal, and its upward
        // speed of 20 is cut to 5.8.
        Assert.Equal((-8f, 5.8f, 1), (p.transform.position.x, p.GetComponent<Rigidbody>().velocity.y, Count("Portal")));
        p.transform.position = new Vector3(-8.05f, 0, 0);
        Engine.Frame();
        Assert.Equal(8f, p.transform.position.x);

        // A character with hasFocus at x 20 sets the camera size to 10 and wraps to -14, spawning
        // a second Portal, with the same 5.8 cap on upward speed.
        var focus = Player(20, floating: true);
        focus.hasFocus = true;
        Engine.Run(2);
        Assert.Equal((-14f, 5.8f, 2, 10f), (focus.transform.position.x, focus.GetComponent<Rigidbody>().velocity.y, Count("Portal"), cam.orthographicSize));
    }

    [Fact]
    public void FourDirectionsPickUpWalksInDepthAndLocksPushedBodies()
    {
        Level();
        var p = Player(floating: true);
        var guy = Player(9, floating: true);
        guy.canMove4Directions = true;
        // DirectionGuy is the prefab swapped in when the 4Directions box is touched. The box is
        // used up, and the Player-tagged character found afterwards is a new one that moves in
        // four directions.
        p.DirectionGuy = Engine.Prefab(guy.gameObject);
        Box("4Directions", 0, 0.5f);
        Engine.Frame();
        Assert.Equal(0, Count("4Directions"));
        var d = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
        Assert.True(d.canMove4Directions && d != p);
        var body = Box("Brocken", 0, 0.5f).AddComponent<Rigidbody>();
        body.useGravity = false;
        // Five frames of W move the new character 0.5 in z. A pushed Brocken body is locked in x
        // while the character walks in depth and in z while it walks sideways.
        Hold(KeyCode.W, 5);
        Assert.Equal(0.5f, d.transform.position.z, 3);
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation, body.constraints);
        Hold(KeyCode.D, 2);
        Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, body.constraints);
    }

    [Fact]
    public void ShootFiresABulletEachWayMarkedWithItsShooter()
    {
        Level();
        var p = Player();
        p.canShoot = true;
        p.bulletToShoot = Prefab("Bullet");
        p.bulletToShoot.AddComponent<ChangeTagAfter>();
        // Q and E each fire one bullet. The test reads shots[0] as Q's bullet (direction 0) and
        // shots[1] as E's (direction 1), relying on the order that FindGameObjectsWithTag returns.
        Hold(KeyCode.Q);
        Hold(KeyCode.E);
        var shots = GameObject.FindGameObjectsWithTag("Bullet");
        Assert.Equal((0, 1), (shots[0].GetComponent<ChangeTagAfter>().direction, shots[1].GetComponent<ChangeTagAfter>().direction));
        Assert.Equal(p.gameObject, shots[1].GetComponent<ChangeTagAfter>().whoShotIt);
    }

    [Fact]
    public void SwitchWakesTheOtherUntilTheYellowButtonLocksIt()
    {
        Level();
        var a = Player();
        var b = Player(3);
        b.CanBePlayed = false;
        // C hands control from a to b, so a's sleeping marker shows and b's hides.
        Hold(KeyCode.C);
        Assert.Equal((false, true, true, false), (a.CanBePlayed, a.sleeping.activeSelf, b.CanBePlayed, b.sleeping.activeSelf));
        // A yellow Button placed on b at x 3 is expected to stop the next C from switching control
        // back.
        var yellow = Box("Button", 3, 0.5f).AddComponent<Button>();
        yellow.isYellowButton = true;
        yellow.anim = yellow.gameObject.AddComponent<Animator>();
        yellow.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        Hold(KeyCode.C);
        Assert.Equal((false, true), (a.CanBePlayed, b.CanBePlayed));
    }

    [Fact]
    public void ThreeCharactersTakeTurns()
    {
        Level();
        var players = new[] { Player(), Player(3), Player(6) };
        for (int i = 0; i < 3; i++)
        {
            players[i].are3 = true;
            // ReihenfolgeBei3 becomes 0, 2 and 1 for players 0, 1 and 2. Each C press passes
            // control to the next index: press 1 gives player 1, press 2 gives player 2, and press
            // 3 wraps to player 0, since 3 % 3 is 0.
            players[i].ReihenfolgeBei3 = (3 - i) % 3;
            players[i].CanBePlayed = i == 0;
        }
        for (int turn = 1; turn <= 3; turn++)
        {
            Hold(KeyCode.C);
            for (int i = 0; i < 3; i++) Assert.Equal(i == turn % 3, players[i].CanBePlayed);
        }
    }

    [Fact]
    public void SuperPickUpSwapsInTheSuperFormWhoseSphereGrowsAndGoesOffOnADoubleClick()
    {
        Level();
        var p = Player();
        // The super form is a prefab made from a floating character tagged PlayerWithSuperPowers,
        // with a hidden, zero-scale sphere as its child.
        var super = Player(9, "PlayerWithSuperPowers", true);
        super.isSuperDude = true;
        super.superSphere = new GameObject("Sphere");
        super.superSphere.transform.parent = super.transform;
        super.superSphere.transform.localScale = Vector3.zero;
        super.superSphere.SetActive(false);
        p.SuperPlayer = Engine.Prefab(super.gameObject);
        Box("SuperPlayer", 0, 0.5f);
        // Two frames after the SuperPlayer box is touched, the super form is in play and moving up
        // faster than 10. The canvas image is hidden and no Player-tagged character remains.
        Engine.Run(2);
        var s = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers").GetComponent<PlayerMove>();
        Assert.True(s.GetComponent<Rigidbody>().velocity.y > 10);
        Assert.False(GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().ImageToChange.activeSelf);
        Assert.Equal(0, Count("Player"));
        Engine.Run(50);
        // Fifty frames grow the sphere to a scale of 0.7 to 0.8.
        Assert.InRange(s.superSphere.transform.localScale.x, 0.7f, 0.8f);
        Aim(2, 2);
        // The first click turns the sphere off. The second turns it back on and takes control from
        // the super form. Calling SuperPower directly also shows it.
        Click();
        Assert.False(s.superSphere.activeSelf);
        Click();
        Assert.True(s.superSphere.activeSelf && !s.CanBePlayed);
        s.superSphere.SetActive(false);
        s.SuperPower();
        Assert.True(s.superSphere.activeSelf);
    }

    [Fact]
    public void SpikesKillOnlyWhileTheSuperSphereIsIn()
    {
        Level();
        var p = Player();
        // A bare, active sphere object is enough here. While it is active, touching Spikes and
        // Finish kills no one and loads no level.
        p.superSphere = new GameObject("Sphere");
        var spikes = Box("Spikes", 0, 0.5f);
        Box("Finish", 0, 0.5f);
        Engine.Frame();
        Assert.Equal((1, 0, 0), (Count("Player"), Count("PlayerDead"), Application.loadedLevel));
        p.superSphere.SetActive(false);
        // The spikes are moved away and back so the character gets a fresh contact with the sphere
        // off. It is then replaced by one PlayerDead at its height of 0.5.
        spikes.transform.position = Vector3.one * 50;
        Engine.Frame();
        spikes.transform.position = Vector3.up;
        Engine.Frame();
        Assert.Equal((0, 1), (Count("Player"), Count("PlayerDead")));
        Assert.Equal(0.5f, GameObject.FindGameObjectWithTag("PlayerDead").transform.position.y, 3);
    }

    [Fact]
    public void FinishReloadsTheLevelAndF10LoadsTheNext()
    {
        int loads = 0;
        // The loader for level 0 counts loads and rebuilds the camera and a character. Calling it
        // by hand builds the first scene, so Finish's reload brings the count to 2.
        Engine.scenes[0] = () => { loads++; Level(); Player(); };
        Engine.scenes[0]();
        Box("Finish", 0, 0.5f);
        Engine.Frame();
        Assert.Equal((2, 0), (loads, Application.loadedLevel));
        // F10 loads level 1.
        Hold(KeyCode.F10);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BubbleHoldsThePlayerSlowsMissilesAndTeleportsOnAClickInside()
    {
        var cam = Level();
        Box("BackGround", 0, 0, size: 40).transform.position = new Vector3(0, 0, 25);
        var p = Player(floating: true);
        // The character is not playable while it is held in the bubble.
        p.CanBePlayed = false;
        var bubble = new GameObject("Bubble").AddComponent<SphereScript>();
        // The missile at x 1.5 lies inside the bubble of scale 4.
        bubble.transform.localScale = Vector3.one * 4;
        bubble.playerObj = p.gameObject;
        var missile = new GameObject("Missile") { tag = "Missile" }.AddComponent<Follow>();
        missile.transform.position = Vector3.right * 1.5f;
        missile.moveSpeed = 5;
        Engine.Frame();
        // One frame inside gives the character a drag of 25, cuts the missile's speed from 5 to
        // 0.5 and starts shrinking the bubble.
        Assert.Equal((25f, 0.5f), (p.GetComponent<Rigidbody>().drag, missile.moveSpeed));
        Assert.True(bubble.transform.localScale.x < 4);
        // A click inside the bubble teleports the character to the aimed point and sets fisheye
        // strengthX to 0.5. It also restores drag 0 and speed 5, gives control back and hides the
        // bubble.
        Aim(0.5f, 1.5f);
        Click();
        Assert.Equal(new Vector3(0.5f, 1.5f, 0), p.transform.position);
        Assert.Equal(0.5f, cam.GetComponent<Fisheye>().strengthX);
        Assert.Equal((0f, 5f, true, false), (p.GetComponent<Rigidbody>().drag, missile.moveSpeed, p.CanBePlayed, bubble.gameObject.activeSelf));

        bubble.gameObject.SetActive(true);
        // A bubble shrunk to 0.01 is expected to release the character the same way within two
        // frames, without a click.
        bubble.transform.localScale = Vector3.one * 0.01f;
        p.CanBePlayed = false;
        Engine.Run(2);
        Assert.Equal((0f, true, false), (p.GetComponent<Rigidbody>().drag, p.CanBePlayed, bubble.gameObject.activeSelf));
    }
}
