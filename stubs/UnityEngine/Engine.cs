// Stand-in for the Unity engine: the player loop the host drives (frames, messages, coroutines,
// scenes, destroys, trigger physics). Nothing here is part of the engine's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

namespace UnityEngine
{
    /// <summary>A loaded (or once loaded) scene; Scene values point at one.</summary>
    internal sealed class SceneData
    {
        public string name;
        public int buildIndex = -1;
        public bool loaded;
    }

    public static class Engine
    {
        /// <summary>Game time per frame (before timeScale).</summary>
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();

        private static readonly List<(string name, Action build)> registry = new List<(string, Action)>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        private static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pendingLoads =
            new List<(int, LoadSceneMode, AsyncOperation)>();
        internal static SceneData activeScene, ddolScene, prefabScene;
        private static SceneData buildingScene;

        private static int awakeHold;
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static Engine() => Clear();

        /// <summary>
        /// Destroys every object and scene, forgets registered scenes, pending coroutines, destroys
        /// and loads; time 0, timeScale 1, no input; Application.dataPath = dataPath (created).
        /// </summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            Clear();
            Directory.CreateDirectory(dataPath);
            Application.dataPath = dataPath;
            Application.quitRequested = false;
        }

        private static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            registry.Clear();
            loadedScenes.Clear();
            pendingLoads.Clear();
            pendingAwake.Clear();
            awakeHold = 0;
            buildingScene = null;
            activeScene = null;
            ddolScene = new SceneData { name = "DontDestroyOnLoad", loaded = true };
            prefabScene = new SceneData { name = "" };
            Time.Reset();
            Input.Reset();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        /// <summary>Its build index is the registration order (0 first).</summary>
        public static void RegisterScene(string name, Action build) => registry.Add((name, build));

