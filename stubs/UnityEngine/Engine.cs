// Stand-in for the Unity engine's runtime: not the engine, a plain replacement that lets the game's
// scripts run. The host registers scenes and prefabs and drives the frame loop (Engine.Frame);
// messages are called by name as the engine does, the most derived declaration winning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scenes, prefabs, frames and the app's pause.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        static bool makingAsset;
        static float fixedTime;

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Builds an asset: its objects get no messages and are not in the scene.</summary>
        public static T Asset<T>(Func<T> build)
        {
            makingAsset = true;
            try { return build(); }
            finally { makingAsset = false; }
        }

        /// <summary>Makes an asset loadable by Resources.Load under that path.</summary>
        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component c in Ready(false))
            {
                c.started = true;
                IEnumerator routine = Send(c, "Start") as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
            }
            // Runs as many fixed steps as the accumulated time covers, with no upper limit; Unity
            // caps the time a frame may spend on fixed steps, so a long frame here can run many
            // more of them.
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (Component c in Ready(true)) Send(c, "FixedUpdate");
                foreach (GameObject go in objects.ToArray())
                {
                    Rigidbody2D body = go.alive && go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
                    if (body != null && !body.isKinematic) go.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                }
            }
            foreach (Component c in Ready(true)) Send(c, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.frame == Time.frameCount || Time.time < c.waitUntil) continue;
                if (c.operation == null || c.operation.isDone) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            Object[] doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in doomed) DestroyNow(o);
            var now = loads.ToArray();
            loads.Clear();
            foreach (var load in now)
            {
                if (load.Value == null)
                    foreach (GameObject go in objects.ToArray())
                        if (go.transform.parent == null && !go.keep && !go.destroyed) DestroyNow(go);
                // An unknown scene throws here; Unity logs an error and loads nothing.
                if (!scenes.ContainsKey(load.Key)) throw new ArgumentException("No scene named " + load.Key);
                Build(scenes[load.Key]);
                if (load.Value != null) load.Value.isDone = true;
            }
            objects.RemoveAll(go => go.destroyed);
        }

        /// <summary>The app going to the background (true) or coming back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (Component c in Ready(true)) Send(c, "OnApplicationPause", paused);
        }

        /// <summary>Destroys everything and forgets scenes, resources and every service's state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            resources.Clear();
            scenes.Clear();
            loads.Clear();
            pending.Clear();
            building = 0;
            fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.acceleration = Vector3.zero;
            PlayerPrefs.path = PlayerPrefs.path;
            Messenger.listeners.Clear();
            UICamera.currentCamera = null;
            UIToggle.current = null;
            ChartboostSDK.Chartboost.Reset();
            Social.Reset();
            NotificationServices.CancelAllLocalNotifications();
            UnityEngine.Purchasing.Store.Reset();
        }

        internal static void Load(string name, AsyncOperation operation)
        {
            loads.Add(new KeyValuePair<string, AsyncOperation>(name, operation));
        }

        internal static void Created(GameObject go)
        {
            if (makingAsset) { go.asset = true; return; }
            objects.Add(go);
            if (building > 0) pending.Add(go);
            else go.alive = true;
        }

        /// <summary>Objects made inside build wait for the whole build, then come alive together.</summary>
        static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            GameObject[] made = pending.ToArray();
            pending.Clear();
            foreach (GameObject go in made) go.alive = true;
            foreach (GameObject go in made)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (c.awake || c.destroyed) return;
            c.awake = true;
            Send(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (on && !c.awake) Wake(c);
                else if (b != null && b.enabled && c.awake) Send(c, on ? "OnEnable" : "OnDisable");
                if (!on && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
            }
            foreach (Transform child in Children(go))
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, on);
        }

        static List<Transform> Children(GameObject go)
        {
            var list = new List<Transform>();
            for (int i = 0; i < go.transform.childCount; i++) list.Add(go.transform.GetChild(i));
            return list;
        }

        static IEnumerable<Component> Ready(bool started)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.alive && !go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        MonoBehaviour m = c as MonoBehaviour;
                        if (m != null && m.awake && m.started == started && m.enabled && !m.destroyed && go.activeInHierarchy) yield return m;
                    }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.Detach();
                DestroyTree(go, go.alive && go.activeInHierarchy);
            }
            else if (c != null && !(c is Transform))
            {
                Retire(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Transform child in Children(go)) DestroyTree(child.gameObject, active && child.gameObject.activeSelf);
            foreach (Component c in go.components.ToArray()) Retire(c, active);
            go.destroyed = true;
        }

        static void Retire(Component c, bool active)
        {
            Behaviour b = c as Behaviour;
            if (c.awake && active && b != null && b.enabled) Send(c, "OnDisable");
            if (c.awake) Send(c, "OnDestroy");
            if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
            c.destroyed = true;
        }

        /// <summary>Calls a message by name, private ones included; returns what it returned.</summary>
        internal static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m;
            string key = c.GetType().FullName + ":" + name;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return null;
            // An exception from a message leaves the frame at once here and reaches the host;
            // Unity logs it and keeps calling the other scripts.
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.waitUntil = 0;
            c.operation = null;
            if (!c.routine.MoveNext()) { c.done = true; return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            if (wait != null) c.waitUntil = Time.time + wait.seconds;
            // Any other yielded value, including a nested coroutine, WaitForFixedUpdate or
            // WaitForEndOfFrame, only resumes on the next frame here; Unity waits for what the
            // value asks.
            c.operation = c.routine.Current as AsyncOperation;
        }

        /// <summary>Copies an object and its children with every component and field; references
        /// inside the copy point into the copy and lists are copied.</summary>
        internal static T Clone<T>(T original, Vector3? position = null, Quaternion? rotation = null) where T : Object
        {
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            building++;
            try
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                if (position != null) copy.transform.position = position.Value;
                if (rotation != null) copy.transform.rotation = rotation.Value;
                // Every instance field is copied here, including private and unserialized ones,
                // and objects of plain classes are shared with the original; Unity's Instantiate
                // copies only serialized fields and gives serializable classes their own copies.
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            finally { building--; }
            Build(() => { });
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = copy.AddComponent(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
            }
            foreach (Transform child in Children(source))
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (o != null && map.TryGetValue(o, out mapped)) return mapped;
            IList list = value as IList;
            if (list == null) return value;
            Array array = value as Array;
            IList copy = array != null ? Array.CreateInstance(array.GetType().GetElementType(), array.Length) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
                if (array != null) copy[i] = Remap(list[i], map);
                else copy.Add(Remap(list[i], map));
            return copy;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Nothing reads this here; the host decides how often Frame runs.
        /// </summary>
        public static int targetFrameRate;

        /// <summary>The device's language, read from this machine's culture.</summary>
        public static SystemLanguage systemLanguage
        {
            // Only ChineseSimplified or English is ever given here; Unity reports the device's
            // language from a much longer list.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.ChineseSimplified : SystemLanguage.English; }
        }

        /// <summary>At the end of the frame destroys every object not kept, then builds the scene.</summary>
        public static void LoadLevel(string name) { Engine.Load(name, null); }

        /// <summary>Builds the scene beside the others; the operation is done a frame later.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            var operation = new AsyncOperation();
            Engine.Load(name, operation);
            return operation;
        }
    }

    public static class Resources
    {
        /// <summary>A registered prefab, or a TextAsset from the file under Resources/ named by the
        /// path without its extension.</summary>
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (!Engine.resources.TryGetValue(path, out asset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Only registered assets are searched, not the files Load reads under Resources/;
            // Unity's LoadAll also returns text files in the folder.
            return Engine.resources.Where(r => r.Key.StartsWith(path + "/")).Select(r => r.Value).OfType<T>().ToArray();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed and read-only here; Unity starts at the same 0.02 but lets scripts change it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Hidden from scripts here; Unity lets them read the frame count.
        /// </summary>
        internal static int frameCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in a file, so a second start reads what the first saved.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> values;

        /// <summary>The file; setting it (again) forgets what was not saved.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0; }
        public static string GetString(string key) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : ""; }
        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        /// <summary>
        /// Only this call writes the file; Unity also writes its stored values itself when the app
        /// quits.
        /// </summary>
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values)); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values the host may change; Unity reports the device's screen and lets scripts
        /// only read the size.
        /// </summary>
        public static int width = 640;
        public static int height = 1136;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine's name here, rather than Unity's identifier for the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Input
    {
        /// <summary>The device's accelerometer, set by the host.</summary>
        public static Vector3 acceleration { get; set; }
    }
}
