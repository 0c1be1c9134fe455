/*
 * Moves the object's local position toward the pointer. The last UI event position is turned into
 * an offset from the screen center, clamped to -1..1 and scaled by parallaxStrength. That offset
 * is eased over frames and added to the resting position.
 */
using UnityEngine;

namespace Caravan.UI
{
	[AddComponentMenu("Caravan/UI/Parallax With Mouse")]
	public class ParallaxWithMouse : CachedMonoBehaviour
	{
		#region Properties

		Vector2 StartPosition
		{
			get
			{
				// The resting position is read once, on first access, and then reused, so the
				// offsets added later never shift the base.
				startPosition = startPosition ?? transform.localPosition;
				return startPosition.Value;
			}
		}

		#endregion

		#region Methods

		protected override void OnEnable()
		{
			// A factor of 1 makes Lerp jump straight to the target, so the object starts in place
			// with no easing.
			UpdateParallax(1.0f);
		}

		void Update()
		{
			UpdateParallax(Time.unscaledDeltaTime * 5.0f);
		}

		void UpdateParallax(float delta)
		{
			var mousePosition = UICamera.lastEventPosition;
			float center_x = Screen.width * 0.5f;
			float center_y = Screen.height * 0.5f;

			if (range < 0.1f) range = 0.1f;
			// On a 1920-wide screen with range 0.5, a pointer at x = 1440 gives (1440 - 960) / 960
			// / 0.5 = 1, so full strength is already reached halfway to the edge.
			float factor_x = Mathf.Clamp((mousePosition.x - center_x) / center_x / range, -1.0f, 1.0f);
			float factor_y = Mathf.Clamp((mousePosition.y - center_y) / center_y / range, -1.0f, 1.0f);

			localPosition = Vector3.Lerp(localPosition, new Vector2(factor_x * parallaxStrength.x, factor_y * parallaxStrength.y), delta);
			cachedTransform.localPosition = StartPosition + localPosition;
		}

		#endregion

		#region Fields

		[SerializeField]
		Vector2 parallaxStrength = Vector2.zero;
		[SerializeField]
		float range = 1.0f;

		Vector2? startPosition = null;
		Vector2 localPosition = Vector2.zero;

		#endregion
	}
}
