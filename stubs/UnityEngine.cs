// Stand-in for the Unity engine: only the members GamePlayManager uses, and a player loop that runs
// scripts the way Unity does (Awake, Start, FixedUpdate, Update, coroutines in scaled time, scene
// loads at the end of the frame). Whoever plays the engine's part calls Application.Play and
// Application.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Application.scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Awake runs at once, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void SetParent(Transform parent) {
            parent.children.Add(this);
        }

        public Transform GetChild(int index) {
            return children[index];
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        sealed class Routine {
            public IEnumerator steps;
            public double resumeAt;
        }

        readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        internal void Call(string method) {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        /// <summary>Runs the coroutine up to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine) {
            var running = new Routine { steps = routine };
            if (Step(running)) {
                routines.Add(running);
            }
        }

        /// <summary>Ends that coroutine if it is running; one that never ran is ignored.</summary>
        public void StopCoroutine(IEnumerator routine) {
            routines.RemoveAll(running => running.steps == routine);
        }

        static bool Step(Routine running) {
            if (!running.steps.MoveNext()) {
                return false;
            }
            running.resumeAt = Time.scaledClock + ((running.steps.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        /// <summary>Resumes the coroutines whose wait, in scaled time, is over.</summary>
        internal void ResumeCoroutines() {
            foreach (var running in routines.ToList()) {
                if (running.resumeAt <= Time.scaledClock && routines.Contains(running) && !Step(running)) {
                    routines.Remove(running);
                }
            }
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf {
        public static float Clamp01(float value) {
            return Math.Clamp(value, 0f, 1f);
        }
    }

    public class Sprite : Object {
    }

    public class Texture : Object {
    }

    public class AudioClip : Object {
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class Renderer : Component {
        public Material material = new Material();
    }

    /// <summary>Plays nothing: there is no sound device.</summary>
    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip) {
        }
    }

    public class Camera : Behaviour {
        /// <summary>The first camera of the loaded scene.</summary>
        public static Camera main => Application.scene.Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    /// <summary>In memory; a missing key gives 0 or "".</summary>
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) {
            return prefs.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value) {
            prefs[key] = value;
        }

        public static string GetString(string key) {
            return prefs.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value) {
            prefs[key] = value;
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        internal static double scaledClock;
    }

    public static class Debug {
        /// <summary>To standard error, so that standard output shows only what the screen shows.</summary>
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application {
        const double fixedStep = 0.02;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static string[] buildOrder = new string[0];
        static string pendingLoad;

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName => buildOrder[loadedLevel];

        public static void LoadLevel(string name) {
            pendingLoad = name;
        }

        public static void LoadLevel(int index) {
            pendingLoad = buildOrder[index];
        }

        /// <summary>Host: starts the game with this scene order at an empty scene of that name.</summary>
        public static void Play(string[] scenes, string first) {
            buildOrder = scenes;
            Load(first);
        }

        static string Load(string name) {
            scene.Clear();
            pendingLoad = null;
            loadedLevel = Array.IndexOf(buildOrder, name);
            return name;
        }

        /// <summary>
        /// Host: runs one frame. Returns the scene that a load asked for during the frame brought
        /// in, or null; the load ends every behaviour of the old scene and its coroutines.
        /// </summary>
        public static string RunFrame() {
            var behaviours = scene.SelectMany(obj => obj.components.OfType<MonoBehaviour>())
                .Where(behaviour => behaviour.enabled && behaviour.gameObject.activeSelf).ToList();
            Time.scaledClock += fixedStep * Time.timeScale;
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started)) {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            Time.deltaTime = (float)fixedStep;
            if (Time.timeScale > 0) {
                behaviours.ForEach(behaviour => behaviour.Call("FixedUpdate"));
            }
            Time.deltaTime = (float)(fixedStep * Time.timeScale);
            behaviours.ForEach(behaviour => behaviour.Call("Update"));
            behaviours.ForEach(behaviour => behaviour.ResumeCoroutines());
            return pendingLoad == null ? null : Load(pendingLoad);
        }
    }
}
