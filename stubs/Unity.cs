// Stand-in for the Unity engine: the members the plugin calls, and the object tree they work on.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Component =>
            GameObject.All.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Transform parent;
        /// <summary>
        /// Only records the parent; Unity also keeps a child list and, with worldPositionStays
        /// true, adjusts the local position to keep the world pose.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;
    }

    // Here every object has the RectTransform of a UI object.
    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, pivot, anchoredPosition;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new();
        private readonly List<Component> components = new();
        public readonly string name;

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
            AddComponent<RectTransform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            foreach (var message in new[] { "Awake", "OnEnable" })
                typeof(T).GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public static GameObject Find(string path)
        {
            GameObject found = null;
            foreach (var name in path.Split('/'))
            {
                var parent = found?.transform;
                found = All.Find(o => o.name == name && o.transform.parent == parent);
                if (found == null) return null;
            }
            return found;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A settable field here; in Unity, deltaTime is a read-only property the engine updates
        /// each frame.
        /// </summary>
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)System.Math.Floor(f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new() { r = 1, g = 1, b = 1, a = 1 };
    }

    /// <summary>
    /// Unity defines nine anchors; only UpperRight exists here.
    /// </summary>
    public enum TextAnchor { UpperRight }

    public class Font { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public Color color;
    }
}
