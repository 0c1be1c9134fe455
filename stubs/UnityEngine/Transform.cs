// Stand-in for Unity's Transform and RectTransform: the hierarchy, sibling order and local/world space.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentTransform ? parentTransform.localToWorldMatrix * local : local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var s = localScale;
				var inverse = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f / s.x, 1f / s.y, 1f / s.z))
					* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one)
					* Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
				return parentTransform ? inverse * parentTransform.worldToLocalMatrix : inverse;
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return localToWorldMatrix.MultiplyPoint3x4(point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return worldToLocalMatrix.MultiplyPoint3x4(point);
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (newParent == parentTransform)
			{
				return;
			}

			var worldPosition = position;
			var worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			SetParentSilently(newParent);

			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}

			if (wasActive != gameObject.activeInHierarchy)
			{
				Engine.SetTreeActive(gameObject, !wasActive);
			}

			if (gameObject.activeInHierarchy)
			{
				gameObject.BroadcastMessage("OnTransformParentChanged");
			}
		}

		internal void SetParentSilently(Transform newParent)
		{
			if (parentTransform)
			{
				parentTransform.children.Remove(this);
			}

			parentTransform = newParent;

			if (newParent)
			{
				newParent.children.Add(this);
			}
		}

		public int GetSiblingIndex()
		{
			// A root transform reports index 0 here, and SetSiblingIndex leaves it where it is,
			// unlike Unity, which gives and changes its place among the scene's root objects.
			return parentTransform ? parentTransform.children.IndexOf(this) : 0;
		}

		public void SetSiblingIndex(int index)
		{
			if (parentTransform)
			{
				var siblings = parentTransform.children;
				siblings.Remove(this);
				siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
			}
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}
	}

	public class RectTransform : Transform
	{
	}
}
