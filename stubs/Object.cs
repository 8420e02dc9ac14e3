// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with only the members that the game's scripts call. It is not Unity's code; the
// frames, messages and physics that drive these objects are in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // Clones a GameObject with its children and components; references inside the cloned
        // hierarchy point at the clones.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = ((GameObject)original).Clone(map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>()) c.Remap(map);
            Engine.Awake();
            return clone;
        }

        // Done at the end of the current frame.
        public static void Destroy(Object o) => Engine.toDestroy.Add(o);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        // In the scene (not destroyed, not a prefab) and active.
        internal bool live => !destroyed && !Root().prefab && activeInHierarchy;
        GameObject Root() => transform.parent is null ? this : transform.parent.gameObject.Root();

        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Add(new T());

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the named method, private ones too, on every script of the object.
        public void SendMessage(string methodName)
        {
            foreach (var s in components.OfType<MonoBehaviour>().ToList()) Engine.Call(s, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.live && o.tag == tag).ToArray();

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { tag = tag, layer = layer, isStatic = isStatic, active = active };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.localPosition = transform.localPosition;
            go.transform.rotation = transform.rotation;
            go.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => !(c is Transform))) map[c] = go.Add(c.Copy());
            foreach (var child in transform.children) child.gameObject.Clone(map).transform.Attach(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();

        // Points the fields that refer into the cloned hierarchy at the clones.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is Object o && map.TryGetValue(o, out var clone)) f.SetValue(this, clone);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            return c;
        }

        // Runs the routine up to its first yield now, and on from there in later frames.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });
    }

    public sealed class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // The local position is relative to the parent's position.
        public Vector3 position
        {
            get => p is null ? localPosition : p.position + localPosition;
            set => localPosition = p is null ? value : value - p.position;
        }

        public Transform parent
        {
            get => p;
            set { var world = position; Attach(value); position = world; }
        }

        internal void Attach(Transform t)
        {
            p?.children.Remove(this);
            p = t;
            t?.children.Add(this);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        // About the local axis, as Unity does.
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
