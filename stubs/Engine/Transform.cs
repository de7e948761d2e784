// Stand-in for Unity's Transform and RectTransform: the parent/child tree with local and world
// position, rotation and scale, Find by path, and the rect of UI objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform m_parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            if (this is RectTransform to && other is RectTransform from)
            {
                to.sizeDelta = from.sizeDelta;
                to.anchoredPosition = from.anchoredPosition;
            }
            if (other.m_parent != null && m_parent == null && other.gameObject == gameObject)
            {
                m_parent = other.m_parent;
                m_parent.children[m_parent.children.IndexOf(other)] = this;
                children = other.children;
                foreach (Transform c in children)
                    c.m_parent = this;
            }
        }

        public Transform parent { get { return m_parent; } }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == m_parent)
                return;
            Vector3 world = position;
            Quaternion worldRot = rotation;
            bool before = gameObject.activeInHierarchy;
            if (m_parent != null)
                m_parent.children.Remove(this);
            m_parent = p;
            if (p != null)
                p.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRot;
            }
            if (before != gameObject.activeInHierarchy)
                EngineLoop.ActivationChanged(gameObject, gameObject.activeInHierarchy);
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Finds a child by name, or a descendant by a path "a/b", inactive ones included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            // Scales by lossyScale and then rotates, which matches Unity's full matrix only while
            // no rotated child sits under a non-uniformly scaled parent, where Unity's result can
            // be skewed.
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
                rotation = Quaternion.LookRotation(dir);
        }
    }

    public enum Space { World, Self }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// A plain field here, unrelated to sizeDelta or anchoredPosition; in Unity offsetMax is
        /// derived from both and writes back to them.
        /// </summary>
        public Vector2 offsetMax;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Centred on the pivot and sized by sizeDelta alone, which matches Unity only when the
        /// anchors coincide and the pivot is (0.5, 0.5); Unity also takes the anchors and the pivot
        /// into account.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
