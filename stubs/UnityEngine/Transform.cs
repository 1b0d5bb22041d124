// Engine stand-in: UnityEngine.Transform, position, rotation and scale in a parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            // Unity also changes localScale so the world scale stays the same, but here only
            // position and rotation are kept and localScale is left as it was.
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
            }
            if (gameObject.activeInHierarchy)
                Host.WakeTree(gameObject);
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// This is only a setter, while Unity's localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles
        {
            set { localRot = Quaternion.Euler(value); }
        }

        /// <summary>World = parent's world position + parent's rotation x (parent's scale x local), up the chain.</summary>
        Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(scale, point);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        /// <summary>
        /// This is private in this stub, and so is TransformPoint, while Unity makes both public.
        /// </summary>
        Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = parentTransform == null ? world : parentTransform.InverseTransformPoint(world);
            Vector3 p = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }
}
