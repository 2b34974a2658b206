// Stand-in for the Unity engine, which does not run here: the members src/ calls, with Unity's
// frame, coroutine, Invoke, scene-loading and Find rules. Engine is the host's side: example/
// registers the scenes and runs the frames. Sound, animation and camera turns only log a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static List<GameObject> Objects = new List<GameObject>();
        public static string NextScene;
        internal static List<GameObject> Dead = new List<GameObject>();

        public static void Load(string scene)
        {
            NextScene = null;
            Objects.RemoveAll(o => !o.kept);
            Application.loadedLevelName = scene;
            Scenes[scene]();
            Live().ForEach(o => o.Wake());
        }

        public static List<GameObject> Live() => Objects.Where(o => o.activeSelf).ToList();

        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            List<GameObject> live = Live();
            foreach (MonoBehaviour m in Behaviours(live).Where(m => !m.started))
            {
                m.started = true;
                m.Call("Start");
            }
            foreach (MonoBehaviour m in Behaviours(live).Where(m => m.started))
            {
                m.Call("Update");
            }
            live.ForEach(o => o.Tick());
            Objects.RemoveAll(Dead.Contains);
            Dead.Clear();
            if (NextScene != null)
            {
                Load(NextScene);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> live) =>
            live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(m => m.enabled && m.gameObject.activeSelf);
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() => Engine.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components)
            {
                // Components are member-wise copies, so a clone keeps the original's awake and
                // started flags and misses any Awake or Start the original already had, unlike
                // Unity, which calls both on each new instance.
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.SetActive(copy.activeSelf);
            return copy;
        }

        /// <summary>
        /// A component passed here is added as null and nothing is removed, unlike Unity, which
        /// destroys that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Dead.Add(obj as GameObject);

        /// <summary>
        /// A component passed here throws InvalidCastException, unlike Unity, which keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true, kept;
        public Transform transform;
        public List<Component> components = new List<Component>();
        List<IEnumerator> routines = new List<IEnumerator>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.Live().Find(o => o.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Live().Find(o => o.tag == tag);

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here but at the next Engine.Load or SetActive(true), unlike
            // Unity, which calls it during AddComponent on an active object.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
            {
                routines.Clear();
            }
            else
            {
                Wake();
            }
        }

        public void SendMessage(string message, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call(message, value));

        internal void Wake()
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => !m.awake).ToList())
            {
                m.awake = true;
                m.Call("Awake");
            }
        }

        internal void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add(routine);
            }
        }

        // A routine waits out its WaitForSeconds in scaled time; one that yields anything else resumes next frame.
        internal void Tick()
        {
            foreach (IEnumerator r in routines.ToList())
            {
                if (routines.Contains(r) && !(r.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) && !r.MoveNext())
                {
                    routines.Remove(r);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => gameObject.Run(routine);

        public void StartCoroutine(string methodName) => Call(methodName);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        // Messages are private methods found by name; one that returns IEnumerator runs as a coroutine.
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method?.Invoke(this, args) is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        public void LookAt(Transform target) => Debug.Log(name + " turns to " + target.name);
    }

    public record struct Vector3(float x, float y, float z);

    public struct Quaternion { }

    public record struct Color(float r, float g, float b);

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which stores them between
        /// runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound) => Debug.Log(name + " plays " + sound.name);
    }

    public class Animation : Component
    {
        public void CrossFade(string animation) => Debug.Log(name + " crossfades to " + animation);
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class GUIText : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Image : Component { }

    public class Text : Component
    {
        public string text;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.NextScene = sceneName;
    }
}
