// Engine stand-in: Transform (hierarchy, local/world pose) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        protected Transform() { }

        // Takes the place of another transform on the same GameObject (AddComponent<RectTransform>).
        internal void ReplaceOf(Transform old)
        {
            localPositionValue = old.localPositionValue; localRotationValue = old.localRotationValue; localScaleValue = old.localScaleValue;
            parentValue = old.parentValue;
            var list = parentValue != null ? parentValue.children : Player.roots;
            int i = list.IndexOf(old);
            if (i >= 0) list[i] = this;
            children.AddRange(old.children);
            foreach (var c in children) c.parentValue = this;
            old.children.Clear();
        }

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == (object)parentValue) return;
            for (var t = p; t != null; t = t.parentValue) if (t == (object)this) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            (parentValue != null ? parentValue.children : Player.roots).Remove(this);
            parentValue = p;
            (p != null ? p.children : Player.roots).Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Player.RefreshTree(gameObject);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Vector3 localEulerAngles { get => localRotationValue.eulerAngles; set => localRotationValue = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
            set => localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
            set => localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotationValue = localRotationValue * q;
            else rotation = q * rotation;
        }
        public void Translate(Vector3 t) => position = position + rotation * t;
        /// <summary>
        /// The result is FromToRotation from forward, so roll about the view axis is not kept;
        /// Unity's LookAt keeps the transform's up toward world up.
        /// </summary>
        public void LookAt(Vector3 target) { var d = target - position; if (d.sqrMagnitude > 0) rotation = Quaternion.FromToRotation(Vector3.forward, d); }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentValue) if (t == (object)p) return true; return false; }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        List<Transform> Siblings => parentValue != null ? parentValue.children : Player.roots;
        public int GetSiblingIndex() => Siblings.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            var s = Siblings;
            s.Remove(this);
            s.Insert(Mathf.Clamp(index, 0, s.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(Siblings.Count);
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Vector2 sizeDeltaValue = new Vector2(100, 100);
        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f), anchorMaxValue = new Vector2(0.5f, 0.5f), pivotValue = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => sizeDeltaValue; set => sizeDeltaValue = value; }
        public Vector2 anchorMin { get => anchorMinValue; set => anchorMinValue = value; }
        public Vector2 anchorMax { get => anchorMaxValue; set => anchorMaxValue = value; }
        public Vector2 pivot { get => pivotValue; set => pivotValue = value; }
        /// <summary>
        /// Unity measures anchoredPosition from the anchors; here it is always localPosition,
        /// whatever the anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        /// <summary>
        /// Anchors are ignored, so the size is always sizeDelta; Unity adds the parent rect
        /// stretched between anchorMin and anchorMax, and SetSizeWithCurrentAnchors below also
        /// writes sizeDelta directly.
        /// </summary>
        public Rect rect => new Rect(-pivotValue.x * sizeDeltaValue.x, -pivotValue.y * sizeDeltaValue.y, sizeDeltaValue.x, sizeDeltaValue.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDeltaValue.x = size; else sizeDeltaValue.y = size;
        }
    }
}
