// A plain stand-in for the Unity engine, which is not rebuilt: the scene's objects, their messages and one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // What the host calls: one Frame() is one frame of a fixed step on the stand-in's own clock.
    public static class Engine
    {
        public const float fixedDeltaTime = 0.02f;
        public static double time;
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, double until)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Frame()
        {
            foreach (var behaviour in Live<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Live<MonoBehaviour>().ToList())
            {
                // FixedUpdate runs exactly once per frame here. Unity may run it zero or several
                // times per frame, depending on elapsed time.
                Send(behaviour, "FixedUpdate");
            }
            var colliders = Live<Collider2D>().ToList();
            // In this stub, any trigger overlap counts, even with no Rigidbody2D on either side,
            // and only Enter is sent. Unity requires a Rigidbody2D and also sends Stay and Exit.
            var now = new HashSet<(Collider2D, Collider2D)>(
                from a in colliders from b in colliders
                where a != b && (a.isTrigger || b.isTrigger) && a.bounds.Overlaps(b.bounds) select (a, b));
            foreach (var (collider, other) in now.Except(touching).ToList())
            {
                foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(behaviour, "OnTriggerEnter2D", other);
                }
            }
            touching = now;
            foreach (var behaviour in Live<MonoBehaviour>().ToList())
            {
                Send(behaviour, "Update");
            }
            var due = coroutines.Where(c => time >= c.until).ToList();
            coroutines.RemoveAll(due.Contains);
            foreach (var (owner, routine, until) in due)
            {
                Step(owner, routine);
            }
            time += fixedDeltaTime;
            objects.RemoveAll(o => o.destroyed);
            SceneManager.LoadPending();
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeSelf && !o.destroyed).SelectMany(o => o.components.OfType<T>());

        // Message methods are found by name, private ones too; a destroyed or inactive object gets none.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, Flags);
            if (method != null && behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        // Runs a coroutine to its next yield: null waits a frame, a WaitForSecondsRealtime its seconds.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject.destroyed || !routine.MoveNext())
            {
                return;
            }
            var wait = routine.Current as WaitForSecondsRealtime;
            // A WaitForSecondsRealtime waits on this fixed 0.02-per-frame clock here, not on real
            // time as in Unity.
            coroutines.Add((owner, routine, time + (wait == null ? fixedDeltaTime : wait.waitTime)));
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj) => obj.destroyed = true;

        // A copy of a template (an inactive GameObject stands for a prefab), active, with its components' field values.
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.Live<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; } = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform
    {
        public Vector2 position;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load takes place at the end of the frame: every object goes and the host's builder makes the named scene.
    public static class SceneManager
    {
        public static Action<string> sceneBuilder;
        static string active;
        static string pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            Engine.objects.ForEach(o => o.destroyed = true);
            Engine.objects.Clear();
            active = pending;
            pending = null;
            sceneBuilder?.Invoke(active);
        }
    }
}
