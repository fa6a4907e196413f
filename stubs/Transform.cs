// Stand-in for Unity's Transform and RectTransform (UnityEngine): a hierarchy of local positions,
// rotations and scales, with the point transforms between world and local space.
// Written for this project from what its scripts call; it is not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        [SerializeField] private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public Vector3 position
        {
            get => _parent is null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent is null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var inParent = _parent is null ? point : _parent.InverseTransformPoint(point);
            var unrotated = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(unrotated.x / _localScale.x, unrotated.y / _localScale.y, unrotated.z / _localScale.z);
        }

        /// <summary>
        /// Keeps only position and rotation when worldPositionStays is true, unlike Unity, which
        /// also changes localScale to keep the world scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            _parent?.Children.Remove(this);
            _parent = newParent;
            newParent?.Children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax = Vector2.one;
    }
}
