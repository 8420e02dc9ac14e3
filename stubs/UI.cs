// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): only the members
// that the game's scripts call. It is not Unity's code and has no UI layout, so no pointer is ever
// over a UI element.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        // The scene's EventSystem.
        public static EventSystem current => Engine.All<EventSystem>().FirstOrDefault();

        public bool IsPointerOverGameObject() => false;
    }
}
