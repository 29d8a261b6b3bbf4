// Stand-in for Unity's Transform and RectTransform (UnityEngine): own code written from the game's calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;
        Transform par;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get => lp;
            set => lp = value;
        }

        public Quaternion localRotation
        {
            get => lr;
            set => lr = value;
        }

        public Vector3 localScale
        {
            get => ls;
            set => ls = value;
        }

        public Vector3 position
        {
            get => par == null ? lp : par.TransformPoint(lp);
            set => lp = par == null ? value : par.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        /// <summary>
        /// Multiplies scales axis by axis and ignores the parent's rotation; Unity's lossyScale
        /// takes rotation into account, so the two differ under a rotated parent with unequal
        /// scales.
        /// </summary>
        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Transform parent
        {
            get => par;
            set => SetParent(value);
        }

        public Transform root => par == null ? this : par.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return par == null ? v : par.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, par))
            {
                return;
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 wsc = lossyScale;
            AttachRaw(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? wsc : new Vector3(Div(wsc.x, p.lossyScale.x), Div(wsc.y, p.lossyScale.y), Div(wsc.z, p.lossyScale.z));
            }
            Host.Refresh(gameObject);
        }

        internal void AttachRaw(Transform p)
        {
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
        }

        // Both in the object's own space, as Unity's defaults.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);

        internal virtual void CopyLocal(Transform from)
        {
            lp = from.lp;
            lr = from.lr;
            ls = from.ls;
        }

        // Takes the place of a plain Transform (AddComponent<RectTransform>, as Unity does for UI objects).
        internal void Replace(Transform old)
        {
            CopyLocal(old);
            par = old.par;
            if (par != null)
            {
                par.children[par.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (Transform child in children)
            {
                child.par = this;
            }
            gameObject.components[0] = this;
            gameObject.transform = this;
            old.destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        // No layout is run: the anchored position is the local position, the rect is sizeDelta round the pivot.
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            if (from is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
            }
        }
    }
}
