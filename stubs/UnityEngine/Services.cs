// Stand-in for the Unity engine (UnityEngine), not the engine: log, saved settings, assets, sound,
// rendering state, touch input, camera and raycast, yield instructions and the Java bridge, with the
// members the game's scripts and the example call. Nothing is drawn or heard; the state is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    /// <summary>Kept in a small file in the working folder, so values last across runs.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Loads from the Resources folder beside the program: .wav as AudioClip, .png as Texture2D.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".wav")) return new AudioClip { name = path };
            if (File.Exists(file + ".png")) return new Texture2D { name = path };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material own;
        public Material material => own ?? (own = new Material());
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The host sets the touches of a frame; there is no mouse.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>Orthographic (size 1: the screen's height is 2 units), looking along +z, the screen's
    /// centre on the camera's x and y.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        static float UnitsPerPixel => 2f / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            var eye = transform.position;
            return new Ray(new Vector3(eye.x + (p.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (p.y - Screen.height / 2f) * UnitsPerPixel, eye.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var eye = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - eye.x) / UnitsPerPixel, Screen.height / 2f + (p.y - eye.y) / UnitsPerPixel, p.z - eye.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    /// <summary>A unit box around its object's origin, scaled and turned with it.</summary>
    public class BoxCollider : Component { }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            var nearest = float.MaxValue;
            foreach (var g in GameObject.all.Where(g => g.GetComponent<BoxCollider>() != null && g.activeInHierarchy))
            {
                var o = g.transform.InverseTransformPoint(ray.origin);
                var d = g.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
                float[] start = { o.x, o.y, o.z }, step = { d.x, d.y, d.z };
                float enter = 0, leave = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (step[i] == 0)
                    {
                        if (Math.Abs(start[i]) > 0.5f) leave = -1;
                        continue;
                    }
                    var t1 = (-0.5f - start[i]) / step[i];
                    var t2 = (0.5f - start[i]) / step[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    hit.transform = g.transform;
                }
            }
            return hit.transform != null;
        }
    }

    /// <summary>An enumerator that goes on while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>There is no Java here: a call is written to the log.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Debug.Log("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
