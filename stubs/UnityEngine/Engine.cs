// Stands in for the Unity player's engine loop. Not a Unity API: the host (the Player program and
// the tests) drives the world through this class. One world per process.
//
// Host API:
//   Engine.RegisterScene(string name, Action build)  the scene table; build makes the scene's root
//       objects. While it runs, AddComponent sends nothing; when it returns, every active component
//       of the new scene gets Awake and OnEnable (in creation order), and Start before its first
//       Update. Scene build indexes follow the registration order.
//   SceneManager.LoadScene(name) + Engine.Frame()    loads a scene at the end of that frame.
//   Engine.CreatePrefab(string name)                 a prefab asset root: in no scene, never found by
//       GameObject.Find, kept across scene loads, gets no messages. Instantiate gives live clones.
//   Engine.Child(GameObject parent, string name)     a new child object (no component yet).
//   Engine.Children<T>(GameObject parent, string name, int count)  count children named name0,
//       name1, ... each carrying a T; returns the T's in order.
//   Engine.Frame()                                   one frame: Start, FixedUpdate, Update,
//       coroutines, LateUpdate, end-of-frame destroys and scene load; then game time advances by
//       1/Application.targetFrameRate.
//   Engine.PressKey(KeyCode key)                     the key is down during the next frame.
//   Engine.Pause(bool paused)                        sends OnApplicationPause(paused).
//   Engine.QuitRequested                             set by Application.Quit.
//   Engine.Quit()                                    the host ends: sends OnApplicationQuit.
//   Engine.Objects()                                 every scene object (kept ones too, not prefabs),
//       roots in creation order, each followed by its descendants.
//   Engine.PathOf(GameObject go)                     names from the scene root joined by '/'.
//   Engine.OpenedUrls, Engine.PlayedClips            what Application.OpenURL / AudioSource.Play got.
//   Engine.Exceptions                                exceptions thrown by messages and coroutines
//       (logged to standard error and swallowed, as Unity does).
//   Engine.FrameCount                                frames run so far.
//   Engine.Reset()                                   silently drops every object (kept and prefab
//       ones too), coroutines, PlayerPrefs, recorded URLs, clips and exceptions, time and the
//       pending scene; keeps the scene table.
//
// Scene fields: when a game component is added, each of its public fields that is still null and
// of a type a scene would fill gets a blank placeholder: a child object named after the field for a
// GameObject, Transform or component field (a component already on the object or an ancestor is
// used instead), a blank asset for any other UnityEngine.Object type, a new instance for a
// [Serializable] game class (filled the same way). Placeholders whose field the builder (or the
// code) replaced are removed at the end of the scene build or frame, or before an Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        // Guards the object registry: network handlers look objects up from another thread.
        internal static readonly object Gate = new object();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Placeholder> placeholders = new List<Placeholder>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fillFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly stubs = typeof(Engine).Assembly;
        const int FillDepth = 8;
        const int CopyDepth = 10;

        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool building;
        static bool inFrame;
        static string pendingScene;
        internal static string sceneName = "";
        internal static double time;

        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> PlayedClips = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static bool QuitRequested { get; internal set; }

        public static int FrameCount { get; private set; }

        class Placeholder
        {
            public object holder;
            public FieldInfo field;
            public object value;
            public GameObject made;
            public Placeholder parent;

            // Replaced: the field no longer holds the placeholder, or the holder was replaced.
            public bool Replaced()
            {
                return !ReferenceEquals(field.GetValue(holder), value) || (parent != null && parent.Replaced());
            }
        }

        // ---- host API ----

        public static void RegisterScene(string name, Action build)
        {
            int index = SceneIndex(name);
            if (index >= 0)
            {
                scenes[index] = new KeyValuePair<string, Action>(name, build);
            }
            else
            {
                scenes.Add(new KeyValuePair<string, Action>(name, build));
            }
        }

        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            Link(go.transform, parent.transform);
            return go;
        }

        public static T[] Children<T>(GameObject parent, string name, int count) where T : Component
        {
            T[] made = new T[count];
            for (int i = 0; i < count; i++)
            {
                made[i] = Child(parent, name + i).AddComponent<T>();
            }
            return made;
        }

        public static void Frame()
        {
            inFrame = true;
            lock (Gate)
            {
                keysDown = keysNext;
                keysNext = new HashSet<KeyCode>();
            }
            while (true)
            {
                List<Component> toStart = Live(c => !c.started);
                if (toStart.Count == 0)
                {
                    break;
                }
                foreach (Component c in toStart)
                {
                    if (c.enableSent && !c.started)
                    {
                        c.started = true;
                        if (Send(c, "Start") is IEnumerator routine && c is MonoBehaviour mb)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
            }
            // FixedUpdate runs exactly once per frame, before Update; Unity runs it zero or more
            // times per frame to keep a fixed timestep apart from the frame rate.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            lock (Gate)
            {
                keysDown.Clear();
            }
            while (true)
            {
                Object[] list;
                lock (Gate)
                {
                    list = doomed.ToArray();
                    doomed.Clear();
                }
                if (list.Length == 0)
                {
                    break;
                }
                foreach (Object obj in list)
                {
                    DestroyNow(obj);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
            Sweep(true);
            // Game time advances by a fixed step of 1/targetFrameRate seconds, with 30 frames per
            // second when the rate is 0 or less; Unity's default rate is -1, and its Time.time
            // follows the real length of each frame. At a rate of 60, each Frame adds 1/60 s.
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            time += 1.0 / rate;
            FrameCount++;
            inFrame = false;
        }

        public static void Quit()
        {
            SendToAll("OnApplicationQuit");
        }

        public static void PressKey(KeyCode key)
        {
            lock (Gate)
            {
                keysNext.Add(key);
            }
        }

        public static void Pause(bool paused)
        {
            foreach (Component c in Live(c => true))
            {
                Send(c, "OnApplicationPause", paused);
            }
        }

        public static List<GameObject> Objects()
        {
            List<GameObject> list = new List<GameObject>();
            lock (Gate)
            {
                foreach (GameObject go in objects)
                {
                    if (go.transform.parentTransform is null && !go.asset)
                    {
                        AddTree(go, list);
                    }
                }
            }
            return list;
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parentTransform; !(t is null); t = t.parentTransform)
            {
                path = t.owner.name + "/" + path;
            }
            return path;
        }

        public static void Reset()
        {
            lock (Gate)
            {
                foreach (GameObject go in objects)
                {
                    go.destroyed = true;
                }
                foreach (Component c in components)
                {
                    c.destroyed = true;
                }
                foreach (Coroutine co in coroutines)
                {
                    co.done = true;
                }
                objects.Clear();
                components.Clear();
                coroutines.Clear();
                doomed.Clear();
                placeholders.Clear();
                keysNext.Clear();
                keysDown.Clear();
                OpenedUrls.Clear();
                PlayedClips.Clear();
                Exceptions.Clear();
            }
            pendingScene = null;
            sceneName = "";
            time = 0;
            FrameCount = 0;
            QuitRequested = false;
            Application.targetFrameRate = 30;
            PlayerPrefs.Clear();
            Resources.Clear();
            Social.Active = null;
        }

        // ---- scenes ----

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        internal static void RequestScene(string name)
        {
            if (SceneIndex(name) < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
                return;
            }
            pendingScene = name;
        }

        static void LoadNow(string name)
        {
            List<GameObject> roots = new List<GameObject>();
            lock (Gate)
            {
                foreach (GameObject go in objects)
                {
                    if (go.transform.parentTransform is null && !go.keep && !go.asset)
                    {
                        roots.Add(go);
                    }
                }
            }
            foreach (GameObject go in roots)
            {
                DestroyNow(go);
            }
            sceneName = name;
            building = true;
            try
            {
                scenes[SceneIndex(name)].Value();
            }
            catch (Exception e)
            {
                Report(e);
            }
            finally
            {
                building = false;
            }
            Sweep(true);
            HashSet<GameObject> built = new HashSet<GameObject>();
            List<Component> toWake = new List<Component>();
            lock (Gate)
            {
                foreach (GameObject go in objects)
                {
                    if (go.pending)
                    {
                        go.pending = false;
                        built.Add(go);
                    }
                }
                foreach (Component c in components)
                {
                    if (built.Contains(c.owner))
                    {
                        toWake.Add(c);
                    }
                }
            }
            foreach (Component c in toWake)
            {
                if (!c.destroyed && IsLive(c.owner))
                {
                    Wake(c);
                }
            }
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            go.pending = building;
            lock (Gate)
            {
                objects.Add(go);
            }
        }

        static void Link(Transform child, Transform parent)
        {
            lock (Gate)
            {
                child.parentTransform = parent;
                parent.children.Add(child);
            }
        }

        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                AddTree(child.owner, list);
            }
        }

        internal static GameObject FindByName(string name)
        {
            lock (Gate)
            {
                foreach (GameObject go in objects)
                {
                    // Only the whole name is compared, so a path such as "Parent/Child", which
                    // Unity's GameObject.Find resolves through the hierarchy, finds nothing here
                    // unless an object is literally named that way.
                    if (go.name == name && !IsAsset(go) && go.activeInHierarchy)
                    {
                        return go;
                    }
                }
            }
            return null;
        }

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (!(t.parentTransform is null))
            {
                t = t.parentTransform;
            }
            return t.owner;
        }

        static bool IsAsset(GameObject go)
        {
            return Root(go).asset;
        }

        // Whether the object takes part in the running world: alive, active, in a scene, built.
        static bool IsLive(GameObject go)
        {
            if (go.destroyed)
            {
                return false;
            }
            for (Transform t = go.transform; ; t = t.parentTransform)
            {
                if (!t.owner.selfActive || t.owner.pending)
                {
                    return false;
                }
                if (t.parentTransform is null)
                {
                    return !t.owner.asset;
                }
            }
        }

        // The live, awake, enabled components matching the test, in creation order.
        static List<Component> Live(Func<Component, bool> test)
        {
            List<Component> list = new List<Component>();
            lock (Gate)
            {
                foreach (Component c in components)
                {
                    if (c.enableSent && test(c))
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            lock (Gate)
            {
                AddTree(go, list);
            }
            return list;
        }

        // ---- components and messages ----

        internal static Component AddComponent(GameObject go, Type type, int depth)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            lock (Gate)
            {
                c.owner = go;
                go.components.Add(c);
                components.Add(c);
            }
            if (type.Assembly != stubs)
            {
                Fill(c, go, depth, null);
            }
            if (IsLive(go))
            {
                Wake(c);
            }
            return c;
        }

        internal static void SetEnabled(Component c, bool value)
        {
            c.enabledValue = value;
            if (!value)
            {
                Sleep(c);
            }
            else if (c.awoken && !c.destroyed && IsLive(c.owner))
            {
                Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c.enabledValue && !c.enableSent && !c.destroyed && IsLive(c.owner))
            {
                c.enableSent = true;
                Send(c, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            if (c.enableSent)
            {
                c.enableSent = false;
                Send(c, "OnDisable");
            }
        }

        // Sends what an activation change under go calls for: Awake / OnEnable to what became
        // live, OnDisable to what stopped being live (whose coroutines stop).
        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                Component[] list;
                lock (Gate)
                {
                    list = g.components.ToArray();
                }
                foreach (Component c in list)
                {
                    if (c.destroyed)
                    {
                        continue;
                    }
                    if (IsLive(g))
                    {
                        Wake(c);
                    }
                    else
                    {
                        Sleep(c);
                        StopCoroutines(c, null);
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in Live(c => c.started && Method(c.GetType(), message, Type.EmptyTypes) != null))
            {
                if (c.enableSent)
                {
                    Send(c, message);
                }
            }
        }

        internal static object Send(Component c, string message, params object[] args)
        {
            Type[] types = Type.GetTypeArray(args);
            MethodInfo m = Method(c.GetType(), message, types);
            return m == null ? null : Invoke(c, m, args);
        }

        internal static object CallByName(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name, Type.EmptyTypes);
            return m == null ? null : Invoke(c, m, new object[0]);
        }

        // The instance method of that name and parameters on the type or a base type, public or not.
        static MethodInfo Method(Type type, string name, Type[] types)
        {
            (Type, string, int) key = (type, name, types.Length);
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo cached))
                {
                    return cached;
                }
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
            }
            lock (methods)
            {
                methods[key] = found;
            }
            return found;
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return null;
        }

        internal static void Report(Exception e)
        {
            lock (Gate)
            {
                Exceptions.Add(e);
            }
            Console.Error.WriteLine(e);
        }

        internal static void SendToAll(string message)
        {
            foreach (Component c in Live(c => true))
            {
                Send(c, message);
            }
        }

        /// <summary>
        /// An animation event: calls the method "Name" or "Name:arg" on every component of go.
        /// </summary>
        internal static void AnimationEvent(GameObject go, string spec)
        {
            int colon = spec.IndexOf(':');
            string name = colon < 0 ? spec : spec.Substring(0, colon);
            string arg = colon < 0 ? null : spec.Substring(colon + 1);
            Component[] list;
            lock (Gate)
            {
                list = go.components.ToArray();
            }
            bool received = false;
            foreach (Component c in list)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == name && x.GetParameters().Length <= 1);
                    if (m == null)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args = ps.Length == 0 ? new object[0] : new[] { Convert.ChangeType(arg ?? "0", ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
                    Invoke(c, m, args);
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + name + "' on '" + go.name + "' has no receiver!");
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!IsLive(owner.owner))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            lock (Gate)
            {
                coroutines.Add(co);
            }
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.done = true;
            lock (Gate)
            {
                coroutines.Remove(co);
            }
        }

        // Stops the owner's coroutines started under that name, or all of them for null.
        internal static void StopCoroutines(Component owner, string methodName)
        {
            List<Coroutine> list = new List<Coroutine>();
            lock (Gate)
            {
                foreach (Coroutine co in coroutines)
                {
                    if (co.owner == owner && (methodName == null || co.methodName == methodName))
                    {
                        list.Add(co);
                    }
                }
            }
            foreach (Coroutine co in list)
            {
                StopCoroutine(co);
            }
        }

        static void RunCoroutines()
        {
            Coroutine[] list;
            lock (Gate)
            {
                list = coroutines.ToArray();
            }
            foreach (Coroutine co in list)
            {
                bool ready = FrameCount >= co.waitFrame && time + 1e-6 >= co.waitUntil
                    && (co.waitChild == null || co.waitChild.done) && (co.waitWww == null || co.waitWww.isDone);
                if (!co.done && ready)
                {
                    Step(co);
                }
            }
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (co.done)
            {
                return;
            }
            if (!more)
            {
                StopCoroutine(co);
                return;
            }
            object yielded = co.routine.Current;
            co.waitFrame = inFrame ? FrameCount + 1 : FrameCount;
            co.waitUntil = 0;
            co.waitChild = null;
            co.waitWww = null;
            // Only WaitForSeconds, a Coroutine, a nested IEnumerator and WWW are told apart; any
            // other yielded value, null included, waits for the next frame, whatever it would mean
            // in Unity.
            if (yielded is WaitForSeconds wait)
            {
                co.waitUntil = time + wait.seconds;
            }
            else if (yielded is Coroutine child)
            {
                co.waitChild = child;
            }
            else if (yielded is IEnumerator nested)
            {
                co.waitChild = co.owner.StartCoroutine(nested);
            }
            else if (yielded is WWW www)
            {
                co.waitWww = www;
            }
        }

        // ---- destroying ----

        internal static void DestroyLater(Object obj)
        {
            if (obj is null)
            {
                return;
            }
            lock (Gate)
            {
                if (!doomed.Contains(obj))
                {
                    doomed.Add(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (obj is Component comp)
            {
                Sleep(comp);
                StopCoroutines(comp, null);
                if (comp.awoken)
                {
                    Send(comp, "OnDestroy");
                }
                lock (Gate)
                {
                    comp.owner.components.Remove(comp);
                    components.Remove(comp);
                    comp.destroyed = true;
                }
                return;
            }
            GameObject go = obj as GameObject;
            if (go is null)
            {
                obj.destroyed = true;
                return;
            }
            List<GameObject> tree = Tree(go);
            List<Component> all = new List<Component>();
            lock (Gate)
            {
                foreach (GameObject g in tree)
                {
                    all.AddRange(g.components);
                }
            }
            foreach (Component c in all)
            {
                Sleep(c);
                StopCoroutines(c, null);
            }
            foreach (Component c in all)
            {
                if (c.awoken && !c.destroyed)
                {
                    Send(c, "OnDestroy");
                }
            }
            lock (Gate)
            {
                if (!(go.transform.parentTransform is null))
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                    go.transform.parentTransform = null;
                }
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
                foreach (Component c in all)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
            }
        }

        // ---- scene fields (placeholders) ----

        // Fills the holder's null scene fields. owner is the placeholder record of the holder when the
        // holder is itself a filled [Serializable] instance.
        static void Fill(object holder, GameObject go, int depth, Placeholder owner)
        {
            foreach (FieldInfo f in FillFields(holder.GetType()))
            {
                if (f.GetValue(holder) != null)
                {
                    continue;
                }
                Placeholder p = new Placeholder { holder = holder, field = f, parent = owner };
                p.value = MakePlaceholder(f.FieldType, f.Name, go, depth, p);
                if (p.value == null)
                {
                    continue;
                }
                f.SetValue(holder, p.value);
                if (!(p.made is null) || !(p.value is Object))
                {
                    lock (Gate)
                    {
                        placeholders.Add(p);
                    }
                }
            }
        }

        static object MakePlaceholder(Type type, string name, GameObject go, int depth, Placeholder p)
        {
            if (type == typeof(GameObject) || type == typeof(Transform))
            {
                p.made = Child(go, name);
                return type == typeof(GameObject) ? (object)p.made : p.made.transform;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract)
                {
                    return null;
                }
                for (Transform t = go.transform; !(t is null); t = t.parentTransform)
                {
                    lock (Gate)
                    {
                        Component existing = t.owner.components.Find(c => type.IsInstanceOfType(c));
                        if (!(existing is null))
                        {
                            return existing;
                        }
                    }
                }
                if (depth >= FillDepth)
                {
                    return null;
                }
                p.made = Child(go, name);
                return AddComponent(p.made, type, depth + 1);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract)
                {
                    return null;
                }
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            // A class holding a field of its own type would nest without end; it stays null.
            if (IsSerializableClass(type) && type != p.holder.GetType() && depth < FillDepth)
            {
                p.value = New(type);
                Fill(p.value, go, depth + 1, p);
                return p.value;
            }
            return null;
        }

        // Public, writable, serialized instance fields declared by game types (stand-ins fill their own).
        static FieldInfo[] FillFields(Type type)
        {
            lock (fillFields)
            {
                if (fillFields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != stubs && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.FieldType.IsValueType && f.FieldType != typeof(string))
                    {
                        list.Add(f);
                    }
                }
            }
            FieldInfo[] result = list.ToArray();
            lock (fillFields)
            {
                fillFields[type] = result;
            }
            return result;
        }

        // Removes placeholders whose field no longer holds them. A final sweep also forgets the
        // ones still in use.
        static void Sweep(bool final)
        {
            List<Placeholder> replaced = new List<Placeholder>();
            lock (Gate)
            {
                foreach (Placeholder p in placeholders)
                {
                    if (p.Replaced())
                    {
                        replaced.Add(p);
                    }
                }
                if (final)
                {
                    placeholders.Clear();
                }
                else
                {
                    placeholders.RemoveAll(replaced.Contains);
                }
            }
            foreach (Placeholder p in replaced)
            {
                if (!(p.made is null))
                {
                    DestroyNow(p.made);
                }
            }
        }

        static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsArray && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && type.Assembly != typeof(object).Assembly && !type.ContainsGenericParameters;
        }

        static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool placeInWorld, Vector3 position, Quaternion rotation)
        {
            if (original is null || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is Component sourceComp ? sourceComp.owner : original as GameObject;
            if (source is null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Sweep(false);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> made = new List<Component>();
            GameObject root = CloneTree(source, map, made);
            root.name = source.name + "(Clone)";
            for (int i = 0; i < made.Count; i += 2)
            {
                CopyFields(made[i], made[i + 1], map, 0);
            }
            if (parent != null)
            {
                Link(root.transform, parent);
            }
            if (placeInWorld)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            Refresh(root);
            return (Object)map[original];
        }

        // Copies the hierarchy and creates its components; made gets each original followed by its copy.
        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> made)
        {
            GameObject go = new GameObject(source.name);
            go.selfActive = source.selfActive;
            go.transform.CopyLocal(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            Component[] list;
            lock (Gate)
            {
                list = source.components.ToArray();
            }
            foreach (Component c in list)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                lock (Gate)
                {
                    copy.owner = go;
                    go.components.Add(copy);
                    components.Add(copy);
                }
                map[c] = copy;
                made.Add(c);
                made.Add(copy);
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childCopy = CloneTree(child.owner, map, made);
                Link(childCopy.transform, go.transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in CopyFieldList(from.GetType()))
            {
                if (Copyable(f.FieldType))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
                }
            }
        }

        // The fields Unity would serialize: public or [SerializeField] ones; for the other
        // libraries' stand-ins also the fields behind auto-properties, which stand for the
        // serialized state of those libraries.
        static FieldInfo[] CopyFieldList(Type type)
        {
            lock (copyFields)
            {
                if (copyFields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool library = t.Assembly == stubs && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"));
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || (library && f.Name.EndsWith(">k__BackingField")) || f.IsDefined(typeof(SerializeField), false)))
                    {
                        list.Add(f);
                    }
                }
            }
            FieldInfo[] result = list.ToArray();
            lock (copyFields)
            {
                copyFields[type] = result;
            }
            return result;
        }

        static bool Copyable(Type type)
        {
            if (type.IsArray)
            {
                // Jagged arrays and nested lists count as copyable, so Instantiate copies them;
                // Unity's serializer does not serialize such nested containers and leaves them out
                // of a clone.
                return type.GetArrayRank() == 1 && Copyable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Copyable(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsSerializableClass(type);
        }

        static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth)
        {
            if (type.IsValueType || type == typeof(string))
            {
                return value;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return value != null && map != null && map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array source = value as Array;
                Array array = Array.CreateInstance(element, source == null ? 0 : source.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(source.GetValue(i), element, map, depth), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                if (value is IList source)
                {
                    foreach (object item in source)
                    {
                        list.Add(CopyValue(item, element, map, depth));
                    }
                }
                return list;
            }
            if (depth >= CopyDepth)
            {
                return null;
            }
            object inst = New(type);
            if (value != null)
            {
                CopyFields(value, inst, map, depth + 1);
            }
            return inst;
        }

        // ---- input ----

        internal static bool KeyDown(KeyCode key)
        {
            lock (Gate)
            {
                return keysDown.Contains(key);
            }
        }

        internal static void ClearKeys()
        {
            lock (Gate)
            {
                keysDown.Clear();
            }
        }
    }
}
