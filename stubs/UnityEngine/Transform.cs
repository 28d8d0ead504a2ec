// Stands in for UnityEngine.Transform: parent, ordered children, local and world placement.
// Plain geometry: a world position is the parent's position plus the local position scaled by the
// parent's world scale; rotations add up as Euler angles and do not turn positions.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localEuler;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = value; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEuler); }
            set { localEuler = value.eulerAngles; }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPos;
                }
                return parentTransform.position + Scale(parentTransform.lossyScale, localPos);
            }
            set
            {
                localPos = parentTransform == null ? value : Unscale(value - parentTransform.position, parentTransform.lossyScale);
            }
        }

        public Vector3 eulerAngles
        {
            // Unity reports eulerAngles wrapped into 0 to 360 degrees; this sum is not wrapped, so
            // a parent at 350 and a child at 20 give 370.
            get { return parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler; }
            set { localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>
        /// Unity's lossyScale is public; in this stub it is internal.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Scale(parentTransform.lossyScale, localScl); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return new Matrix4x4(lossyScale); }
        }

        /// <summary>
        /// Setting it keeps the world position, rotation and scale, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        internal void SetParent(Transform value, bool worldPositionStays)
        {
            for (Transform t = value; t != null; t = t.parentTransform)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 pos = position;
            Vector3 euler = eulerAngles;
            Vector3 scale = lossyScale;
            lock (Engine.Gate)
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
                localScl = value == null ? scale : Unscale(scale, value.lossyScale);
            }
            Engine.Refresh(owner);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
            {
                return;
            }
            lock (Engine.Gate)
            {
                List<Transform> list = parentTransform.children;
                list.Remove(this);
                list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Unscale(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        internal void CopyLocal(Transform from)
        {
            localPos = from.localPos;
            localEuler = from.localEuler;
            localScl = from.localScl;
        }
    }
}
