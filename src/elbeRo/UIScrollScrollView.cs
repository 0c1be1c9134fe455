using UnityEngine;

namespace elbeRo
{
	[AddComponentMenu("elbeRo/UI/Scroll ScrollView")]
	public class UIScrollScrollView : CachedMonoBehaviour
	{
		[SerializeField]
		public UIScrollView scrollView;

		/// <summary>
		/// We use this to prevent crashes in the editor because of the code situation
		/// </summary>
		private UIScrollView internalScrollView;

		private bool autoFind = false;

		private bool started = false;

		// Use this for initialization
		void Start()
		{
			started = true;
			FindScrollView();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// When re-enabled, search for a parent scroll view
			if (started)
			{
				// Searches again when it follows parents automatically or has nothing set yet.
				if (this.autoFind || (this.internalScrollView == null))
				{
					FindScrollView();
				}
			}
		}

		void FindScrollView()
		{
			// Figure out the new scroll view based on the current settings
			var scrollView = NGUITools.FindInParents<UIScrollView>(this.cachedTransform);

			// If we have a scroll view and don't search for one automatically, or the found scroll view and the set scroll view are the same, we make sure we set autoFind to true so the component doesn't loose its automatism
			if (this.scrollView == null || (this.autoFind && scrollView != this.scrollView))
			{
				this.scrollView = scrollView;
				this.autoFind = true;
			}
			else if (this.scrollView == scrollView)
			{
				this.autoFind = true;
			}

			this.internalScrollView = this.scrollView;
		}

		/// <summary>
		/// The wheel delta goes on to the scroll view only while this object is active and the
		/// content can move.
		/// </summary>
		void OnScroll(float delta)
		{
			// If a scroll view is present and the game object is active
			if (scrollView && NGUITools.GetActive(this))
			{
				// If the scroll view should not be disabled when there is nothing to scroll or there is nothing to scroll, we scroll
				if (ShouldMove(this.scrollView))
				{
					scrollView.Scroll(delta);
				}
			}
		}

		bool ShouldMove(UIScrollView scrollView)
		{
			if (!scrollView.disableDragIfFits)
			{
				return true;
			}

			var clipRect = this.scrollView.panel.finalClipRegion;
			var bounds = this.scrollView.bounds;
			// A zero clip size means no clipping, so the screen size is used as the extent.
			var horizontalExtents = clipRect.z == 0f ? Screen.width : clipRect.z * 0.5f;
			var verticalExtents = clipRect.w == 0f ? Screen.height : clipRect.w * 0.5f;

			if (this.scrollView.canMoveHorizontally)
			{
				if (bounds.min.x < clipRect.x - horizontalExtents || bounds.max.x > clipRect.x + horizontalExtents)
				{
					return this.scrollView.shouldMoveHorizontally;
				}
			}

			if (this.scrollView.canMoveVertically)
			{
				if (bounds.min.y < clipRect.y - verticalExtents || bounds.max.y > clipRect.y + verticalExtents)
				{
					return this.scrollView.shouldMoveVertically;
				}
			}

			// When disableDragIfFits is on and content fits on every movable axis, scrolling is
			// blocked.
			return false;
		}
	}
}
