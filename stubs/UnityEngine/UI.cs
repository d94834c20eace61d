// Stand-in for the Unity engine's UI, event system and scene manager (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement), not the engine: the state the game's
// scripts set and read. Nothing is drawn; the example prints it.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>There is no UI raycaster here, so no touch is over a UI object.</summary>
    public class EventSystem : Behaviour
    {
        public static EventSystem current;

        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Game.cs imports the namespace and calls nothing in it.</summary>
    public static class SceneManager { }
}
