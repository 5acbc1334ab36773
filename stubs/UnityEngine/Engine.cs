// Stand-in for the Unity engine (not Unity's code): the scene, the frame loop, invokes, coroutines,
// trigger contacts and level loading. Engine is the stand-in's own: example/ and the tests drive the
// game through it, as Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        /// <summary>Game time since the last Reset.</summary>
        public static double Seconds { get; private set; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string levelToLoad;
        internal static AsyncOperation loading;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static int frame;
        const double Epsilon = 1e-6;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public Func<bool> ready;
        }

        /// <summary>What Unity would load as the scene of that name.</summary>
        public static void Register(string levelName, Action build)
        {
            builders[levelName] = build;
        }

        /// <summary>Takes an object and its children out of the scene, as Unity holds a prefab.</summary>
        public static void KeepOutOfScene(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children) KeepOutOfScene(child.gameObject);
        }

        /// <summary>Destroys everything and starts the clock again, for an empty scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) Remove(go);
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            contacts.Clear();
            levelToLoad = null;
            Application.loadedLevelName = null;
            Seconds = 0;
            Time.timeScale = 1;
            Time.deltaTime = FrameTime;
        }

        /// <summary>One frame of 0.02 s of game time, times Time.timeScale.</summary>
        public static void Frame()
        {
            // What was destroyed between frames goes before the next one starts.
            DestroyQueued();
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Seconds += Time.deltaTime;
            List<MonoBehaviour> scripts;
            do
            {
                scripts = Scripts().FindAll(s => !s.started);
                foreach (MonoBehaviour s in scripts)
                {
                    s.started = true;
                    Send(s, "Start");
                }
            } while (scripts.Count > 0);
            // As in Unity, no fixed step and no trigger contact while time stands still.
            if (Time.timeScale > 0)
            {
                // This runs exactly one FixedUpdate per frame. Unity may run none or several,
                // depending on its fixed timestep.
                foreach (MonoBehaviour s in Scripts()) Send(s, "FixedUpdate");
                Triggers();
            }
            foreach (MonoBehaviour s in Scripts()) Send(s, "Update");
            foreach (Invocation i in invokes.FindAll(i => i.due <= Seconds + Epsilon))
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
                if (i.target) Call(i.target, i.method); else invokes.Remove(i);
            }
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && r.ready()) Advance(r);
            DestroyQueued();
            if (levelToLoad != null) Load();
        }

        static void DestroyQueued()
        {
            foreach (GameObject go in destroyQueue.ToArray()) Remove(go);
            destroyQueue.Clear();
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) scripts.Add((MonoBehaviour)c);
            return scripts;
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            if (script && Method(script, message) != null) Call(script, message, args);
        }

        static MethodInfo Method(MonoBehaviour script, string name)
        {
            return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal static object Call(MonoBehaviour script, string name, params object[] args)
        {
            try
            {
                return Method(script, name).Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Advance(Routine r)
        {
            // A coroutine ends only when its owner is destroyed. Unity also stops it when the
            // object is deactivated.
            if (!r.owner || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            object wait = r.body.Current;
            r.frame = frame;
            // Any other yield, WaitForEndOfFrame included, resumes on the next frame. Unity
            // resumes WaitForEndOfFrame at the end of the same frame.
            r.ready = () => true;
            if (wait is WaitForSeconds)
            {
                double due = Seconds + ((WaitForSeconds)wait).seconds;
                r.ready = () => Seconds + Epsilon >= due;
            }
            if (wait is AsyncOperation) r.ready = () => ((AsyncOperation)wait).isDone;
        }

        /// <summary>Each enabled collider is a box of its object's localScale round its position.</summary>
        static void Triggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in scene)
                if (go.activeInHierarchy && go.GetComponent<Collider>() && go.GetComponent<Collider>().enabled)
                    colliders.Add(go.GetComponent<Collider>());
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int a = 0; a < colliders.Count; a++)
                for (int b = a + 1; b < colliders.Count; b++)
                    if (Overlap(colliders[a].transform, colliders[b].transform)) now.Add((colliders[a], colliders[b]));
            foreach ((Collider, Collider) pair in now)
            {
                // Only entry is reported: no OnTriggerStay or OnTriggerExit is ever sent, and
                // unlike Unity, no Rigidbody is needed.
                if (contacts.Contains(pair)) continue;
                foreach (Component c in pair.Item1.gameObject.components.ToArray())
                    if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", pair.Item2);
                foreach (Component c in pair.Item2.gameObject.components.ToArray())
                    if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", pair.Item1);
            }
            contacts = now;
        }

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 d = a.position - b.position;
            return Math.Abs(d.x) * 2 < a.localScale.x + b.localScale.x
                && Math.Abs(d.y) * 2 < a.localScale.y + b.localScale.y
                && Math.Abs(d.z) * 2 < a.localScale.z + b.localScale.z;
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            scene.Remove(go);
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes; the level's builder makes the new scene.</summary>
        static void Load()
        {
            string levelName = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in scene.ToArray())
                if (!Root(go).kept && !go.destroyed) Remove(go);
            invokes.RemoveAll(i => !i.target);
            routines.RemoveAll(r => !r.owner);
            Application.loadedLevelName = levelName;
            if (builders.ContainsKey(levelName)) builders[levelName]();
            loading.isDone = true;
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(original.name);
            go.tag = original.tag;
            go.active = original.active;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.rotation = original.transform.rotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }
    }
}
