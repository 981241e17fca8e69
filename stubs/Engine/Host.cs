// Stand-in for the Unity engine: the host's side (not Unity's API), scenes part: scenes, resources, the frame loop and the scripts' life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static partial class Host {
        public static float frameTime = 1 / 30f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static int holding, assetBuilds;
        static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resourceBuilds = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void RegisterScene(string name, Action build) {
            if (!scenes.ContainsKey(name)) sceneNames.Add(name);
            scenes[name] = build;
        }

        public static void RegisterResource(string path, Func<Object> build) {
            resourceBuilds[path] = build;
            resources.Remove(path);
        }

        public static void LoadScene(string name) {
            if (!scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            else Load(name, false);
        }

        public static void Step() {
            // Every frame here lasts exactly frameTime, 1/30 s unless changed, while Unity's frame
            // time follows the real clock.
            Time.Advance(frameTime);
            Input.BeginFrame();
            Input.SendMouseEvents();
            for (bool any = true; any;) {
                any = false;
                foreach (var m in behaviours.ToArray()) {
                    if (!m.live || m.started) continue;
                    any = m.started = true;
                    if (Call(m, "Start") is IEnumerator routine) m.StartCoroutine(routine);
                }
            }
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6) {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixed = true;
                Each("FixedUpdate");
                Time.inFixed = false;
            }
            Each("Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && Ready(c)) Advance(c);
            Each("LateUpdate");
            Each("OnGUI");
            for (bool any = true; any;) {
                any = false;
                foreach (var d in doomed.ToArray()) {
                    if (Time.now + 1e-6 < d.Value) continue;
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                    any = true;
                }
            }
            Compact();
            var batch = loads.ToArray();
            loads.Clear();
            foreach (var l in batch) {
                Load(l.name, l.additive);
                l.op.isDone = true;
            }
            Input.EndFrame();
        }

        public static void Run(float seconds) {
            for (double end = Time.unscaledNow + seconds - 1e-6; Time.unscaledNow < end;) Step();
        }

        public static void Stop() => PlayerPrefs.Save();

        public static void Reset() {
            foreach (var g in scene.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            loads.Clear();
            sceneNames.Clear();
            scenes.Clear();
            resourceBuilds.Clear();
            resources.Clear();
            holding = assetBuilds = 0;
            frameTime = 1 / 30f;
            Time.Reset();
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.systemLanguage = SystemLanguage.English;
            Screen.width = 1024;
            Screen.height = 768;
            Input.ResetState();
            Social.ResetState();
            PlayGameServices.ResetState();
        }

        internal static AsyncOperation QueueLoad(string name, bool additive) {
            if (!scenes.ContainsKey(name)) {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            loads.Add((name, additive, op));
            return op;
        }

        // Not additive: every object not kept goes first. The new objects' Awake/OnEnable wait until build() returns.
        static void Load(string name, bool additive) {
            if (!additive) {
                foreach (var g in scene.ToArray()) if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
                Compact();
            }
            holding++;
            try {
                scenes[name]();
            } catch (Exception e) {
                Debug.LogError(e.ToString());
            } finally {
                holding--;
            }
            foreach (var g in scene.ToArray()) foreach (var c in g.components.ToArray()) Sync(c);
            if (additive) return;
            Time.levelStart = Time.now;
            int index = sceneNames.IndexOf(name);
            // The index passed is the scene's place in the order of RegisterScene calls, where
            // Unity passes the scene's build index.
            foreach (var m in behaviours.ToArray()) if (m.awoken && m.gameObject.activeInHierarchy) Call(m, "OnLevelWasLoaded", index);
        }

        internal static Object LoadResource(string path) {
            if (resources.TryGetValue(path, out var asset)) return asset;
            if (!resourceBuilds.TryGetValue(path, out var build)) {
                Debug.LogWarning("Resources.Load: nothing at '" + path + "'");
                return null;
            }
            assetBuilds++;
            try {
                return resources[path] = build();
            } finally {
                assetBuilds--;
            }
        }

        static void Each(string method) {
            foreach (var m in behaviours.ToArray()) if (m.live && m.started) Call(m, method);
        }

        // Life cycle by state: Awake once active in the hierarchy, OnEnable/OnDisable as active and enabled change.
        internal static void Sync(Component c) {
            if (!(c is Behaviour b) || b.destroyed || b.gameObject.isAsset || holding > 0) return;
            var m = b as MonoBehaviour;
            if (m != null && !m.awoken && b.gameObject.activeInHierarchy) {
                m.awoken = true;
                Call(m, "Awake");
            }
            bool want = !b.destroyed && b.enabledSelf && b.gameObject.activeInHierarchy;
            if (want != b.live) {
                b.live = want;
                if (m != null) Call(m, want ? "OnEnable" : "OnDisable");
            }
            if (m != null && !b.gameObject.activeInHierarchy) m.StopAllCoroutines();
        }

        internal static void SyncTree(GameObject g) {
            foreach (var c in g.components.ToArray()) Sync(c);
            foreach (var child in g.transform.children.ToArray()) SyncTree(child.gameObject);
        }

        internal static void DestroyNow(Object o) {
            if (o.destroyed) return;
            if (o is Transform) {
                Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the game object instead.");
            } else if (o is Component c) {
                Bury(c);
                c.gameObject.components.Remove(c);
            } else if (o is GameObject g) {
                var tree = g.GetComponentsInChildren<Transform>(true);
                foreach (var t in tree) foreach (var k in t.gameObject.components.ToArray()) Disable(k);
                foreach (var t in tree) foreach (var k in t.gameObject.components.ToArray()) Bury(k);
                foreach (var t in tree) t.gameObject.destroyed = true;
                g.transform.Attach(null);
            } else {
                o.destroyed = true;
            }
        }

        static void Disable(Component c) {
            if (!(c is Behaviour b) || !b.live) return;
            b.live = false;
            if (b is MonoBehaviour m) Call(m, "OnDisable");
        }

        static void Bury(Component c) {
            Disable(c);
            if (c is MonoBehaviour m) {
                m.StopAllCoroutines();
                if (m.awoken) Call(m, "OnDestroy");
            }
            c.destroyed = true;
        }

        static void Compact() {
            scene.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(m => m.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine c) {
            try {
                switch (c.wait) {
                    case WaitForSeconds _: return Time.frameCount > c.waitFrame && Time.now + 1e-6 >= c.resumeAt;
                    case WaitWhile w: return Time.frameCount > c.waitFrame && !w.predicate();
                    case Coroutine _: return false;
                    case AsyncOperation op: return op.isDone;
                    default: return Time.frameCount > c.waitFrame;
                }
            } catch (Exception e) {
                Debug.LogError(e.ToString());
                c.done = true;
                return false;
            }
        }

        // Runs to the next yield; a finished coroutine resumes those waiting on it at once.
        internal static void Advance(Coroutine c) {
            while (true) {
                object y;
                try {
                    if (!c.routine.MoveNext()) {
                        c.done = c.finished = true;
                        foreach (var w in c.waiters.ToArray()) if (!w.done) Advance(w);
                        return;
                    }
                    y = c.routine.Current;
                } catch (Exception e) {
                    Debug.LogError(e.ToString());
                    c.done = true;
                    return;
                }
                if (c.done) return;
                if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
                c.wait = y;
                c.waitFrame = Time.frameCount;
                if (y is WaitForSeconds s) c.resumeAt = Time.now + s.seconds;
                if (y is Coroutine child) {
                    if (child.finished) continue;
                    child.waiters.Add(c);
                }
                return;
            }
        }

        // The method of that name nearest the script's own class, any access, with none or one parameter.
        internal static MethodInfo Method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out var found)) {
                for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(f => f.Name == name && f.GetParameters().Length <= 1 && !f.IsGenericMethodDefinition);
                methods[(type, name)] = found;
            }
            return found;
        }

        // Exceptions are logged and the frame goes on, as in Unity.
        internal static object Call(MonoBehaviour m, string name, object arg = null) {
            var f = Method(m.GetType(), name);
            if (f == null) return null;
            try {
                var p = f.GetParameters();
                if (p.Length == 0) return f.Invoke(m, null);
                if (arg == null && p[0].ParameterType.IsValueType) arg = Activator.CreateInstance(p[0].ParameterType);
                return f.Invoke(m, new[] { arg });
            } catch (Exception e) {
                Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
                return null;
            }
        }
    }
}
