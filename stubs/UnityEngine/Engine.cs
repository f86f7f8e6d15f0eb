// A plain stand-in for the Unity engine: the frame loop and scene loading, and the little that the
// host needs beside Unity's API (registering scene builders, setting serialized fields, feeding input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string activeScene, pendingScene;
        internal static int frame;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The objects of the active scene; prefabs are kept out of it.
        /// </summary>
        public static IEnumerable<GameObject> Objects => objects;

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Sets a field, private ones too, as Unity's scene loader sets serialized fields.
        /// </summary>
        public static void SetField(Object target, string field, object value)
        {
            FieldInfo info = null;
            for (Type type = target.GetType(); info == null; type = type.BaseType)
            {
                info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            info.SetValue(target, value);
        }

        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            return gameObject;
        }

        /// <summary>
        /// GetKeyDown is true for the key in the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>
        /// Starts afresh at the given scene, with time running and no input held.
        /// </summary>
        public static void Start(string scene)
        {
            Time.timeScale = 1;
            Time.time = 0;
            Input.axes.Clear();
            Input.keysDown.Clear();
            Input.mousePosition = Vector3.zero;
            pendingScene = scene;
            Load();
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            // In this stub Awake runs at the start of the first frame after a load. Unity runs it
            // while the scene loads. Until the first Frame, no script here has woken.
            foreach (GameObject gameObject in objects.ToArray())
            {
                Awake(gameObject);
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.awoken && !behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            // FixedUpdate and the physics step run exactly once per frame here. Unity may run them
            // zero or several times per frame, depending on the elapsed time.
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Step();
            }
            Send("Update");
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    if (Runs(behaviour) && behaviour.coroutines.Contains(coroutine) && coroutine.lastFrame != frame && !coroutine.Step())
                    {
                        behaviour.coroutines.Remove(coroutine);
                    }
                }
            }
            Send("LateUpdate");
            objects.RemoveAll(o => o.destroyed);
            Input.keysDown.Clear();
            if (pendingScene != null)
            {
                Load();
            }
        }

        internal static void Awake(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken && Runs(behaviour))
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        internal static List<CircleCollider2D> Colliders()
        {
            return ActiveComponents().OfType<CircleCollider2D>().Where(c => c.enabled).ToList();
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components);
        }

        private static void Load()
        {
            activeScene = pendingScene;
            pendingScene = null;
            objects.Clear();
            touching.Clear();
            scenes[activeScene]();
        }

        /// <summary>
        /// Moves each body by its velocity, then sends OnTriggerEnter2D to both sides of each overlap
        /// that begins between two colliders, one of them a trigger.
        /// </summary>
        private static void Step()
        {
            foreach (Rigidbody2D body in ActiveComponents().OfType<Rigidbody2D>().ToList())
            {
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            List<CircleCollider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        overlaps.Add((a, b));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = overlaps;
            // Only OnTriggerEnter2D is sent, when an overlap begins; Unity also sends
            // OnTriggerStay2D and OnTriggerExit2D. Here any pair with a trigger counts, where
            // Unity also needs a Rigidbody2D on one side.
            foreach ((Collider2D a, Collider2D b) in overlaps.Where(pair => !before.Contains(pair)).ToList())
            {
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        private static void Trigger(Collider2D collider, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (Runs(behaviour))
                {
                    Call(behaviour, "OnTriggerEnter2D", other);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeSelf;
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Call(behaviour, message);
                }
            }
        }

        private static object Call(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
