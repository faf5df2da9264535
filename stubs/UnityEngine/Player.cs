// Stand-in for the Unity player's own loop (no engine; see README): UnityPlayer is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public static class UnityPlayer
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<AsyncOperation> pending = new List<AsyncOperation>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<Type, Msgs> msgs = new Dictionary<Type, Msgs>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string run, resources;
        static bool loading;
        static int mainThread = Thread.CurrentThread.ManagedThreadId;

        internal static bool OnMainThread
        {
            get { return Thread.CurrentThread.ManagedThreadId == mainThread; }
        }

        public static string RunFolder
        {
            get { return run ?? Path.Combine(Environment.CurrentDirectory, "run"); }
            set { run = value; }
        }

        public static string ResourcesFolder
        {
            get { return resources ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { resources = value; }
        }

        internal static string Folder(string name)
        {
            var path = Path.Combine(RunFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void RunFrame(float deltaTime)
        {
            mainThread = Thread.CurrentThread.ManagedThreadId;
            Time.Advance(deltaTime);
            Debug.Flush();
            foreach (var op in pending.ToArray())
            {
                op.Tick();
            }
            bool again = true;
            while (again)
            {
                again = false;
                foreach (var b in behaviours.ToArray().Where(b => b.live && !b.started && !b.destroyed))
                {
                    again = b.started = true;
                    var e = Call(b, For(b).Start) as IEnumerator;
                    if (e != null && b.go.activeInHierarchy)
                    {
                        b.StartCoroutine(e);
                    }
                }
            }
            // FixedUpdate runs exactly once per RunFrame here, with Time.deltaTime still the
            // frame's delta, whereas Unity runs it zero or more times a frame on a fixed timestep.
            Each(m => m.FixedUpdate);
            Resume(1);
            Each(m => m.Update);
            Resume(0);
            Each(m => m.LateUpdate);
            Resume(2);
            var due = doomed.Where(d => d.Value <= Time.time).ToList();
            doomed = doomed.Where(d => d.Value > Time.time).ToList();
            foreach (var d in due)
            {
                DestroyNow(d.Key);
            }
        }

        // Builds a scene's root objects as a scene file holds them: Awake and OnEnable run once the whole scene stands,
        // in the order the components were added (the host adds them in the game's script execution order).
        public static void LoadScene(string name, Action build)
        {
            Application.Loaded(name);
            var first = behaviours.Count;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var b in behaviours.Skip(first).ToList())
            {
                Refresh(b);
            }
        }

        // Builds the scene registered under a name, as the player builds its first scene.
        public static void LoadScene(string name)
        {
            LoadScene(name, builders[name]);
        }

        // Makes a tree the host built while building a scene (nothing in it woke yet) into a prefab asset, as a scene's
        // serialized field refers to one: outside the scene, never awake itself, copied into the scene by Instantiate.
        public static GameObject Prefab(GameObject root)
        {
            foreach (var t in root.GetComponentsInChildren<Transform>(true))
            {
                objects.Remove(t.go);
                behaviours.RemoveAll(b => ReferenceEquals(b.go, t.go));
                t.go.asset = true;
            }
            return root;
        }

        // Something is still loading: a level or a download that a frame will finish.
        public static bool Busy
        {
            get { return pending.Count > 0 || WWW.InFlight > 0; }
        }

        // The game time of the last line the game logged: a game that logs nothing for a while is waiting for the player.
        public static float LastLogTime { get; internal set; }

        // The host's builder of a scene's root objects, called when the code loads that level by name.
        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static void Pause(bool paused)
        {
            Broadcast(m => m.OnApplicationPause, paused);
        }

        public static void Quit()
        {
            Broadcast(m => m.OnApplicationQuit);
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            mainThread = Thread.CurrentThread.ManagedThreadId;
            foreach (var go in objects.ToArray())
            {
                if (go.transform.par == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            pending.Clear();
            doomed.Clear();
            Debug.Reset();
            Application.ResetLevel();
            Time.Reset();
            LastLogTime = 0f;
        }

        sealed class Msgs
        {
            internal MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy;
            internal MethodInfo OnApplicationQuit, OnApplicationPause, OnLevelWasLoaded;
        }

        static Msgs For(MonoBehaviour b)
        {
            Msgs m;
            var type = b.GetType();
            if (!msgs.TryGetValue(type, out m))
            {
                m = new Msgs();
                foreach (var f in typeof(Msgs).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    var arg = f.Name == "OnApplicationPause" ? typeof(bool) : f.Name == "OnLevelWasLoaded" ? typeof(int) : null;
                    f.SetValue(m, Find(type, f.Name, arg));
                }
                msgs[type] = m;
            }
            return m;
        }

        static MethodInfo Find(Type t, string name, Type arg)
        {
            var sig = arg == null ? Type.EmptyTypes : new[] { arg };
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, sig, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static void Each(Func<Msgs, MethodInfo> pick)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.live && b.started && !b.destroyed)
                {
                    Call(b, pick(For(b)));
                }
            }
        }

        static void Broadcast(Func<Msgs, MethodInfo> pick, params object[] args)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed && b.go.activeInHierarchy)
                {
                    Call(b, pick(For(b)), args);
                }
            }
        }

        static void Resume(int phase)
        {
            foreach (var c in routines.ToArray())
            {
                if (!c.done && c.Ready(phase))
                {
                    c.Step();
                }
            }
        }

        internal static void StopRoutines(MonoBehaviour b)
        {
            foreach (var c in routines.Where(c => c.owner == (object)b).ToArray())
            {
                c.Stop();
            }
        }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && !b.go.asset)
            {
                behaviours.Add(b);
                Refresh(b);
            }
        }

        internal static void Refresh(Behaviour behaviour)
        {
            var b = behaviour as MonoBehaviour;
            if (loading || b == null || b.destroyed || b.dying)
            {
                return;
            }
            bool act = b.go.activeInHierarchy;
            if (act && !b.awoken)
            {
                b.awoken = true;
                Call(b, For(b).Awake);
                act = !b.destroyed && b.go.activeInHierarchy;
            }
            bool want = act && b.enabled;
            if (want && !b.live)
            {
                b.live = true;
                Call(b, For(b).OnEnable);
            }
            else if (!want && b.live)
            {
                b.live = false;
                Call(b, For(b).OnDisable);
            }
            if (!act)
            {
                StopRoutines(b);
            }
        }

        internal static void RefreshTree(Transform t)
        {
            foreach (var c in t.go.comps.ToArray())
            {
                Refresh(c as Behaviour);
            }
            foreach (var k in t.kids.ToArray())
            {
                RefreshTree(k);
            }
        }

        internal static void DestroyLater(Object o, float t)
        {
            if (!Object.IsNull(o))
            {
                doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o) || o.dying)
            {
                return;
            }
            // Passing a Transform destroys its whole GameObject here, whereas Unity refuses to
            // destroy a Transform component and logs an error.
            var go = o as GameObject ?? (o is Transform ? ((Transform)o).go : null);
            var c = o as Component;
            if (go != null)
            {
                if (go.transform.par != null)
                {
                    go.transform.par.kids.Remove(go.transform);
                }
                Kill(go);
            }
            else if (c != null)
            {
                Kill(c);
                c.go.comps.RemoveAll(x => ReferenceEquals(x, c));
            }
            else
            {
                o.destroyed = true;
            }
        }

        // As Unity does, an object's own scripts get OnDestroy before its children's (a parent still sees them).
        static void Kill(GameObject go)
        {
            go.dying = true;
            foreach (var c in go.comps.ToArray())
            {
                Kill(c);
            }
            foreach (var k in go.transform.kids.ToArray())
            {
                Kill(k.go);
            }
            objects.RemoveAll(o => ReferenceEquals(o, go));
            go.destroyed = true;
            // the native object is gone: a wrapper still held somewhere keeps no tree alive
            go.transform.kids.Clear();
            go.transform.par = null;
        }

        static void Kill(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && !b.dying)
            {
                b.dying = true;
                if (b.live)
                {
                    b.live = false;
                    Call(b, For(b).OnDisable);
                }
                if (b.awoken)
                {
                    Call(b, For(b).OnDestroy);
                }
                StopRoutines(b);
                behaviours.Remove(b);
            }
            c.dying = c.destroyed = true;
        }

        internal static void LoadLevel(bool additive)
        {
            if (!additive)
            {
                foreach (var go in objects.ToArray())
                {
                    if (go.transform.par == null && !go.keep)
                    {
                        DestroyNow(go);
                    }
                }
                Resources.UnloadUnusedAssets();
            }
            var roots = AssetBundle.SceneRoots(Application.loadedLevelName);
            Action build;
            if (builders.TryGetValue(Application.loadedLevelName, out build))
            {
                LoadScene(Application.loadedLevelName, build);
            }
            else if (roots != null)
            {
                LoadScene(Application.loadedLevelName, () => Resources.Build(roots, false));
            }
            Broadcast(m => m.OnLevelWasLoaded, Application.loadedLevel);
        }

        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
            if (src == null)
            {
                var copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyGo(src, null, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToArray())
            {
                CopyFields(pair.Key, pair.Value, typeof(Component), true, map, 0);
            }
            root.name = src.name + "(Clone)";
            root.transform.position = src.transform.position;
            root.transform.rotation = src.transform.rotation;
            foreach (var b in map.Values.OfType<MonoBehaviour>())
            {
                behaviours.Add(b);
            }
            RefreshTree(root.transform);
            return map[original];
        }

        static GameObject CopyGo(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, (Transform)Activator.CreateInstance(src.transform.GetType(), true), false);
            dst.self = src.self;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null)
            {
                dst.transform.par = parent;
                parent.kids.Add(dst.transform);
            }
            foreach (var c in src.comps.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                map[c] = n;
            }
            foreach (var k in src.transform.kids)
            {
                CopyGo(k.go, dst.transform, map);
            }
            return dst;
        }

        // Unity's serializer never leaves a script's serialized field null: strings, arrays, lists and [Serializable] classes start empty.
        internal static void FillSerialized(object o, int depth)
        {
            for (var t = o.GetType(); t != null && t != typeof(object) && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(o) != null)
                    {
                        continue;
                    }
                    var ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string))
                    {
                        v = "";
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        v = Array.CreateInstance(ft.GetElementType(), 0);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        v = Activator.CreateInstance(ft);
                    }
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        v = Activator.CreateInstance(ft);
                        FillSerialized(v, depth + 1);
                    }
                    if (v != null)
                    {
                        f.SetValue(o, v);
                    }
                }
            }
        }

        static void CopyFields(object src, object dst, Type stop, bool unity, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != stop; t = t.BaseType)
            {
                bool stub = unity && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!stub && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))))
                    {
                        continue;
                    }
                    object v;
                    if (CopyValue(f.GetValue(src), stub, map, depth, out v))
                    {
                        f.SetValue(dst, v);
                    }
                }
            }
        }

        static bool CopyValue(object v, bool stub, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            var type = v == null ? null : v.GetType();
            if (v == null || type.IsValueType || v is string)
            {
                return true;
            }
            if (v is Object)
            {
                Object m;
                if (map.TryGetValue((Object)v, out m))
                {
                    result = m;
                }
                return true;
            }
            if (v is Events.UnityEventBase)
            {
                result = ((Events.UnityEventBase)v).CopyPersistent(map);
                return true;
            }
            if (v is Delegate)
            {
                return false;
            }
            if (v is Array)
            {
                var a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    object x;
                    CopyValue(a.GetValue(i), stub, map, depth, out x);
                    a.SetValue(x, i);
                }
                result = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v)
                {
                    object x;
                    CopyValue(e, stub, map, depth, out x);
                    list.Add(x);
                }
                result = list;
                return true;
            }
            if (stub)
            {
                return true;
            }
            if (depth < 7 && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, result, typeof(object), false, map, depth + 1);
                return true;
            }
            return false;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; }

        static Time()
        {
            Reset();
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // This advances by the given delta rather than by the wall clock, so it stays equal to
            // unscaledTime since the last Reset, whereas Unity's realtimeSinceStartup follows real
            // time.
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }
}
