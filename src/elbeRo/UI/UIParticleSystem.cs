/*
 * Moves renderers onto the sorting layer of the nearest parent UIPanel with a sorting order offset
 * above it, on Awake and whenever the parent changes.
 */
using System.Collections.Generic;

using elbeRo.Attributes;

using UnityEngine;

namespace elbeRo.UI
{
	[AddComponentMenu("elbeRo/UI/UI: ParticleSystem")]
	[ExecuteInEditMode]
	public class UIParticleSystem : CachedMonoBehaviour
	{
		[HideInInspector]
		[SerializeField]
		private bool includeChildren = true;

		[HideInInspector]
		[SerializeField]
		[Spinner(1)]
		private int offset = 1;

		[HideInInspector, SerializeField, Spinner(1)]
		private int depth;

		/// <summary>
		/// Static scratch list shared by all instances; UpdateSortingOrder clears it after each
		/// use.
		/// </summary>
		private static List<Renderer> renderers = new List<Renderer>();

		protected override void Awake()
		{
			base.Awake();
			UpdateSortingOrder();
		}

		void OnTransformParentChanged()
		{
			UpdateSortingOrder();
		}

		public void UpdateSortingOrder()
		{
			var panel = GetComponentInParent<UIPanel>();
		
			if (panel)
			{
				if (this.includeChildren)
				{
					this.GetComponentsInChildren<Renderer>(true, renderers);
				}
				else
				{
					renderers.Clear();
					var renderer = GetComponent<Renderer>();

					if (renderer)
					{
						renderers.Add(renderer);
					}
				}

				for (int i = 0, imax = renderers.Count; i < imax; ++i)
				{
					renderers[i].sortingLayerName = panel.sortingLayerName;
					// Example: a panel with sortingOrder 5 and offset 1 gives 6, drawing the
					// particles over the panel.
					renderers[i].sortingOrder = panel.sortingOrder + this.offset;
				}
			}

			renderers.Clear();
		}
	}
}
