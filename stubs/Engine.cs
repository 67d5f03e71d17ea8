// Stand-in for the part of the Unity engine that runs a game: scene loads by build index, frames
// with their callbacks, coroutines and contacts. The stand-in knows no scene; the host registers a
// builder for each build index and drives frames, taps and contacts through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static int? pending;

        /// <summary>
        /// The objects active in the hierarchy, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(o => o.activeInHierarchy).ToList(); }
        }

        public static void AddScene(int index, Action build)
        {
            scenes[index] = build;
        }

        public static void Load(int index)
        {
            Application.LoadLevel(index);
            Flush();
        }

        /// <summary>
        /// Carries out a pending Application.LoadLevel: the old scene's objects go, but for those
        /// kept by DontDestroyOnLoad, the new layout is built, then its active objects get Awake
        /// and Start.
        /// </summary>
        public static void Flush()
        {
            while (pending is int index)
            {
                pending = null;
                if (!scenes.TryGetValue(index, out Action build))
                {
                    Console.WriteLine("Level " + index + " is not in the build; nothing loads.");
                    continue;
                }
                foreach (GameObject o in objects.Where(o => !Kept(o)).ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
                Application.loadedLevel = index;
                Quietly(build);
                foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
                {
                    Awaken(o);
                }
                StartPending();
            }
        }

        /// <summary>
        /// One frame of the given real length: Start for what hasn't started, Update, the due
        /// coroutines, LateUpdate, then any level load that the frame asked for.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            StartPending();
            CallStarted("Update");
            foreach (Routine r in routines.Where(r => r.wake <= Time.time).ToList())
            {
                Resume(r);
            }
            CallStarted("LateUpdate");
            Flush();
        }

        /// <summary>
        /// a and b collide: OnCollisionEnter to the scripts of both.
        /// </summary>
        public static void Collide(GameObject a, GameObject b)
        {
            Send(a, "OnCollisionEnter", new Collision { gameObject = b });
            Send(b, "OnCollisionEnter", new Collision { gameObject = a });
        }

        /// <summary>
        /// a enters b's trigger: OnTriggerEnter to the scripts of both.
        /// </summary>
        public static void Trigger(GameObject a, GameObject b)
        {
            Send(a, "OnTriggerEnter", new Collider { gameObject = b });
            Send(b, "OnTriggerEnter", new Collider { gameObject = a });
        }

        static void StartPending()
        {
            foreach (Component c in Live())
            {
                if (!c.started && IsLive(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
        }

        static void CallStarted(string callback)
        {
            foreach (Component c in Live())
            {
                if (c.started && IsLive(c)) Call(c, callback);
            }
        }

        internal static GameObject Spawn(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = null;
            Quietly(() => copy = Copy(original, null));
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                c.CopyTo(copy);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Awake, once, for each component of o and its children that is active in the hierarchy.
        /// </summary>
        internal static void Awaken(GameObject o)
        {
            if (building || !o.activeInHierarchy) return;
            foreach (Component c in o.components.ToList())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine r)
        {
            routines.Remove(r);
            if (r.owner.gameObject.destroyed) return;
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(r.owner, e);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wake = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        static void Quietly(Action build)
        {
            bool was = building;
            building = true;
            try { build(); }
            finally { building = was; }
        }

        static bool Kept(GameObject o)
        {
            return o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));
        }

        static bool IsLive(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy;
        }

        static List<Component> Live()
        {
            return Objects.SelectMany(o => o.components).Where(c => c.awoken).ToList();
        }

        static void Send(GameObject o, string callback, object contact)
        {
            foreach (Component c in o.components.Where(c => c.awoken).ToList())
            {
                Call(c, callback, contact);
            }
        }

        /// <summary>
        /// Calls the callback by name, private ones included. What it throws is printed with the
        /// object's name, and play goes on.
        /// </summary>
        static void Call(Component c, string callback, params object[] args)
        {
            (Type, string) key = (c.GetType(), callback);
            if (!callbacks.TryGetValue(key, out MethodInfo method))
            {
                method = callbacks[key] = key.Item1.GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Report(c, e.InnerException);
            }
        }

        static void Report(Component c, Exception e)
        {
            Console.WriteLine(c.gameObject.name + ": " + e.GetType().Name + ": " + e.Message);
        }
    }
}
