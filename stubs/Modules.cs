// Stand-in for the Unity engine: its static modules (Time, Input, PlayerPrefs, QualitySettings,
// Application, Cursor, Screen, Physics, GUI) and components (Rigidbody, colliders, Camera,
// Animator, audio), with only the members that the game's scripts call, plus the host's hands on
// the keyboard, mouse and screen. It is not Unity's code: nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        // A frame's time times timeScale.
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKey(string name) => GetKey((KeyCode)name[0]);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown((KeyCode)name[0]);
        public static bool GetMouseButton(int button) => GetKey(Mouse(button));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(Mouse(button));
        public static bool GetMouseButtonUp(int button) => up.Contains(Mouse(button));

        // The host's hands: a frame sees what is held when it starts, and what went down or up
        // since the last frame.
        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) released.Add(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down) Hold(Mouse(button)); else Release(Mouse(button));
        }

        static KeyCode Mouse(int button) => (KeyCode)(323 + button);

        internal static void Next()
        {
            now = new HashSet<KeyCode>(held);
            down = new HashSet<KeyCode>(pressed);
            up = new HashSet<KeyCode>(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            foreach (var keys in new[] { held, pressed, released, now, down, up }) keys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        // Done at the end of the current frame.
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    // Settable by the host.
    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -5) =>
            Engine.Raycast(ray, out hitInfo, maxDistance, layerMask);
    }

    // Draws nothing; keeps the colour last set.
    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static void DrawTexture(Rect position, Texture2D image) { }
    }

    // A blank placeholder.
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag, mass = 1;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        // Applied as a force over the next physics step.
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // An axis-aligned box: the rotation is not taken into account.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        Vector3 extents => new Vector3(System.Math.Abs(size.x * transform.localScale.x), System.Math.Abs(size.y * transform.localScale.y), System.Math.Abs(size.z * transform.localScale.z)) / 2;
        Vector3 middle => transform.position + new Vector3(center.x * transform.localScale.x, center.y * transform.localScale.y, center.z * transform.localScale.z);
        internal Vector3 min => middle - extents;
        internal Vector3 max => middle + extents;
    }

    // Orthographic, looking along +z.
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(
            (position.x / Screen.width - rect.x) / rect.width, (position.y / Screen.height - rect.y) / rect.height, position.z);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            float h = orthographicSize, w = h * Screen.width * rect.width / (Screen.height * rect.height);
            return new Ray(transform.position + new Vector3((2 * v.x - 1) * w, (2 * v.y - 1) * h, 0), Vector3.forward);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int value) ? value : 0;

        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.ints = new Dictionary<string, int>(ints);
            return a;
        }
    }

    // Nothing is heard; a clip plays for its length in real time.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool mute;
        AudioClip playing;
        float startedAt;

        public bool isPlaying => playing != null && Time.realtimeSinceStartup - startedAt < playing.length;

        public void Play()
        {
            playing = clip;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() => playing = null;
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(float length) { this.length = length; }
    }
}
