// Stand-in for the Unity engine's player loop: the objects of the scene, the lifecycle (Awake,
// OnEnable, Start, Update, OnDisable, OnApplication*), Invoke, coroutines, Destroy, scene loads
// and the frame clock. The host (Host/) builds the scenes and calls Frame; nothing here is game
// logic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        private static List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static string pendingScene;

        // The scenes the host can build, by name.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        // While a scene is being built, components wait for the scene to start before Awake.
        public static bool Building { get; private set; }

        public static string SceneName { get; private set; } = "";

        public static bool QuitRequested { get; set; }

        public static float TimeScale = 1f;
        public static float GameTime, DeltaTime, RealTime, UnscaledDeltaTime;
        public static int FrameCount;

        // Called after each scene is built, before it starts: the host links and fills it there.
        public static Action<string> SceneBuilt;

        // Called for every Animator trigger, so that the host can fire animation events.
        public static Action<Animator, string> Trigger;

        public static IEnumerable<GameObject> AllObjects()
        {
            return objects.Where(g => !g.destroyed).ToList();
        }

        public static void Register(GameObject go)
        {
            objects.Add(go);
        }

        public static bool IsEngineComponent(Type t)
        {
            return t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
        }

        // Forgets every object and timer: a fresh engine (tests use one per test).
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects = new List<GameObject>();
            toDestroy.Clear();
            invocations.Clear();
            routines.Clear();
            pendingScene = null;
            SceneName = "";
            QuitRequested = false;
            TimeScale = 1f;
            GameTime = DeltaTime = RealTime = UnscaledDeltaTime = 0f;
            FrameCount = 0;
            Input.Clear();
            Debug.last = null;
            PlayerPrefs.Reload();
        }

        // ---- scene loading ----

        public static void LoadScene(string name)
        {
            pendingScene = name;
        }

        public static void LoadSceneNow(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: the host does not build it.");
                return;
            }
            pendingScene = null;
            foreach (GameObject go in objects.ToList())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            }
            objects = objects.Where(g => !g.destroyed).ToList();
            SceneName = name;
            Building = true;
            try
            {
                build();
                SceneBuilt?.Invoke(name);
            }
            finally
            {
                Building = false;
            }
            LinkGameFields();
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null) StartTree(go);
            }
        }

        // Each null serialized field of one of the game's own component types is linked to the one
        // object of that type in the scene, as the inspector would have it.
        public static void LinkGameFields()
        {
            List<Component> all = objects.Where(g => !g.destroyed).SelectMany(g => g.components).ToList();
            foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>())
            {
                if (IsEngineComponent(mb.GetType())) continue;
                foreach (FieldInfo f in SerializedFields(mb.GetType()))
                {
                    if (!typeof(Component).IsAssignableFrom(f.FieldType) || IsEngineComponent(f.FieldType)) continue;
                    if (f.GetValue(mb) is Object o && o) continue;
                    List<Component> found = all.Where(c => f.FieldType.IsInstanceOfType(c)).ToList();
                    // Unity never links a field at run time, so an unassigned reference stays null
                    // there; here a field stays null only when no component or several components
                    // match its type.
                    if (found.Count == 1) f.SetValue(mb, found[0]);
                }
            }
        }

        // As in Unity, only a root object is kept; the call on a child object does nothing.
        public static void KeepOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null && go.transform.parent == null) go.keep = true;
        }

        // ---- components and the lifecycle ----

        public static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
                }
            }
        }

        public static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && !IsEngineComponent(type))
            {
                FillSerialized(mb);
                if (!Building && go.activeInHierarchy)
                {
                    Awake(mb);
                    Enable(mb);
                }
            }
            return c;
        }

        // What Unity's serializer would have given a blank inspector: an empty array, list or
        // string, a blank child object for an engine object or component, a blank asset.
        private static void FillSerialized(MonoBehaviour mb)
        {
            foreach (FieldInfo f in SerializedFields(mb.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(mb) != null) continue;
                // Unity's serializer leaves unassigned GameObject, component, Sprite and AudioClip
                // fields null; here they get blank objects, so a null check on them is false right
                // after AddComponent.
                if (t == typeof(string)) f.SetValue(mb, "");
                else if (t.IsArray) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(t));
                else if (t == typeof(GameObject)) f.SetValue(mb, Child(mb, f.Name));
                else if (IsEngineComponent(t)) f.SetValue(mb, t == typeof(Transform) || t == typeof(RectTransform) ? Child(mb, f.Name).transform : Child(mb, f.Name).GetComponent(t));
                else if (t == typeof(Sprite) || t == typeof(AudioClip)) f.SetValue(mb, Asset(t, f.Name));
            }
        }

        public static Object Asset(Type t, string name)
        {
            Object o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        private static GameObject Child(Component parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        private static Component GetComponent(this GameObject go, Type t)
        {
            return go.components.FirstOrDefault(t.IsInstanceOfType) ?? go.AddComponent(t);
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
            }
        }

        private static IEnumerable<MonoBehaviour> GameBehaviours(GameObject go)
        {
            return go.components.OfType<MonoBehaviour>().Where(m => !IsEngineComponent(m.GetType())).ToList();
        }

        private static void StartTree(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in GameBehaviours(go))
                {
                    Awake(mb);
                    Enable(mb);
                }
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        private static void Enable(MonoBehaviour mb)
        {
            if (mb.enableCalled || !mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.enableCalled = true;
            Call(mb, "OnEnable");
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Call(mb, "OnDisable");
        }

        public static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (Building) return;
            foreach (GameObject g in Tree(go))
            {
                foreach (MonoBehaviour mb in GameBehaviours(g))
                {
                    if (nowActive && g.activeInHierarchy)
                    {
                        Awake(mb);
                        Enable(mb);
                    }
                    else if (!nowActive)
                    {
                        Disable(mb);
                        routines.RemoveAll(r => r.owner == mb);
                    }
                }
            }
        }

        public static void ParentChanged(GameObject go, bool wasActive)
        {
            if (wasActive != go.activeInHierarchy) ActiveChanged(go, !wasActive);
        }

        public static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (Building || IsEngineComponent(mb.GetType()) || !mb.gameObject.activeInHierarchy) return;
            if (value)
            {
                Awake(mb);
                Enable(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        // Calls the method of that name on the behaviour (private too, inherited too); an exception
        // is logged and the frame goes on, as in Unity.
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        public static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            methods[(type, name, argCount)] = found;
            return found;
        }

        public static void LogException(Exception e)
        {
            // The first frame in the game's own code tells where it went wrong.
            string[] frames = (e.StackTrace ?? "").Split('\n');
            string where = (frames.FirstOrDefault(f => f.Contains("/src/")) ?? frames.FirstOrDefault() ?? "").Trim();
            Debug.Log(e.GetType().Name + ": " + e.Message + " " + where);
        }

        // ---- the frame ----

        public static void Frame(float dt)
        {
            if (pendingScene != null) LoadSceneNow(pendingScene);
            FrameCount++;
            UnscaledDeltaTime = dt;
            RealTime += dt;
            DeltaTime = dt * TimeScale;
            GameTime += DeltaTime;
            Input.BeginFrame();

            List<MonoBehaviour> live = objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(GameBehaviours).ToList();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
            // Only Start and Update run in this frame; the stub never calls FixedUpdate or
            // LateUpdate, which Unity also calls every frame.
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            }
            RunInvokes();
            RunRoutines();
            Input.EndFrame();
            DestroyPending();
            PlayerPrefs.Flush();
        }

        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in objects.Where(g => !g.destroyed).SelectMany(GameBehaviours).ToList())
            {
                if (mb.awoken) Call(mb, message, args);
            }
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent here; on quit Unity also destroys every object,
            // calling OnDisable and OnDestroy, which this stub does not do.
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Flush();
        }

        // ---- Destroy and Instantiate ----

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                if (!toDestroy.Contains(go)) toDestroy.Add(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                // A component is taken off its object at once here, while Unity waits until the
                // end of the frame to destroy a component just as it does a GameObject; a
                // Transform is skipped, which Unity also refuses to destroy.
                if (c is MonoBehaviour mb) Disable(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                invocations.RemoveAll(i => i.target == c);
                routines.RemoveAll(r => r.owner == c);
            }
        }

        private static void DestroyPending()
        {
            foreach (GameObject go in toDestroy.ToList()) DestroyNow(go);
            toDestroy.Clear();
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject g in Tree(go).ToList())
            {
                // Behaviours get OnDisable here but never OnDestroy, which Unity calls on each
                // destroyed behaviour that has awoken.
                foreach (MonoBehaviour mb in GameBehaviours(g)) Disable(mb);
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            Transform p = go.transform.parent;
            if (p != null) p.children.Remove(go.transform);
            invocations.RemoveAll(i => i.target.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (Component c in map.Values.OfType<Component>()) Relink(c, map);
            if (!Building && copy.activeInHierarchy) StartTree(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, while Unity appends (Clone) to the root of an
            // instantiated copy.
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            if (!source.activeSelf) go.SetActive(false);
            // Only the tag, the active flag and localPosition carry over; the RectTransform's
            // anchors, sizeDelta and offsets start at their defaults, whereas Unity copies them.
            go.transform.localPosition = source.transform.localPosition;
            if (parent != null) go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // A shallow copy shares lists and other reference fields with the original, and
                // Relink replaces only arrays holding copied objects and UnityEvents, while
                // Unity's Instantiate gives the copy its own serialized lists.
                Component n = (Component)c.ShallowCopy();
                n.owner = go;
                if (n is MonoBehaviour mb) mb.awoken = mb.started = mb.enableCalled = false;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // References into the copied tree point at the copies, as Unity's Instantiate does.
        private static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "owner") continue;
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] arr && arr.Any(map.ContainsKey))
                    {
                        Array n = Array.CreateInstance(f.FieldType.GetElementType(), arr.Length);
                        for (int i = 0; i < arr.Length; i++) n.SetValue(arr[i] != null && map.TryGetValue(arr[i], out Object m) ? m : arr[i], i);
                        f.SetValue(c, n);
                    }
                    else if (v is Events.UnityEvent ev) f.SetValue(c, ev.Copy());
                }
            }
        }

        // ---- Invoke ----

        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        public static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            invocations.Add(new Invocation { target = mb, method = method, due = GameTime + time });
        }

        public static void CancelInvoke(MonoBehaviour mb)
        {
            invocations.RemoveAll(i => i.target == mb);
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in invocations.Where(i => i.due <= GameTime).OrderBy(i => i.due).ToList())
            {
                if (!invocations.Contains(i)) continue;
                invocations.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
        }

        // ---- coroutines ----

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle;
            public int afterFrame;
            public float resumeAt;
            public Coroutine waitFor;
        }

        public static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator body)
        {
            Routine r = new Routine { owner = mb, body = body, handle = new Coroutine() };
            Step(r);
            return r.handle;
        }

        private static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            routines.Remove(r);
            if (!more)
            {
                r.handle.done = true;
                return;
            }
            object y = r.body.Current;
            r.afterFrame = FrameCount;
            r.resumeAt = 0f;
            r.waitFor = null;
            if (y is WaitForSeconds w) r.resumeAt = GameTime + w.seconds;
            else if (y is Coroutine c) r.waitFor = c;
            else if (y is IEnumerator nested) r.waitFor = StartCoroutine(r.owner, nested);
            routines.Add(r);
        }

        private static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.owner.destroyed) continue;
                if (r.afterFrame >= FrameCount || GameTime < r.resumeAt || (r.waitFor != null && !r.waitFor.done)) continue;
                Step(r);
            }
        }

        // ---- lookups ----

        public static GameObject FindActive(string name)
        {
            return Lookup(name, true);
        }

        // Finds an object by name or by path from a root; an active one first.
        public static GameObject Lookup(string name, bool activeOnly)
        {
            List<GameObject> live = objects.Where(g => !g.destroyed).ToList();
            IEnumerable<GameObject> hits;
            if (name.Contains('/'))
            {
                string[] parts = name.Trim('/').Split('/');
                hits = live.Where(g => PathMatches(g, parts));
            }
            else
            {
                hits = live.Where(g => g.name == name);
            }
            List<GameObject> list = hits.ToList();
            GameObject active = list.FirstOrDefault(g => g.activeInHierarchy);
            return active ?? (activeOnly ? null : list.FirstOrDefault());
        }

        private static bool PathMatches(GameObject g, string[] parts)
        {
            Transform t = g.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i]) return false;
                t = t.parent;
            }
            return true;
        }

        public static string PathOf(GameObject g)
        {
            return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
        }
    }
}