        /// <summary>
        /// An object in no scene: never found, gets no messages; objects parented under it belong
        /// to it. Instantiate clones it into the active scene.
        /// </summary>
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            SceneData prev = buildingScene;
            buildingScene = prefabScene;
            try { return new GameObject(name, components); }
            finally { buildingScene = prev; }
        }

        /// <summary>Steps ceil(seconds / FrameTime) frames (real frames, also while timeScale is 0).</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n; i++) Step();
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, pending scene loads, OnTriggerStay,
        /// WaitForEndOfFrame, due destroys; then the pressed keys are released.
        /// </summary>
        public static void Step()
        {
            // Destroys asked for between frames (e.g. in an Awake while a scene was loaded) are
            // done before anything starts, as they would be at the end of that frame.
            DestroyDue();
            Time.Advance(FrameTime);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !Runnable(b)) continue;
                if (!b.awoken) TryAwake(b);
                if (b.destroyed) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Runnable(b)) Call(b, "Update");

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready()) Resume(c);

            // Scenes asked for before this frame are built late in it: a loader polling at the end
            // of the frame sees them done, and their Start runs next frame (after what it did).
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var (index, mode, op) in loads)
            {
                LoadNow(index, mode);
                op.isDone = true;
            }

            TriggerStay();

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame) Resume(c);

            DestroyDue();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
        }

        /// <summary>GetKeyDown/GetKey report the key during the next Step only.</summary>
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static void SetMouseButton(int button, bool down)
        {
            if (down) Input.mouse.Add(button);
            else Input.mouse.Remove(button);
        }

        public static void SetTouches(params Touch[] touches) => Input.touchList = (Touch[])touches.Clone();

        /// <summary>Calls the message (with arg, if it takes one) on every behaviour of go that defines it.</summary>
        public static void SendMessage(GameObject go, string message, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, message, arg);
        }

        // ---- messages ----

        private static bool Runnable(MonoBehaviour b) =>
            !b.destroyed && b.enabled && b.go.activeInHierarchy && InLoadedScene(b.go);

        internal static bool InLoadedScene(GameObject go) => go.transform.root.gameObject.sceneData.loaded;

        private static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(all))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        // With two overloads the one taking the argument wins.
                        if (found == null || m.GetParameters().Length == 1) found = m;
                    }
            messages[(type, name)] = found;
            return found;
        }

        /// <summary>An exception is logged and the frame goes on; a returned IEnumerator runs as a coroutine.</summary>
        private static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMessage(b.GetType(), name);
            if (m == null) return;
            try
            {
                if (m.ReturnType == typeof(void) && m.GetParameters().Length == 0)
                {
                    // A delegate keeps reflection frames out of a logged stack trace.
                    ((Action)m.CreateDelegate(typeof(Action), b))();
                    return;
                }
                object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
                object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator e && !b.destroyed && b.go.activeInHierarchy) StartCoroutine(b, e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void HoldAwake() => awakeHold++;

        internal static void ReleaseAwake()
        {
            if (--awakeHold > 0) return;
            while (pendingAwake.Count > 0)
            {
                var batch = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (MonoBehaviour b in batch) TryAwake(b);
            }
        }

        /// <summary>While a scene builds or a clone is made, Awake waits until it is complete.</summary>
        internal static void RequestAwake(MonoBehaviour b)
        {
            if (awakeHold > 0) pendingAwake.Add(b);
            else TryAwake(b);
        }

        private static void TryAwake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.go.activeInHierarchy || !InLoadedScene(b.go)) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        /// <summary>Wakes the behaviours of an object that became active, in hierarchy order.</summary>
        internal static void WakeTree(GameObject go)
        {
            if (!go.activeSelfRaw) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken) RequestAwake(b);
            foreach (Transform child in go.transform.children.ToArray())
                WakeTree(child.gameObject);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour b) StopCoroutines(b);
            foreach (Transform child in go.transform.children) StopCoroutinesIn(child.gameObject);
        }

        /// <summary>Runs to the next yield; a nested IEnumerator runs inside it until it ends.</summary>
        private static void Resume(Coroutine c)
        {
            c.wait = null;
            while (!c.done)
            {
                if (c.owner.destroyed)
                {
                    c.done = true;
                    return;
                }
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    c.done = true;
                    return;
                }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        // ---- destroying ----

        private static void DestroyDue()
        {
            foreach (var (obj, at) in destroyQueue.ToArray())
                if (at <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove((obj, at));
                    DestroyNow(obj);
                }
        }

        internal static void QueueDestroy(Object obj, float at) => destroyQueue.Add((obj, at));

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    go.transform.Unlink();
                    Kill(go);
                    break;
                case Transform t:
                    Debug.LogError("Destroying the Transform of '" + t.name + "' is not allowed; destroy its GameObject");
                    break;
                case Component c:
                    c.destroyed = true;
                    c.go.components.RemoveAll(x => ReferenceEquals(x, c));
                    if (c is MonoBehaviour b) StopCoroutines(b);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        // Marks the object, its children and their components destroyed (links stay as they were).
        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) StopCoroutines(b);
            }
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        // ---- scenes ----

        /// <summary>The scene new objects join: the one being built, else the active one.</summary>
        internal static SceneData TargetScene => buildingScene ?? ActiveScene;

        /// <summary>Without a loaded scene, an "Untitled" one is made, so objects always have one.</summary>
        internal static SceneData ActiveScene
        {
            get
            {
                if (activeScene == null || !activeScene.loaded)
                {
                    activeScene = loadedScenes.Count > 0 ? loadedScenes[0] : null;
                    if (activeScene == null)
                    {
                        activeScene = new SceneData { name = "Untitled", loaded = true };
                        loadedScenes.Add(activeScene);
                    }
                }
                return activeScene;
            }
        }

        internal static int SceneIndex(string name)
        {
            int i = registry.FindIndex(r => r.name == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' cannot be loaded: no scene of that name is registered");
            return i;
        }

        internal static void QueueLoad(int index, LoadSceneMode mode, AsyncOperation op) => pendingLoads.Add((index, mode, op));

        /// <summary>Single unloads every loaded scene first (DontDestroyOnLoad objects stay).</summary>
        internal static SceneData LoadNow(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (SceneData s in loadedScenes.ToArray()) Unload(s);
            var scene = new SceneData { name = registry[index].name, buildIndex = index, loaded = true };
            loadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single || activeScene == null || !activeScene.loaded) activeScene = scene;
            SceneData prev = buildingScene;
            buildingScene = scene;
            HoldAwake();
            try { registry[index].build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally
            {
                buildingScene = prev;
                ReleaseAwake();
            }
            return scene;
        }

        internal static void Unload(SceneData scene)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && go.sceneData == scene) Kill(go);
            scene.loaded = false;
            loadedScenes.Remove(scene);
            if (activeScene == scene) activeScene = loadedScenes.Count > 0 ? loadedScenes[0] : null;
        }

        // ---- trigger physics ----

        /// <summary>
        /// After the player moved: OnTriggerEnter(collider) to every behaviour of the player's
        /// object for each enabled collider of an active object (not the player's own) whose box
        /// now holds its position and did not before.
        /// </summary>
        internal static void TouchColliders(FirstPersonController player)
        {
            Vector3 pos = player.transform.position;
            var now = new List<Collider>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || !InLoadedScene(go) || go.transform.IsChildOf(player.transform)) continue;
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled && col.Holds(pos)) now.Add(col);
            }
            var before = player.touching;
            player.touching = now;
            foreach (Collider col in now)
                if (!before.Contains(col)) SendMessage(player.gameObject, "OnTriggerEnter", col);
        }

        // OnTriggerStay for each collider that still holds an active player.
        private static void TriggerStay()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!(b is FirstPersonController p) || p.destroyed || p.touching.Count == 0) continue;
                if (!p.go.activeInHierarchy || !InLoadedScene(p.go))
                {
                    p.touching.Clear();
                    continue;
                }
                Vector3 pos = p.transform.position;
                p.touching.RemoveAll(col => col.destroyed || !col.enabled || !col.go.activeInHierarchy || !col.Holds(pos));
                foreach (Collider col in p.touching.ToArray()) SendMessage(p.gameObject, "OnTriggerStay", col);
            }
        }
    }
}
