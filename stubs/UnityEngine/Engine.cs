/*
 * Stand-in for the Unity 3 player loop, for the host and tests: prefabs and scene builders by
 * name, scene loads, script messages found by name on a script's class or its base classes,
 * coroutines and Invoke, and the frame (Start, FixedUpdate with one physics step per 0.02 s,
 * Update, invokes and coroutines, LateUpdate, destroys, a pending scene load).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Frame advances the game by a fixed 0.02 s scaled by timeScale, so a run repeats exactly.
    /// Script methods are matched by name and argument count only, not by argument types.
    /// </summary>
    public static class Engine
    {
        public class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float wakeTime;
            public int frame;
        }

        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static string loadedLevel;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Routine> invokes = new List<Routine>();
        internal static bool building;
        internal static string pendingScene;
        internal static int frameCount;
        private static float physicsTime;
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Objects made inside build are held back from every message until it ends.
        public static void Build(Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
        }

        public static GameObject Prefab(string name, GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            go.Collect(tree);
            foreach (GameObject g in tree)
            {
                g.prefab = true;
                objects.Remove(g);
            }
            go.name = name;
            prefabs[name] = go;
            return go;
        }

        // Destroys everything, the kept objects too, and forgets every routine: a fresh start.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            Physics.touching.Clear();
            Time.timeScale = 1;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            Physics.touching.Clear();
            loadedLevel = name;
            Build(scenes[name]);
            foreach (GameObject go in objects.ToArray())
            {
                Wake(go, go.activeSelf);
            }
            DestroyQueued();
        }

        // The frame's destroys; a scene load ends its frame too, so what Awake destroyed goes
        // before any Start.
        private static void DestroyQueued()
        {
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
        }

        public static IEnumerable<GameObject> Active()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go && go.activeSelf)
                {
                    yield return go;
                }
            }
        }

        /// <summary>
        /// Matches the exact name only, where Unity's Find also takes a slash-separated path of
        /// names.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Active())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static void Frame()
        {
            frameCount++;
            // Unity's deltaTime follows the real length of each frame; here every frame is the
            // same.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Send("Start");
            physicsTime += Time.deltaTime;
            while (physicsTime >= Time.fixedDeltaTime)
            {
                physicsTime -= Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step();
            }
            Send("Update");
            foreach (Routine r in invokes.ToArray())
            {
                if (Time.time >= r.wakeTime)
                {
                    invokes.Remove(r);
                    if (r.owner)
                    {
                        Call(r.owner, r.method);
                    }
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeSelf)
                {
                    routines.Remove(r);
                }
                else if (r.frame < frameCount && Time.time >= r.wakeTime)
                {
                    Step(r);
                }
            }
            Send("LateUpdate");
            DestroyQueued();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        public static void Send(string message, params object[] args)
        {
            foreach (GameObject go in Active())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb && mb.awoken && mb.enabled && go.activeSelf)
                    {
                        if (!mb.started)
                        {
                            mb.started = true;
                            Message(mb, "Start");
                        }
                        if (message != "Start" && mb)
                        {
                            Message(mb, message, args);
                        }
                    }
                }
            }
        }

        internal static void SendTo(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && c && go.activeSelf)
                {
                    Message((MonoBehaviour)c, message, args);
                }
            }
        }

        internal static void Message(MonoBehaviour mb, string name, params object[] args)
        {
            IEnumerator routine = Call(mb, name, args) as IEnumerator;
            if (routine != null)
            {
                StartRoutine(mb, routine);
            }
        }

        // Finds the method on the script's class or its base classes, whatever its visibility.
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            string key = mb.GetType().FullName + "." + name + args.Length;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = mb.GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == args.Length)
                        {
                            found = m;
                        }
                    }
                }
                methods[key] = found;
            }
            if (found == null)
            {
                return null;
            }
            try
            {
                return found.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine != null)
            {
                Routine r = new Routine { owner = owner, routine = routine };
                routines.Add(r);
                Step(r);
            }
        }

        private static void Step(Routine r)
        {
            r.frame = frameCount;
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            // Only WaitForSeconds delays a coroutine. Any other yielded value, a nested coroutine
            // or WaitForFixedUpdate included, resumes it on the next frame, where Unity waits for
            // the nested coroutine to finish or for the physics step.
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.wakeTime = wait != null ? Time.time + wait.seconds : 0;
        }

        // Awake the first time the object is active, then OnEnable; OnDisable when it goes off.
        internal static void Wake(GameObject go, bool active)
        {
            if (go.prefab || building)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!mb || !go || go.activeSelf != active)
                {
                    continue;
                }
                if (active)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Message(mb, "Awake");
                    }
                    if (mb && mb.enabled && !mb.enabledSent && go.activeSelf)
                    {
                        mb.enabledSent = true;
                        Message(mb, "OnEnable");
                    }
                }
                else if (mb.enabledSent)
                {
                    mb.enabledSent = false;
                    Message(mb, "OnDisable");
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is Transform)
                {
                    // Destroying a Transform is ignored in silence, where Unity logs an error.
                    return;
                }
                c.gameObject.components.Remove(c);
                DestroyComponent(c);
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            go.Collect(tree);
            if (go.transform.parent)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            // Scripts get OnDestroy without an OnDisable first, where Unity sends OnDisable to
            // enabled scripts before OnDestroy.
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    DestroyComponent(c);
                }
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb && mb.awoken && !c.gameObject.prefab)
            {
                Message(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            List<GameObject> tree = new List<GameObject>();
            source.Collect(tree);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (GameObject g in tree)
            {
                GameObject copy = new GameObject(g == source ? g.name + "(Clone)" : g.name);
                copy.layer = g.layer;
                copy.activeSelf = g.activeSelf;
                copy.components.Clear();
                map[g] = copy;
                foreach (Component c in g.components)
                {
                    Component cc = (Component)c.Copy();
                    copy.components.Add(cc);
                    map[c] = cc;
                }
                copy.transform = (Transform)map[g.transform];
            }
            foreach (object c in new List<object>(map.Values))
            {
                if (c is Component)
                {
                    ((Component)c).Cloned();
                    Remap(c, map);
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Transform child in g.transform.children)
                {
                    ((Transform)map[g.transform]).children.Add((Transform)map[child]);
                }
            }
            GameObject root = (GameObject)map[source];
            Vector3 pos = source.transform.position;
            Quaternion rot = source.transform.rotation;
            root.transform.parent = null;
            root.transform.localPosition = position ?? pos;
            root.transform.localRotation = rotation ?? rot;
            foreach (GameObject g in tree)
            {
                Wake((GameObject)map[g], g.activeSelf);
            }
            return (Object)map[original];
        }

        private static void Remap(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    object mapped;
                    if (value is Object && map.TryGetValue(value, out mapped))
                    {
                        f.SetValue(target, mapped);
                    }
                    else if (value is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)((Array)value).Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object item = copy.GetValue(i);
                            if (item != null && map.TryGetValue(item, out mapped))
                            {
                                copy.SetValue(mapped, i);
                            }
                        }
                        f.SetValue(target, copy);
                    }
                }
            }
        }
    }
}
