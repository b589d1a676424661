// Stand-in for the Unity engine, which is not rebuilt: only the members that the game's scripts
// call, and Engine, the frame loop that Unity runs by itself. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine {

    public class GameObject {
        public string name;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components) {
            this.name = name;
            // a RectTransform among the components takes the place of the plain Transform
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)AddComponent(transformType);
            foreach (Type t in components) {
                if (t != transformType) AddComponent(t);
            }
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only stores the flag; Unity also runs OnEnable or OnDisable of the object's behaviours.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Awake waits for the next Engine.Frame here, unlike Unity, which calls it during
            // AddComponent on an active object.
            if (c is MonoBehaviour) Engine.fresh.Add((MonoBehaviour)c);
            return c;
        }
    }

    public class Component {
        public GameObject gameObject;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>();
            if (includeInactive || gameObject.activeSelf) {
                found.AddRange(gameObject.components.OfType<T>());
                foreach (Transform child in transform.children) {
                    found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(IEnumerator routine) {
            Engine.StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine) {
            Engine.routines.RemoveAll(r => r.routine == routine);
        }
    }

    public class Transform : Component {
        Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;

        public void SetParent(Transform newParent) {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }
    }

    // Anchors are not modelled: the rect is sizeDelta around a pivot at its centre.
    public class RectTransform : Transform {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;

        public Rect rect {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size) {
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x, y, z;
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 size {
            get { return new Vector2(width, height); }
        }
    }

    public class Sprite {
    }

    // A device: the sound is played out at once, so it is never still playing.
    public class AudioSource : Behaviour {
        public bool isPlaying {
            get { return false; }
        }

        public void Play() {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public enum TextureFormat { RGB24 }

    // The renderer is not rebuilt: ReadPixels leaves the pixels blank.
    public class Texture2D {
        public int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) {
        }

        public void Apply() {
        }

        public byte[] EncodeToPNG() {
            using (MemoryStream png = new MemoryStream()) {
                new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
                return png.ToArray();
            }
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static void DeleteAll() {
            ints.Clear();
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine("log: " + message);
        }
    }

    public static class Application {
        /// <summary>
        /// Only prints the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("open: " + url);
        }

        public static string persistentDataPath {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistentData")).FullName; }
        }
    }

    public static class Time {
        static Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// Moves only by Engine.Frame's seconds, unlike Unity, where it follows the game clock.
        /// </summary>
        public static float time { get; internal set; }

        public static float realtimeSinceStartup {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame {
    }

    public class HideInInspector : Attribute {
    }

    // The frame loop that Unity runs by itself.
    public static class Engine {
        internal class Routine {
            internal IEnumerator routine;
            internal int frame;
            internal float until;
        }

        internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        static List<MonoBehaviour> started = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        static int frameCount;

        // One frame: Awake of every new component, then their Start, then each Update, then the
        // coroutines whose wait is over, and last those that wait for the end of the frame.
        public static void Frame(float seconds) {
            frameCount++;
            Time.time += seconds;
            List<MonoBehaviour> added = new List<MonoBehaviour>(fresh);
            fresh.Clear();
            added.ForEach(c => call(c, "Awake"));
            added.ForEach(c => call(c, "Start"));
            started.AddRange(added);
            // Update runs for every started component, even a disabled one or one on a hidden
            // object, unlike Unity, which skips both.
            started.ForEach(c => call(c, "Update"));
            resume(r => r.routine.Current is WaitForSeconds ? Time.time >= r.until : r.routine.Current == null && r.frame < frameCount);
            resume(r => r.routine.Current is WaitForEndOfFrame);
        }

        // Forgets the scene, for tests.
        public static void Forget() {
            fresh.Clear();
            started.Clear();
            routines.Clear();
            frameCount = 0;
            Time.time = 0;
        }

        internal static void StartCoroutine(IEnumerator routine) {
            Routine r = new Routine { routine = routine };
            routines.Add(r);
            step(r);
        }

        static void resume(Predicate<Routine> ready) {
            foreach (Routine r in routines.ToList()) {
                // a routine stopped by one that ran before it stays stopped
                if (routines.Contains(r) && ready(r)) step(r);
            }
        }

        static void step(Routine r) {
            if (!r.routine.MoveNext()) {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            if (wait != null) r.until = Time.time + wait.seconds;
        }

        static void call(MonoBehaviour c, string method) {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, null);
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = "";
    }

    public class Image : Behaviour {
        public Sprite sprite;
    }

    public class Button : Behaviour {
    }

    public class ScrollRect : Behaviour {
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems {

    public class EventSystem {
        public static EventSystem current = new EventSystem();

        /// <summary>
        /// A field that Program sets directly; in Unity this property is read-only and is changed
        /// through SetSelectedGameObject.
        /// </summary>
        public GameObject currentSelectedGameObject;
    }
}
