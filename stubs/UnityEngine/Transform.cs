// Stand-in for the engine (the host, not rebuilt): Transform hierarchy with local and world
// position, rotation and scale, and RectTransform's offsets.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[RuntimeOnly] Transform parentField;
		[RuntimeOnly] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentField; }
			set { SetParent(value); }
		}

		public Transform root { get { return parentField is null ? this : parentField.root; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; the engine
		/// throws its own exception instead.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 position = this.position;
			Quaternion rotation = this.rotation;
			AttachTo(newParent);
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
			}
			Host.AwakePending();
		}

		internal void AttachTo(Transform newParent)
		{
			if (!(parentField is null)) parentField.children.Remove(this);
			parentField = newParent;
			if (!(newParent is null)) newParent.children.Add(this);
		}

		/// <summary>Finds a child (active or not) by name, or by a path such as "a/b".</summary>
		public Transform FindChild(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (!child.gameObject.destroyed && child.name == part) { next = child; break; }
				if (next is null) return null;
				current = next;
			}
			return current;
		}

		public Transform Find(string path) { return FindChild(path); }

		public Vector3 lossyScale
		{
			get { return parentField is null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentField is null ? localPosition : parentField.TransformPoint(localPosition); }
			set { localPosition = parentField is null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField is null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(scale.x == 0 ? 0 : local.x / scale.x, scale.y == 0 ? 0 : local.y / scale.y, scale.z == 0 ? 0 : local.z / scale.z);
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Plain stored fields here; in the engine these are derived from the anchors, pivot and
		/// size, and setting them changes those.
		/// </summary>
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}
}
