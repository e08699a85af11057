// Stand-in for Unity's Transform: a local position, rotation and scale under an optional parent,
// with the world-space properties and helpers the scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                // Only world position and rotation are restored after reparenting; localScale
                // stays as it was, so world scale changes, unlike Unity, whose parent setter keeps
                // world scale too.
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));

        public void Rotate(Vector3 eulerAngles) => Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self);
        public void Rotate(float x, float y, float z) => Rotate(x, y, z, Space.Self);

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.Euler(x, y, z);
            else
                rotation = Quaternion.Euler(x, y, z) * rotation;
        }

        public void Translate(Vector3 translation) => position += TransformDirection(translation);

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > 1e-10f)
                rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        /// <summary>Unity 4's FindChild: a child by name, or a path of names separated by '/'.</summary>
        public Transform FindChild(string name)
        {
            var current = this;
            foreach (var part in name.Split('/'))
            {
                current = current.children.Find(c => c.name == part && !c.destroyed);
                if (current == null)
                    return null;
            }
            return current;
        }
    }
}
