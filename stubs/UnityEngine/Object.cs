// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object. A destroyed
// object compares equal to null; Destroy, Instantiate and FindObjectOfType live here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string m_name = "";

        /// <summary>For a component it is its GameObject's name.</summary>
        public virtual string name { get => m_name; set => m_name = value; }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        // Identity, as instance ids compare; a destroyed object also equals null.
        public override bool Equals(object other) => other is Object o ? ReferenceEquals(this, o) : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        /// <summary>At the end of the frame, or t seconds (scaled time) later; null is ignored.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj)) Engine.QueueDestroy(obj, Time.time + Math.Max(0f, t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) Engine.DestroyNow(obj);
        }

        /// <summary>Moves the object's root into the scene that survives LoadScene.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            go.transform.root.gameObject.sceneData = Engine.ddolScene;
        }

        /// <summary>The first active one (in a loaded scene) in creation order, else null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || !Engine.InLoadedScene(go)) continue;
                if (go is T g) return g;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) return t;
            }
            return null;
        }

        /// <summary>
        /// A GameObject (or a component's GameObject) is cloned with its whole hierarchy into the
        /// active scene, the root named "&lt;name&gt;(Clone)"; Awake runs for its active behaviours.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            Engine.HoldAwake();
            try
            {
                GameObject root = CloneTree(srcRoot, null, map, pairs);
                root.name = srcRoot.name + "(Clone)";
                if (srcRoot.transform.parent != null)
                {
                    // A clone of a child keeps the original's world pose as a new root.
                    root.transform.position = srcRoot.transform.position;
                    root.transform.rotation = srcRoot.transform.rotation;
                }
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
                return (T)map[original];
            }
            finally
            {
                Engine.ReleaseAwake();
            }
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfRaw = src.activeSelf;
            if (src.transform is RectTransform) go.ReplaceTransform(new RectTransform());
            if (parent != null) go.transform.Link(parent);
            go.transform.CopyLocal(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
                pairs.Add((c, copy));
                go.Attach(copy);
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        // The engine's own bookkeeping lives in these classes; their state is copied explicitly.
        private static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) ||
            t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform);

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(all))
                    if (!f.IsNotSerialized)
                        f.SetValue(dst, CloneValue(f.FieldType, f.GetValue(src), map));
        }

        private static object CloneValue(Type type, object v, Dictionary<Object, Object> map)
        {
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                // Listeners added by code are not part of the clone, as with the engine's serializer.
                Type et = v?.GetType() ?? type;
                return et.IsAbstract ? null : Activator.CreateInstance(et, true);
            }
            if (v == null) return null;
            if (v is Object o) return Remap(o, map);
            if (v is Array a && a.Rank == 1)
            {
                var c = (Array)a.Clone();
                for (int i = 0; i < c.Length; i++)
                    if (c.GetValue(i) is Object e) c.SetValue(Remap(e, map), i);
                return c;
            }
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) c.Add(e is Object eo ? Remap(eo, map) : e);
                return c;
            }
            return v;
        }

        private static Object Remap(Object o, Dictionary<Object, Object> map) =>
            map.TryGetValue(o, out Object r) ? r : o;
    }
}
