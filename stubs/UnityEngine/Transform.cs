// Stand-in for the Unity engine: Transform (position, rotation and scale through the parent chain,
// children) and RectTransform (UI layout: anchors, pivot, sizeDelta, rect).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        private Vector3 m_localPosition;

        internal Transform() { }

        public virtual Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        /// <summary>World scale, ignoring rotation between the levels.</summary>
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            Vector3 s = localScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>Setting it keeps the world pose.</summary>
        public Transform parent { get => parentT; set => SetParent(value, true); }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null) t = t.parentT;
                return t;
            }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>worldPositionStays false keeps the local values (for a RectTransform its anchored layout).</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentT)) return;
            for (Transform t = parent; t != null; t = t.parentT)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its own child");
                    return;
                }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            SceneData scene = root.gameObject.sceneData;
            Unlink();
            if (parent == null) gameObject.sceneData = scene; // a detached object stays in its scene
            else Link(parent);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = parent == null ? ws : new Vector3(Div(ws.x, parent.lossyScale.x), Div(ws.y, parent.lossyScale.y), Div(ws.z, parent.lossyScale.z));
            }
            if (gameObject.activeInHierarchy) Engine.WakeTree(gameObject);
        }

        internal void Link(Transform parent)
        {
            parentT = parent;
            parent.children.Add(this);
        }

        internal void Unlink()
        {
            if (parentT == null) return;
            parentT.children.RemoveAll(c => ReferenceEquals(c, this));
            parentT = null;
        }

        internal virtual void CopyLocal(Transform src)
        {
            m_localPosition = src.m_localPosition;
            localRotation = src.localRotation;
            localScale = src.localScale;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentT)
                if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        /// <summary>
        /// A root always gives 0 here, unlike Unity, where a root's index is its place among its
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.FindIndex(c => ReferenceEquals(c, this));

        /// <summary>A child by name or "a/b/c" path, inactive ones too; null when missing.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>The children, as they are when the loop starts.</summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>In local space (Self).</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
    }

    /// <summary>
    /// The truth is anchoredPosition and sizeDelta (as in the engine): rect = sizeDelta plus the
    /// share of the parent rect the anchors span, around the pivot; localPosition is the anchor
    /// reference point in the parent rect plus anchoredPosition. A parent without a RectTransform
    /// counts as a zero-size rect, so a root's rect is just its sizeDelta.
    /// </summary>
    public class RectTransform : Transform
    {
        private float z;

        internal RectTransform() { }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { get; set; }

        public Rect rect
        {
            get
            {
                Vector2 ps = parentT is RectTransform p ? p.rect.size : Vector2.zero;
                float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * ps.x;
                float h = sizeDelta.y + (anchorMax.y - anchorMin.y) * ps.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        // Where anchoredPosition (0,0) puts the pivot, in the parent's local space.
        private Vector2 AnchorReference()
        {
            if (!(parentT is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            float fx = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x;
            float fy = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
            return new Vector2(r.x + r.width * fx, r.y + r.height * fy);
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 a = AnchorReference();
                return new Vector3(a.x + anchoredPosition.x, a.y + anchoredPosition.y, z);
            }
            set
            {
                Vector2 a = AnchorReference();
                anchoredPosition = new Vector2(value.x - a.x, value.y - a.y);
                z = value.z;
            }
        }

        internal override void CopyLocal(Transform src)
        {
            base.CopyLocal(src);
            if (!(src is RectTransform s)) return;
            anchorMin = s.anchorMin;
            anchorMax = s.anchorMax;
            pivot = s.pivot;
            sizeDelta = s.sizeDelta;
            anchoredPosition = s.anchoredPosition;
            z = s.z;
        }

        /// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // The array must hold at least four entries: here a null or shorter array throws,
            // while Unity logs an error and returns.
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            // The array must hold at least four entries: here a null or shorter array throws,
            // while Unity logs an error and returns.
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0);
        }
    }
}
