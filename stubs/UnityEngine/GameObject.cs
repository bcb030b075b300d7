// Stand-in for the Unity engine: GameObject, a named node holding components (its Transform first).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Only meaningful on a root: children belong to their root's scene.
        internal SceneData sceneData;
        internal bool activeSelfRaw = true;

        public GameObject() : this("New Game Object") { }

        /// <summary>Joins the scene being built, else the active scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            sceneData = Engine.TargetScene;
            Engine.objects.Add(this);
            Attach(new Transform());
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when a tag not defined in its
        /// tag manager is set or searched for.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        public Scene scene => new Scene(transform.root.gameObject.sceneData);

        public bool activeSelf => activeSelfRaw;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.gameObject.activeSelfRaw) return false;
                return true;
            }
        }

        /// <summary>Activating wakes behaviours not yet awake; deactivating stops their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            activeSelfRaw = value;
            if (value) Engine.WakeTree(this);
            else Engine.StopCoroutinesIn(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A RectTransform replaces the Transform (keeping parent and children).</summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            CreateSerializedEvents(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                Engine.RequestAwake(mb);
            }
        }

        // The engine's serializer never leaves a public (or [SerializeField]) event null.
        private static void CreateSerializedEvents(Component c)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(all))
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
        }

        internal void ReplaceTransform(Transform nt)
        {
            Transform old = transform;
            nt.go = this;
            nt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.FindIndex(x => ReferenceEquals(x, old))] = nt;
            nt.children = old.children;
            foreach (Transform c in nt.children) c.parentT = nt;
            old.children = new List<Transform>();
            nt.localRotation = old.localRotation;
            nt.localScale = old.localScale;
            nt.localPosition = old.localPosition;
            components[0] = nt;
            old.destroyed = true;
        }

        /// <summary>The first component that is a T (class, subclass or interface), else null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// This object first (always, even if inactive), then its children depth-first; a child and
        /// its subtree are searched only while the child's own activeSelf holds.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list, false, true);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, false);
            return list.ToArray();
        }

        /// <summary>
        /// The starting object's own components are always collected here, while Unity returns
        /// nothing from an inactive object unless includeInactive is true.
        /// </summary>
        private static bool Collect<T>(GameObject go, List<T> list, bool includeInactive, bool firstOnly)
        {
            foreach (Component c in go.components)
                if (c is T t)
                {
                    list.Add(t);
                    if (firstOnly) return true;
                }
            foreach (Transform child in go.transform.children)
                if ((includeInactive || child.gameObject.activeSelfRaw) && Collect(child.gameObject, list, includeInactive, firstOnly))
                    return true;
            return false;
        }

        /// <summary>An active object in a loaded scene by name or by an "a/b/c" path ("/a" = a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool absolute = parts[0].Length == 0;
            foreach (GameObject go in Live())
                if (Matches(go.transform, parts, absolute)) return go;
            return null;
        }

        private static bool Matches(Transform t, string[] parts, bool absolute)
        {
            int first = absolute ? 1 : 0;
            for (int i = parts.Length - 1; i >= first; i--)
            {
                if (t == null || t.gameObject.name != parts[i]) return false;
                t = t.parentT;
            }
            return !absolute || t == null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Live())
                if (go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Live())
                if (go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        // Active objects of loaded scenes, in creation order.
        private static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy && Engine.InLoadedScene(go)) yield return go;
        }
    }
}
