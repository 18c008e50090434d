// Stand-in for the Unity engine: Transform (hierarchy, local/world position, rotation, scale, sibling order).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        // World values: parent's world position + parent's rotation * (parent's scale * local).
        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos);
            set => localPos = parentT == null ? value : Divide(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// This is internal here, while Unity's Transform.lossyScale is a public read-only
        /// property, so game code cannot read it through this stub.
        /// </summary>
        internal Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        // Moves along the object's own axes (Space.Self).
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentT) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Link(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScl = parentT == null ? scale : Divide(scale, parentT.lossyScale);
            }
            Lifecycle.ActiveChanged(gameObject, was);
        }

        // Changes the hierarchy only; no messages.
        internal void Link(Transform parent)
        {
            parentT?.children.RemoveRef(this);
            parentT = parent;
            parentT?.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children) if (child.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, whereas Unity also reorders root objects
            // within their scene.
            if (parentT == null) return;
            List<Transform> list = parentT.children;
            list.RemoveRef(this);
            list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
        }
    }
}
