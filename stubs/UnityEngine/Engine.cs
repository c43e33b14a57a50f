// A stand-in for the game engine (UnityEngine): objects, components, the frame loop with its
// coroutines on a simulated clock, scenes, resources and saved preferences. Only the members that
// the scripts in src/ and the start call; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject go) {
                go.DestroyComponents();
                PlayerLoop.coroutines.RemoveAll(c => c.owner == null);
            }
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() {
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            if (typeof(T) == typeof(RectTransform)) {
                return (T)(Component)transform;
            }
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            c.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            if (c is MonoBehaviour mb) {
                PlayerLoop.toStart.Add(mb);
            }
            return c;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public void SetActive(bool value) { activeSelf = value; }

        internal void DestroyComponents() {
            foreach (Component c in components) {
                c.destroyed = true;
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        Transform parent;
        public Vector3 position;
        public Quaternion rotation;

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // Without worldPositionStays the object keeps its local position (0, 0), so it stands
        // where its parent stands.
        public void SetParent(Transform p, bool worldPositionStays) {
            parent?.children.Remove(this);
            parent = p;
            if (p != null) {
                p.children.Add(this);
                if (!worldPositionStays) {
                    position = p.position;
                }
            }
        }

        // An index past the end puts the object last, drawn on top of its siblings.
        public void SetSiblingIndex(int index) {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component {
        public void StartCoroutine(IEnumerator routine) {
            PlayerLoop.Step(new PlayerLoop.Coroutine { owner = this, routine = routine });
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The frame loop on a simulated clock: each frame starts the components added since the last
    /// one, then jumps the clock to the next waiting coroutine and resumes every one that is due.
    /// </summary>
    public static class PlayerLoop {
        internal class Coroutine {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double wakeAt;
        }

        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static double time;

        internal static void Step(Coroutine c) {
            coroutines.Remove(c);
            if (c.owner != null && c.routine.MoveNext()) {
                c.wakeAt = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
                coroutines.Add(c);
            }
        }

        /// <summary>Runs frames until no coroutine waits and no scene is to be loaded, or until stop holds.</summary>
        public static void RunUntilIdle(Func<bool> stop = null) {
            while (stop == null || !stop()) {
                if (SceneManager.pending != null) {
                    string sceneName = SceneManager.pending;
                    SceneManager.pending = null;
                    foreach (GameObject go in GameObject.scene.ToArray()) {
                        Object.Destroy(go);
                    }
                    GameObject.scene.Clear();
                    SceneManager.build(sceneName);
                }
                while (toStart.Count > 0) {
                    MonoBehaviour mb = toStart[0];
                    toStart.RemoveAt(0);
                    if (mb != null) {
                        mb.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, null);
                    }
                }
                if (coroutines.Count == 0 && SceneManager.pending == null) {
                    return;
                }
                if (coroutines.Count > 0) {
                    time = coroutines.Min(c => c.wakeAt);
                    foreach (Coroutine c in coroutines.Where(c => c.wakeAt <= time).ToArray()) {
                        Step(c);
                    }
                }
            }
        }
    }

    public static class Screen {
        public static int width;
        public static int height;
    }

    public static class Random {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) { return generator.Next(min, max); }
        public static float Range(float min, float max) { return min + generator.NextSingle() * (max - min); }
        public static Color ColorHSV() { return new Color(generator.NextSingle(), generator.NextSingle(), generator.NextSingle()); }
    }

    /// <summary>There is no art: each asset is a blank placeholder that carries the name asked for.</summary>
    public static class Resources {
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    /// <summary>Saved integers, kept in PlayerPrefs.txt in the working directory.</summary>
    public static class PlayerPrefs {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values() {
            if (values == null) {
                values = new Dictionary<string, int>();
                if (File.Exists(file)) {
                    foreach (string line in File.ReadAllLines(file)) {
                        string[] pair = line.Split('=');
                        values[pair[0]] = int.Parse(pair[1]);
                    }
                }
            }
            return values;
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static int GetInt(string key) { return Values().TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) {
            Values()[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        internal static string pending;
        /// <summary>Set by the start: builds the named scene, as its scene file would.</summary>
        public static Action<string> build;

        // As in the engine, the scene changes at the next frame, not in the middle of this one.
        public static void LoadScene(string sceneName) { pending = sceneName; }
    }
}
