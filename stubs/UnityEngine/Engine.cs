// Stand-in for the Unity engine's player loop, written for this project: frames of 1/60 s with Awake/OnEnable/
// Start, FixedUpdate steps of 0.02 s and 2D physics, Update, Invoke, coroutines, LateUpdate and deferred Destroy;
// Instantiate of prefabs (assets that never run), scene loading, and the static services (Time, Input,
// Application, Debug, PlayerPrefs, Screen). The start (example/) plays the host: it registers scenes, sets the
// project settings and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly HashSet<string> Tags = new HashSet<string>();
        internal static readonly string[] LayerNames = new string[32];
        static List<GameObject> loadingObjects;
        static int suspend, pendingLevel = -1;
        static double fixedAccumulator;

        class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static int ExceptionCount { get; internal set; }

        /// Puts the engine back to a fresh start: no objects, scenes, settings, time, input or kept prefs.
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in Objects) MarkDestroyed(go);
            Objects.Clear(); behaviours.Clear(); routines.Clear(); invocations.Clear(); destroys.Clear(); scenes.Clear();
            Tags.Clear();
            Tags.UnionWith(new[] { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" });
            Array.Clear(LayerNames, 0, 32);
            LayerNames[0] = "Default"; LayerNames[1] = "TransparentFX"; LayerNames[2] = "Ignore Raycast"; LayerNames[4] = "Water"; LayerNames[5] = "UI";
            suspend = 0; pendingLevel = -1; fixedAccumulator = 0; FrameCount = 0; QuitRequested = false; ExceptionCount = 0;
            Time.Reset(); Input.Reset(); Physics2D.Reset(); PlayerPrefs.Reset(); Random.InitState(0);
            Application.persistentDataPath = persistentDataPath;
            Application.loadedLevel = 0; Application.loadedLevelName = null;
            AudioListener.pause = false; Gizmos.Lines.Clear();
            ObjectPool.Reset(); GoogleMobileAd.Reset(); Advertisements.Advertisement.Reset(); Social.Reset(); AndroidJavaObject.Reset();
            SA.Analytics.Google.Manager.Reset(); UM_ShareUtility.Reset();
            Directory.CreateDirectory(persistentDataPath);
        }

        public static void DefineTag(params string[] tags) { Tags.UnionWith(tags); }
        public static void DefineLayer(int index, string name) { LayerNames[index] = name; }
        public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }

        /// Loads scene 0 as the player does at launch (no OnLevelWasLoaded for the first scene).
        public static void LoadFirstScene() { Load(0, false); }

        /// Makes a GameObject built by the start an asset (a prefab): it and its children never run.
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            go.transform.SetParent(null, true);
            return go;
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void Frame()
        {
            FrameCount++;
            float dt = FrameTime * Time.timeScale;
            Time.Advance(dt);
            Input.NextFrame();
            RunStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            RunStarts();
            Call("Update");
            RunInvokes();
            RunCoroutines(false);
            Call("LateUpdate");
            RunCoroutines(true);
            DestroyDue();
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; Load(level, true); DestroyDue(); }
        }

        static void DestroyDue()
        {
            for (int i = 0; i < destroys.Count; i++)
                if (destroys[i].at <= Time.timeAsDouble) { Object obj = destroys[i].obj; destroys.RemoveAt(i--); DestroyNow(obj); }
        }

        /// The editor's scene view drawing: OnDrawGizmos on every running script.
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnDrawGizmos", null, null);
        }

        internal static void RequestLoad(int index) { pendingLevel = index; }
        internal static void RequestLoad(string name)
        {
            foreach (var scene in scenes) if (scene.Value.name == name) { pendingLevel = scene.Key; return; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        static void Load(int index, bool notify)
        {
            foreach (GameObject go in Objects.ToArray())
                if (go.transform.parent == null && !go.dontDestroy && !go.destroyed) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            loadingObjects = new List<GameObject>();
            suspend++;
            try { scenes[index].build(); }
            finally { suspend--; }
            List<GameObject> created = loadingObjects;
            loadingObjects = null;
            foreach (GameObject go in created.ToArray())
                if (go.IsAsset) { Objects.Remove(go); foreach (Component c in go.components) if (c is MonoBehaviour mb) behaviours.Remove(mb); }
            foreach (GameObject go in created)
                if (!go.IsAsset && !go.destroyed && go.activeInHierarchy) Activate(go);
            if (notify)
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnLevelWasLoaded", index, typeof(int));
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
            loadingObjects?.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            GameObject go = c.gameObject;
            if (suspend == 0 && !go.IsAsset && go.activeInHierarchy) Wake(c);
        }

        /// A script made in the editor has its serialized lists, arrays and strings empty, never null.
        internal static void SerializedDefaults(Component c)
        {
            if (c.GetType().Assembly == typeof(Engine).Assembly) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) return;
                mb.awoken = true;
                Send(mb, "Awake", null, null);
                if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable", null, null);
            }
            else c.OnActivated();
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (!c.destroyed && go.activeInHierarchy) Wake(c);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (suspend > 0 || go.IsAsset) return;
            foreach (GameObject g in new List<GameObject>(Subtree(go)))
                foreach (Component c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (nowActive)
                    {
                        if (c is MonoBehaviour mb && mb.awoken) { if (mb.enabled) Send(mb, "OnEnable", null, null); }
                        else Wake(c);
                    }
                    else if (c is MonoBehaviour mb && mb.awoken)
                    {
                        if (mb.enabled) Send(mb, "OnDisable", null, null);
                        StopCoroutines(mb, null);
                    }
                }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.gameObject.IsAsset || !mb.awoken) return;
            Send(mb, mb.enabled ? "OnEnable" : "OnDisable", null, null);
        }

        internal static void MakeRect(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rt = new RectTransform();
            rt.owner = go;
            rt.localPos = old.localPos; rt.localRot = old.localRot; rt.localScl = old.localScl;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children) { child.parentTransform = rt; rt.children.Add(child); }
            go.components[0] = rt;
            old.destroyed = true;
        }

        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        again = true;
                        Send(mb, "Start", null, null);
                    }
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message, null, null);
        }

        internal static MethodInfo FindMethod(Type type, string name, Type argument)
        {
            if (methods.TryGetValue((type, name, argument), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == name && (argument == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argument)))
                        return methods[(type, name, argument)] = m;
                }
            }
            return methods[(type, name, argument)] = null;
        }

        /// Calls a message method on a script, as Unity does: an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour mb, string message, object argument, Type argumentType)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, argumentType);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, argumentType == null ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void SendToObject(GameObject go, string message, object argument, Type argumentType)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, argument, argumentType);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner, methodName = name };
            Advance(co);
            if (!co.done) routines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
                object wait = co.routine.Current;
                if (wait is WaitForSeconds ws) co.waitFor = Time.timeAsDouble + ws.seconds;
                else if (wait is WaitForEndOfFrame || wait is Coroutine) co.waitFor = wait;
                else co.waitFor = FrameCount;
            }
            catch (Exception e) { co.done = true; Debug.LogException(e); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; routines.Remove(co); continue; }
                bool ready = endOfFrame ? co.waitFor is WaitForEndOfFrame
                    : co.waitFor is double at ? Time.timeAsDouble >= at
                    : co.waitFor is int frame ? FrameCount > frame
                    : co.waitFor is Coroutine other && other.done;
                if (ready) Advance(co);
                if (co.done) routines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in routines)
                if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.timeAsDouble + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (Time.timeAsDouble < inv.at) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else invocations.Remove(inv);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, null);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
                try { m.Invoke(inv.owner, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspend++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            }
            finally { suspend--; }
            copy.name = source.name + "(Clone)";
            copy.transform.localPos = position;
            copy.transform.localRot = rotation;
            if (suspend == 0)
                foreach (GameObject go in new List<GameObject>(Subtree(copy))) Activate(go);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            if (source.transform is RectTransform) MakeRect(go);
            Transform t = go.transform, s = source.transform;
            t.localPos = s.localPos; t.localRot = s.localRot; t.localScl = s.localScl;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            map[source] = go;
            map[s] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(n);
                ComponentAdded(n);
                map[c] = n;
            }
            foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // Scripts outside this assembly have only their public fields copied; Unity's
                    // Instantiate also copies private fields marked SerializeField, so in a clone
                    // here those keep the values their constructor gave them.
                    if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic) continue;
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
        }

        /// <summary>
        /// Elements of copied arrays and lists that are not Unity objects keep the same reference
        /// in the clone, as does any other reference-typed field; Unity copies instances of
        /// serializable classes by value, so the clone gets its own.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array b = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return value;
        }

        internal static void DestroyLater(Object obj, float t) { destroys.Add((obj, Time.timeAsDouble + t)); }

        /// <summary>
        /// Unlike Unity, which calls OnDestroy on each destroyed script that had been awoken, no
        /// OnDestroy message is sent here; a script only gets OnDisable, when its object is
        /// deactivated or when it alone is destroyed while enabled.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) { go.SetActive(false); }
                foreach (Transform child in new List<Transform>(go.transform.children)) DestroyNow(child.gameObject);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                MarkDestroyed(go);
                Objects.Remove(go);
                behaviours.RemoveAll(b => b.owner == go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable", null, null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        internal static void Print(string line) { Console.Out.WriteLine(line); }
    }

    public static class Time
    {
        internal static double timeAsDouble;
        /// <summary>
        /// Unlike Unity, where time read inside FixedUpdate gives the fixed-step time, this always
        /// gives the frame's time, which Frame advances by the whole frame step before the fixed
        /// steps run.
        /// </summary>
        public static float time { get { return (float)timeAsDouble; } }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        internal static void Advance(float dt) { timeAsDouble += dt; deltaTime = dt; }
        internal static void Reset() { timeAsDouble = 0; deltaTime = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; }
    }

    public enum KeyCode { None, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, A, C, D, S, W, Mouse0, Mouse1, Mouse2 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyCode> pressed = new List<KeyCode>(), released = new List<KeyCode>();

        /// <summary>
        /// Always the centre of the fixed 1280 by 720 screen; Unity reports where the pointer
        /// actually is.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        internal static void Press(KeyCode key) { pressed.Add(key); }
        internal static void NextFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in released) { held.Remove(k); up.Add(k); }
            released.Clear();
            // Each pressed key is held for exactly one frame: it is queued for release and
            // reported by GetKeyUp on the next frame, whereas with a real device Unity keeps the
            // key held until it is let go.
            foreach (KeyCode k in pressed) { held.Add(k); down.Add(k); released.Add(k); }
            pressed.Clear();
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); released.Clear(); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Ignored: every Frame advances by the fixed FrameTime of 1/60 s, whatever this holds.
        /// </summary>
        public static int targetFrameRate;
        /// <summary>
        /// Always Android, and isEditor always false, unlike Unity, which reports where the player
        /// actually runs.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get; internal set; }
        public static string bundleIdentifier { get; set; } = "com.example.tworunner";
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        /// <summary>
        /// Only raises QuitRequested and logs; Unity's player would close, but here frames keep
        /// running until the host stops calling Frame.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
        public static void LogError(object message) { Engine.Print("Error: " + message); }
        public static void LogException(Exception e)
        {
            Engine.ExceptionCount++;
            Engine.Print("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }

    /// Kept in a JSON file under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var e in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                        values[e.Key] = e.Value[0] == "int" ? int.Parse(e.Value[1])
                            : e.Value[0] == "float" ? float.Parse(e.Value[1], CultureInfo.InvariantCulture) : (object)e.Value[1];
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Dictionary<string, string[]> file = new Dictionary<string, string[]>();
            foreach (var e in values)
                file[e.Key] = new[] { e.Value is int ? "int" : e.Value is float ? "float" : "string", Convert.ToString(e.Value, CultureInfo.InvariantCulture) };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        internal static void Reset() { values = null; }
    }
}
