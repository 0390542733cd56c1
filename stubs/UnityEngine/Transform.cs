// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    // World position = parent's position + parent's rotation * (parent's lossy scale * localPosition).
    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                var local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
                var s = m_Parent.lossyScale;
                m_LocalPosition = new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
            }
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent || m_Destroyed) return;
            for (var p = parent; p != null; p = p.m_Parent) if (p == this) return; // no cycles
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                if (parent != null)
                {
                    var ps = parent.lossyScale;
                    m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                }
                else m_LocalScale = scale;
            }
            if (gameObject != null) EngineCore.RefreshActivation(gameObject);
        }

        // Finds a child (active or not) by name, or by an "A/B" path.
        public Transform Find(string n)
        {
            if (n == null) return null;
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (var c in t.m_Children) if (c.name == part && !c.m_Destroyed) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        [System.Obsolete("FindChild has been deprecated. Use Find instead.")]
        public Transform FindChild(string n) => Find(n);

        public IEnumerator GetEnumerator() => new List<Transform>(m_Children).GetEnumerator();
    }

    public sealed partial class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The anchored position here is just the local x and y. Unity measures it from the anchor
        /// reference point, so the two agree only when that point coincides with the parent's
        /// pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        /// <summary>
        /// The rect comes from sizeDelta alone, placed around the pivot: 100 by 100 with pivot
        /// (0.5, 0.5) gives x -50, y -50, width 100, height 100. Unity also adds the parent's size
        /// times the anchor spread, so stretched anchors make its rect larger.
        /// </summary>
        public Rect rect => new Rect(-m_SizeDelta.x * m_Pivot.x, -m_SizeDelta.y * m_Pivot.y, m_SizeDelta.x, m_SizeDelta.y);

        // Corners in world space: bottom-left, top-left, top-right, bottom-right.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) { Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements."); return; }
            var r = rect; var p = position; var s = lossyScale; var q = rotation;
            fourCornersArray[0] = p + q * Vector3.Scale(s, new Vector3(r.x, r.y, 0));
            fourCornersArray[1] = p + q * Vector3.Scale(s, new Vector3(r.x, r.y + r.height, 0));
            fourCornersArray[2] = p + q * Vector3.Scale(s, new Vector3(r.x + r.width, r.y + r.height, 0));
            fourCornersArray[3] = p + q * Vector3.Scale(s, new Vector3(r.x + r.width, r.y, 0));
        }
    }
}
