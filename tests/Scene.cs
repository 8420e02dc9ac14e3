/*
 * Serves as the base for the test classes: its constructor resets the engine, and its static
 * helpers build what a level holds (tagged boxes, prefabs, the camera rig, characters). They also
 * drive input by holding keys or the mouse button while engine frames run. Tests run one at a time
 * because every helper works on the static Engine and Input state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a level holds them; every test starts on a reset engine.
public abstract class Scene
{
    protected Scene() => Engine.Reset();

    /// <summary>
    /// The object's name and tag are both the given tag, and its collider is a trigger unless told
    /// otherwise. size scales only the collider, not the transform.
    /// </summary>
    protected static GameObject Box(string tag, float x, float y, bool trigger = true, float size = 1)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = Vector3.one * size;
        return go;
    }

    /// <summary>
    /// The object is registered with Engine.Prefab under its tag, so copies made from it can be
    /// found by that tag, as Count("Portal") does.
    /// </summary>
    protected static GameObject Prefab(string tag) => Engine.Prefab(new GameObject(tag) { tag = tag });

    // The main camera with its animator and effects, an EventSystem and a canvas tagged Canvas.
    protected static Camera Level()
    {
        var cam = new GameObject("Camera") { tag = "MainCamera" };
        // The camera sits ten units in front of the z 0 plane where boxes stand, and Aim's screen
        // mapping assumes this placement.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Animator>();
        cam.AddComponent<Fisheye>();
        cam.AddComponent<BleedBehavior>();
        cam.AddComponent<EdgeDetection>();
        cam.AddComponent<ScreenSpaceAmbientOcclusion>();
        new GameObject("Events").AddComponent<EventSystem>();
        // The canvas carries a zero-size box so it can be found by its Canvas tag. It also gets
        // the level text and the image that the super pick-up hides.
        var canvas = Box("Canvas", 0, 0, size: 0).AddComponent<CanvasScriptMine>();
        canvas.levelTxt = canvas.gameObject.AddComponent<Text>();
        canvas.ImageToChange = new GameObject("Image");
        return cam.AddComponent<Camera>();
    }

    // A character as a level holds it, standing on ground unless floating.
    protected static PlayerMove Player(float x = 0, string tag = "Player", bool floating = false)
    {
        if (!floating)
        {
            // The ground's top sits at y 0 and it spans 60 units, so the character's unit box
            // rests centred at 0.5.
            var ground = Box("Ground", x, -0.5f, false);
            ground.transform.localScale = new Vector3(60, 1, 1);
            // This trigger collider is added alongside the solid one from Box, so the ground gives
            // trigger contacts as well as collisions.
            ground.AddComponent<BoxCollider>().isTrigger = true;
        }
        var go = Box(tag, x, 0.5f, false);
        // A floating character gets no gravity.
        go.AddComponent<Rigidbody>().useGravity = !floating;
        var p = go.AddComponent<PlayerMove>();
        p.MoveSpeed = 5;
        p.animator = go.AddComponent<Animator>();
        p.audioRun = go.AddComponent<AudioSource>();
        p.audioJump = go.AddComponent<AudioSource>();
        p.audioFeder = go.AddComponent<AudioSource>();
        p.runningClipsNormal = new[] { new AudioClip(0.5f) };
        p.audioFeder.clip = p.runningClipsNormal[0];
        p.sleeping = new GameObject("Sleeping");
        p.sleeping.transform.parent = go.transform;
        p.sleeping.SetActive(false);
        p.deadPlayer = Prefab("PlayerDead");
        p.portalEffect = Prefab("Portal");
        return p;
    }

    protected static void Hold(KeyCode key, int frames = 1)
    {
        // The key is released after the frames, so the next helper call starts with nothing held.
        Input.Hold(key);
        Engine.Run(frames);
        Input.Release(key);
    }

    // Points the mouse at a world point seen by the main camera of Level().
    protected static void Aim(float x, float y) => Input.mousePosition = new Vector3((x * 9 / 80 + 1) * 960, (y / 5 + 1) * 540, 0);

    protected static void Click(int frames = 1)
    {
        // One extra frame after the release lets the scripts see the button come up.
        Input.SetMouseButton(0, true);
        Engine.Run(frames);
        Input.SetMouseButton(0, false);
        Engine.Frame();
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
}
