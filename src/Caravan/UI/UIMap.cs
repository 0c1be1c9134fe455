using System.Collections;

using Caravan.Encounter;
using Caravan.UI.Dialogs;

using UnityEngine;

namespace Caravan.UI
{
	/// <summary>
	/// The world map dialog. Its view is moved so that a marker sits in the middle.
	/// </summary>
	[AddComponentMenu("Caravan/UI/Dialogs/Map")]
	public class UIMap : AbstractDialog<UIMap>
	{
		[SerializeField]
		private Transform view;

		private Coroutine centering;

		public void Show(MarkerRecord markerRecord)
		{
			this.ShowInternal(null, null);
			this.CenterOnMarker(markerRecord.Settings, false);
		}

		public override void UpdateData()
		{
		}

		/// <summary>
		/// Moves the view so that the marker's map position is in the middle, over half a second
		/// when tweened.
		/// </summary>
		public void CenterOnMarker(MarkerSettings marker, bool tween)
		{
			var target = -Vector3.Scale(marker.MapPosition, this.view.localScale);

			if (this.centering != null)
			{
				this.centering.KillCoroutine();
				this.centering = null;
			}

			if (tween)
			{
				this.centering = Coroutine.Create(this.Move(target, 0.5f));
			}
			else
			{
				this.view.localPosition = target;
			}
		}

		private IEnumerator Move(Vector3 target, float duration)
		{
			var start = this.view.localPosition;

			for (float time = 0f; time < duration; time += Time.unscaledDeltaTime)
			{
				this.view.localPosition = Vector3.Lerp(start, target, time / duration);
				yield return null;
			}

			this.view.localPosition = target;
			this.centering = null;
		}
	}
}
