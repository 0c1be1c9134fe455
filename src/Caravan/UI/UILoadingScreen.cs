using UnityEngine;

namespace Caravan.UI
{
	/// <summary>
	/// Covers the screen while the game loads behind it.
	/// </summary>
	[AddComponentMenu("Caravan/UI/Loading Screen")]
	public class UILoadingScreen : MonoBehaviourSingleton<UILoadingScreen>
	{
		/// <summary>
		/// Shows the loading screen, then runs onShown behind it.
		/// </summary>
		public void Show(System.Action onShown)
		{
			NGUITools.SetActive(this.cachedGameObject, true);

			if (onShown != null)
			{
				onShown();
			}
		}

		public void Hide()
		{
			NGUITools.SetActive(this.cachedGameObject, false);
		}
	}
}
