// Stand-in of Unity's Transform: position, rotation and scale relative to the parent, the world
// values that follow from the parent chain, and the hierarchy. Setting the parent keeps the
// world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		/// <summary>
		/// Internal in this stub, while Unity's SetParent is public.
		/// </summary>
		internal void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			if ((object)_parent != null)
			{
				_parent.children.Remove(this);
			}
			_parent = p;
			if ((object)p != null)
			{
				p.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
			Engine.ActivityChanged(gameObject, was);
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		/// <summary>
		/// An index out of range makes List throw ArgumentOutOfRangeException here, while Unity
		/// throws UnityException.
		/// </summary>
		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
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

		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotations. Unity's lossyScale comes from
		/// the world matrix, so the two differ when a rotated child sits under a non-uniformly
		/// scaled parent.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? p : _parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public void Translate(float x, float y, float z)
		{
			position += TransformDirection(new Vector3(x, y, z));
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
