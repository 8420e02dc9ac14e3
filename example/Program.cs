using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The engine's part of the game, through the engine stand-in: it builds what scenes 0 (the
// intro), 1 (the main menu) and 7 (the first level) would hold, and plays as a person would.
public static class Program
{
    static int shownLevel = -1;
    static GameObject intro;

    public static void Main()
    {
        Engine.scenes[0] = Intro;
        Engine.scenes[1] = Menu;
        Engine.scenes[7] = FirstLevel;
        Application.LoadLevel(0);
        Until(() => shownLevel == 0);
        Engine.Run(50);
        Console.WriteLine("the intro ends and sends GoBack");
        intro.SendMessage("GoBack");
        Until(() => shownLevel == 1);
        Engine.Run(50);
        Console.WriteLine("New Game is pressed");
        GameObject.FindGameObjectWithTag("Canvas").SendMessage("NewGame");
        Until(() => shownLevel == 7);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Input.Hold(KeyCode.D);
        for (int i = 0; player; i++)
        {
            if (i % 10 == 0) Console.WriteLine($"the player runs right, x = {player.transform.position.x:F2}");
            Step();
        }
        Input.Release(KeyCode.D);
        Console.WriteLine($"the player ran into the spikes and died at x = {GameObject.FindGameObjectWithTag("PlayerDead").transform.position.x:F2}");
        Until(() => GUI.color.a > 0);
        Console.WriteLine("no player is left: the screen fades to black");
        Until(() => shownLevel == 8);
        Console.WriteLine($"the fade stood at {GUI.color.a:F2} and turns back in");
        Until(() => GUI.color.a == 0);
        Console.WriteLine("the screen has faded in");
    }

    static void Step()
    {
        Engine.Frame();
        if (Application.loadedLevel == shownLevel) return;
        shownLevel = Application.loadedLevel;
        Engine.Frame();
        var canvas = GameObject.FindGameObjectWithTag("Canvas")?.GetComponent<CanvasScriptMine>();
        Console.WriteLine($"level {shownLevel} loaded" + (canvas?.levelTxt ? $", the canvas shows level {canvas.levelTxt.text}" : ""));
    }

    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 5000 && !done(); i++) Step();
    }

    static GameObject Make(string name, string tag, float x, float y, Vector3 size, bool trigger)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static AudioClip[] Clips() => new[] { new AudioClip(0.4f), new AudioClip(0.6f) };

    static void Intro()
    {
        var alpha = new GameObject("Alpha") { tag = "Alpha" };
        alpha.AddComponent<AudioSource>();
        var persistent = alpha.AddComponent<Alpha>();
        persistent.clips = Clips();
        persistent.levelLoadedaudio = alpha.AddComponent<AudioSource>();
        persistent.levelLoadedaudio.clip = new AudioClip(1);
        alpha.AddComponent<SceneFader>().fadeTexture = new Texture2D(1, 1);
        intro = new GameObject("Intro");
        intro.AddComponent<BackToMenu>();
    }

    static void Menu()
    {
        new GameObject("Canvas") { tag = "Canvas" }.AddComponent<CanvasScriptMine>();
        var missile = Engine.Prefab(new GameObject("Missile") { tag = "Missile" });
        missile.AddComponent<Follow>().moveSpeed = 5;
        var shooter = Engine.Prefab(new GameObject("Shooter") { tag = "Shooter" });
        var turret = shooter.AddComponent<ShooterScript>();
        turret.spawn = shooter;
        turret.bullet = missile;
        var beta = new GameObject("Beta").AddComponent<Beta>();
        beta.isMainMenu = true;
        beta.shooter = beta.shooter2 = shooter;
    }

    static void FirstLevel()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<CamScript>();
        camera.AddComponent<AspectRatio>();
        camera.AddComponent<Fisheye>();
        camera.AddComponent<EdgeDetection>();
        camera.AddComponent<ScreenSpaceAmbientOcclusion>();
        camera.AddComponent<BleedBehavior>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = new GameObject("Canvas") { tag = "Canvas" };
        canvas.AddComponent<CanvasScriptMine>().levelTxt = canvas.AddComponent<Text>();
        Make("Ground", "Ground", 0, -0.5f, new Vector3(20, 1, 1), false).AddComponent<BoxCollider>().size = new Vector3(20, 1, 1);
        Make("Spikes", "Spikes", 2, 0.5f, Vector3.one, true);

        var player = Make("Player", "Player", -3, 0.5f, Vector3.one, false);
        player.AddComponent<Rigidbody>();
        var move = player.AddComponent<PlayerMove>();
        move.MoveSpeed = 4;
        move.animator = player.AddComponent<Animator>();
        move.audioRun = player.AddComponent<AudioSource>();
        move.audioJump = player.AddComponent<AudioSource>();
        move.audioFeder = player.AddComponent<AudioSource>();
        move.runningClipsNormal = Clips();
        move.sleeping = new GameObject("Sleeping");
        move.sleeping.transform.parent = player.transform;
        move.sleeping.SetActive(false);
        move.deadPlayer = Engine.Prefab(new GameObject("Dead Player") { tag = "PlayerDead" });
        move.deadPlayer.AddComponent<NextLevel>();
    }
}
