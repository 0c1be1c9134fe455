using System;
using System.Collections.Generic;

using UnityEngine;

namespace elbeRo.Rendering
{
	/// <summary>
	/// A line through its points, in its local space, coloured point by point: in Color, or by
	/// ColorCallback from each point's t (0 to 1 along the line) when that is set.
	/// </summary>
	public class SplineRenderer : MonoBehaviour
	{
		[SerializeField]
		private List<Vector3> points = new List<Vector3>();

		private Color color = Color.white;
		private Color[] pointColors = new Color[0];

		public Color Color
		{
			get { return this.color; }
			set
			{
				this.color = value;
				this.SetVerticesDirty();
			}
		}

		public Func<float, Color> ColorCallback { get; set; }

		public List<Vector3> Points
		{
			get { return this.points; }
		}

		public Color[] PointColors
		{
			get { return this.pointColors; }
		}

		/// <summary>
		/// The point at t of the line's length.
		/// </summary>
		public Vector3 GetPointOnPath(float t)
		{
			float distance = Mathf.Clamp01(t) * this.GetLength(this.points.Count - 1);

			for (int i = 1; i < this.points.Count; i++)
			{
				float segment = (this.points[i] - this.points[i - 1]).magnitude;

				if (distance <= segment || i == this.points.Count - 1)
				{
					return Vector3.Lerp(this.points[i - 1], this.points[i], segment > 0f ? distance / segment : 0f);
				}

				distance -= segment;
			}

			return this.points.Count > 0 ? this.points[0] : Vector3.zero;
		}

		/// <summary>
		/// Works the point colours out again.
		/// </summary>
		public void SetVerticesDirty()
		{
			float length = this.GetLength(this.points.Count - 1);
			this.pointColors = new Color[this.points.Count];

			for (int i = 0; i < this.points.Count; i++)
			{
				this.pointColors[i] = this.ColorCallback == null ? this.color : this.ColorCallback(length > 0f ? this.GetLength(i) / length : 0f);
			}
		}

		private float GetLength(int toPoint)
		{
			float length = 0f;

			for (int i = 1; i <= toPoint; i++)
			{
				length += (this.points[i] - this.points[i - 1]).magnitude;
			}

			return length;
		}
	}
}
