// Stand-in for the Unity engine: the player loop. It keeps the objects, sends the messages by
// reflection, runs coroutines, invokes and destroys, loads scenes, and gives a host program the
// calls to build scenes, run frames and give input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this sixtieth of a second, however much real time
        /// passes. In Unity, deltaTime follows the actual frame rate. As a result, Run(1) here
        /// always runs 60 frames.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        public const float FixedStep = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static float fixedAccumulator;
        static int? pendingScene;
        static AsyncOperation pendingAsync;
        internal static int sceneIndex = -1;
        internal static string sceneName = "";

        /// <summary>Every line the game logs (Debug, errors, audio, scene loads), as printed.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Set once Application.Quit has run: the host ends.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>When false, log lines are only kept in Log, not printed.</summary>
        public static bool Echo = true;

        // ---- host calls ----

        /// <summary>Names the build's scenes in order, each with the function that creates its objects.</summary>
        public static void SetScenes(params (string name, Action build)[] list) { scenes.Clear(); scenes.AddRange(list); }
        public static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        public static IReadOnlyList<string> SceneNames => scenes.Select(s => s.name).ToList();

        /// <summary>Loads a scene now, as the player does with the first scene.</summary>
        public static void LoadScene(int index) => DoLoad(index);
        public static void LoadScene(string name) => DoLoad(SceneIndex(name));

        /// <summary>Destroys everything and clears time, input and preferences: a fresh player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            pendingScene = null; pendingAsync = null; sceneIndex = -1; sceneName = "";
            fixedAccumulator = 0; QuitRequested = false; Log.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Physics.Reset();
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None; AudioListener.volume = 1;
        }

        public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
        public static void Run(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += FrameTime * Time.timeScale;
            float dt = Time.deltaTime;
            while (fixedAccumulator >= FixedStep - 1e-6f)
            {
                fixedAccumulator -= FixedStep;
                Time.deltaTime = FixedStep;
                Time.fixedTime += FixedStep;
                Broadcast("FixedUpdate");
                Physics.Simulate(FixedStep);
                RunStarts();
            }
            Time.deltaTime = dt;
            Broadcast("Update");
            // Engine components that are not scripts, such as AudioSource, do their own work here,
            // once per frame after Update. An AudioSource with playOnAwake therefore starts
            // playing during the first Frame after it exists, not when its object wakes as it does
            // in Unity.
            foreach (Behaviour b in Components(false).OfType<Behaviour>().Where(b => !(b is MonoBehaviour) && b.enabled).ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Guard(b.EngineUpdate);
            ResumeCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            ResumeCoroutines(true);
            RunDestroys();
            if (pendingScene is int s) { pendingScene = null; DoLoad(s); }
        }

        /// <summary>A user's click on an object: a button's onClick, pointer-click handlers, or OnMouseDown.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = (Vector2)go.transform.position };
            if (EventSystems.ExecuteEvents.Execute(go, data, EventSystems.ExecuteEvents.pointerClickHandler)) return true;
            bool any = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled && FindMethod(mb.GetType(), "OnMouseDown", 0) != null) { Send(mb, "OnMouseDown"); any = true; }
            return any;
        }

        // ---- objects ----

        internal static void Register(GameObject g) => objects.Add(g);

        /// <summary>Every live object, depth first from the roots, in creation order.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.transform.parent == null)
                    foreach (GameObject d in Subtree(g)) yield return d;
        }
        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                if (!c.destroyed && !c.gameObject.destroyed)
                    foreach (GameObject d in Subtree(c.gameObject)) yield return d;
        }
        internal static IEnumerable<Component> Components(bool includeInactive) =>
            AllObjects().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);

        internal static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in AllObjects())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.gameObject.name == parts[i];
                }
                if (ok && (!rooted || t.parent == null)) return g;
            }
            return null;
        }

        internal static bool NeedsRectTransform(Type t) =>
            t.Namespace == "UnityEngine.UI" || t == typeof(Canvas);

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            if (loading || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour mb) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject g, bool active)
        {
            if (loading) return;
            foreach (GameObject d in Subtree(g).ToList())
            {
                if (active && !d.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in d.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active) Wake(mb);
                    else
                    {
                        coroutines.RemoveAll(c => c.owner == mb);
                        Disable(mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || !(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else Disable(mb);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.enabledSent) { mb.enabledSent = false; Send(mb, "OnDisable"); }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Components(false).OfType<MonoBehaviour>().ToList())
                if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Components(false).OfType<MonoBehaviour>().ToList())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Send(mb, message, args);
        }

        /// <summary>Sends a physics message to every script of an active object; as in Unity, disabled scripts get it too.</summary>
        internal static void SendToObject(GameObject g, string message, params object[] args)
        {
            if (g == null || g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Send(mb, message, args);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length == args ? 0 : 1).FirstOrDefault();
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null) return;
            int n = m.GetParameters().Length;
            object[] pass = n == 0 ? null : n == args.Length ? args : null;
            if (n > 0 && pass == null) return;
            object r = null;
            Guard(() => r = m.Invoke(mb, pass));
            if (r is IEnumerator e) StartCoroutine(mb, e);
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine { owner = mb, root = routine };
            if (routine == null) { c.done = true; return c; }
            c.stack.Push(routine);
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine to its next wait.
        static void Step(Coroutine c)
        {
            c.waitingFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingFor = y ?? (object)Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                object w = c.waitingFor;
                bool ready = endOfFrame ? w is WaitForEndOfFrame : w switch
                {
                    int frame => frame < Time.frameCount,
                    WaitForSeconds _ => Time.time >= c.resumeAt - 1e-5f,
                    Coroutine other => other.done,
                    AsyncOperation op => op.isDone,
                    WaitForEndOfFrame _ => false,
                    _ => true,
                };
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == mb && c.root == routine).ToList()) Finish(c);
        }
        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == mb).ToList()) Finish(c);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, Time.time + delay));

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => Time.time >= i.at - 1e-5f).ToList())
            {
                invokes.Remove(i);
                if (!i.mb.destroyed) Send(i.mb, i.method);
            }
        }

        // ---- destroy and instantiate ----

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null || obj.destroyPending) return;
            if (delay <= 0) obj.destroyPending = true;
            destroys.Add((obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => Time.time >= d.at - 1e-5f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                List<GameObject> tree = Subtree(g).ToList();
                foreach (GameObject d in tree)
                    foreach (MonoBehaviour mb in d.components.OfType<MonoBehaviour>().ToList()) Disable(mb);
                foreach (GameObject d in tree)
                    foreach (MonoBehaviour mb in d.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) Send(mb, "OnDestroy");
                g.transform.parentField?.children.Remove(g.transform);
                foreach (GameObject d in tree)
                {
                    foreach (Component c in d.components) c.destroyed = true;
                    d.destroyed = true;
                    objects.Remove(d);
                }
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                    coroutines.RemoveAll(co => co.owner == mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try { copy = Copy(source, map); }
            finally { loading = wasLoading; }
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            if (position is Vector3 p) { copy.transform.position = p; copy.transform.rotation = rotation.Value; }
            else if (parent == null) { copy.transform.position = source.transform.position; copy.transform.rotation = source.transform.rotation; }
            if (!loading && copy.activeInHierarchy)
                foreach (GameObject d in Subtree(copy).ToList())
                    if (d.activeInHierarchy)
                        foreach (MonoBehaviour mb in d.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            return original is GameObject ? copy : map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
            { tag = src.tag, layer = src.layer, activeSelfField = src.activeSelfField };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform sr) ((RectTransform)g.transform).sizeDelta = sr.sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = Copy(child.gameObject, map);
                cc.transform.parentField = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        // Copies what Unity would serialize: every field of the engine's own components, and the
        // public or [SerializeField] fields of scripts. References into the copied tree are remapped.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !engine) continue;
                    // A public field marked NonSerialized is still copied here, though Unity
                    // leaves it at its initial value in the clone. A Dictionary, or an instance of
                    // a Serializable class, falls to MapValue's default case and is shared by
                    // reference between original and clone. Unity instead gives the clone its own
                    // copy of a Serializable class and does not copy a Dictionary at all.
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
            if (to is Behaviour b) { b.awoken = false; b.started = false; b.enabledSent = false; }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object n) ? n : o;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(MapValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(MapValue(e, map));
                    return nl;
                case Events.UnityEventBase e: return e.Copy();
                default: return v;
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(int index, AsyncOperation op = null)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = index;
            pendingAsync = op;
        }

        static void DoLoad(int index)
        {
            if (index < 0 || index >= scenes.Count) { RequestLoad(index); return; }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.destroyed).ToList())
                DestroyNow(g);
            destroys.RemoveAll(d => d.obj.destroyed);
            invokes.RemoveAll(i => i.mb.destroyed);
            sceneIndex = index;
            sceneName = scenes[index].name;
            Print("[scene] " + sceneName + " (" + index + ")");
            var before = new HashSet<GameObject>(objects);
            loading = true;
            try { scenes[index].build(); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { loading = false; }
            foreach (GameObject g in AllObjects().Where(g => !before.Contains(g)).ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (MonoBehaviour mb in Components(false).OfType<MonoBehaviour>().ToList())
                if (mb.enabled) Send(mb, "OnLevelWasLoaded", index);
            // An asynchronous load finishes in one step, at the end of the frame in which it was
            // requested, and jumps straight to progress 1. Unity's asynchronous loads take several
            // frames and report progress in between.
            if (pendingAsync != null) { pendingAsync.isDone = true; pendingAsync.progress = 1; pendingAsync = null; }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Components(false).OfType<MonoBehaviour>().ToList()) Send(mb, "OnApplicationQuit");
            QuitRequested = true;
            Print("[quit]");
        }

        internal static void Print(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }
    }
}
