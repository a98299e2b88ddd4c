// Stand-in for the Unity engine: Transform and RectTransform, with a real parent chain, world
// position, rotation (set by LookAt) and scale.
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;
        private Numerics.Quaternion _localRotation = Numerics.Quaternion.Identity;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return _children.Count; } }

        internal IReadOnlyList<Transform> Children { get { return _children; } }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public Vector3 position
        {
            get { return TransformPoint(Vector3.zero); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = WorldMatrix;
            _parent?._children.Remove(this);
            _parent = newParent;
            _parent?._children.Add(this);
            if (!worldPositionStays)
                return;
            if (_parent != null)
            {
                Numerics.Matrix4x4.Invert(_parent.WorldMatrix, out var inverse);
                world *= inverse;
            }
            Numerics.Matrix4x4.Decompose(world, out var scale, out var rotation, out var translation);
            localScale = Vector3.From(scale);
            _localRotation = rotation;
            localPosition = Vector3.From(translation);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return Vector3.From(Numerics.Vector3.Transform(point.ToNumerics(), WorldMatrix));
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Numerics.Matrix4x4.Invert(WorldMatrix, out var inverse);
            return Vector3.From(Numerics.Vector3.Transform(point.ToNumerics(), inverse));
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        /// <summary>Turns the forward axis (z) towards the point, keeping the y axis up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            var forward = Numerics.Vector3.Normalize((worldPosition - position).ToNumerics());
            if (float.IsNaN(forward.X))
                return;
            var up = Numerics.Vector3.UnitY;
            if (System.Math.Abs(Numerics.Vector3.Dot(forward, up)) > 0.9999f)
                up = Numerics.Vector3.UnitZ;
            var right = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(up, forward));
            up = Numerics.Vector3.Cross(forward, right);
            var basis = new Numerics.Matrix4x4(
                right.X, right.Y, right.Z, 0,
                up.X, up.Y, up.Z, 0,
                forward.X, forward.Y, forward.Z, 0,
                0, 0, 0, 1);
            var world = Numerics.Quaternion.CreateFromRotationMatrix(basis);
            _localRotation = _parent == null
                ? world
                : Numerics.Quaternion.Concatenate(world, Numerics.Quaternion.Inverse(_parent.WorldRotation));
        }

        internal void CopyLocalFrom(Transform original)
        {
            localPosition = original.localPosition;
            localScale = original.localScale;
            _localRotation = original._localRotation;
        }

        private Numerics.Quaternion WorldRotation
        {
            get
            {
                return _parent == null
                    ? _localRotation
                    : Numerics.Quaternion.Concatenate(_localRotation, _parent.WorldRotation);
            }
        }

        private Numerics.Matrix4x4 WorldMatrix
        {
            get
            {
                var local = Numerics.Matrix4x4.CreateScale(localScale.ToNumerics()) *
                            Numerics.Matrix4x4.CreateFromQuaternion(_localRotation) *
                            Numerics.Matrix4x4.CreateTranslation(localPosition.ToNumerics());
                return _parent == null ? local : local * _parent.WorldMatrix;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
