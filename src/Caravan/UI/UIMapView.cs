using UnityEngine;

namespace Caravan.UI
{
	/// <summary>
	/// The HUD's view of the world map; its scale is the map's zoom.
	/// </summary>
	[AddComponentMenu("Caravan/UI/HUD/Map View")]
	public class UIMapView : CachedMonoBehaviour
	{
	}
}
