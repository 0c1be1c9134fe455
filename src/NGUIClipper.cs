/*
 * Lets a non-NGUI renderer, such as a particle system, be clipped by its enclosing NGUI panel. On
 * enable it swaps in a per-object copy of the material. Before each render it writes the panel's
 * clip range, softness and object-to-panel matrix into that copy's shader properties; for a
 * texture mask it passes the clip texture instead. Disabling restores the shared material and
 * destroys the copy.
 */
using UnityEngine;

public class NGUIClipper : MonoBehaviour
{
	#region Properties

	Material SharedMaterial
	{
		get { return (Renderer) ? Renderer.sharedMaterial : null; }
	}

	Renderer Renderer
	{
		get
		{
			var particles = GetComponent<ParticleSystem>();
			return (GetComponent<Renderer>() ?? (particles ? particles.GetComponent<Renderer>() : null));
		}
	}

	#endregion

	#region Unity Event Functions

	void OnEnable()
	{
		// Get dynamic material instance
		if (Renderer) {
			// Reading .material makes a per-object copy so clip values don't leak to others
			// sharing the material; OnDisable gives the renderer its shared material back and
			// destroys the copy.
			sharedMat = SharedMaterial;
			dynamicMat = Renderer.material;
		} else {
			// With no renderer there is nothing to clip, so the component switches itself off.
			enabled = false;
		}

		panel = GetComponentInParent<UIPanel>();

		// The shader property IDs are cached in static fields; each enable stores the same values
		// again.
		ClipRangeId = Shader.PropertyToID("_ClipRange0");
		ClipArgsId = Shader.PropertyToID("_ClipArgs0");
		Object2PanelId = Shader.PropertyToID("_Object2Panel");
	}

	void OnDisable()
	{
		// Destroy the dynamic material
		if (dynamicMat) {
			Renderer.sharedMaterial = sharedMat;
			ELBEROTools.DestroyImmediate(dynamicMat, false);
			dynamicMat = null;
		}
	}

	void OnWillRenderObject()
	{
		if (dynamicMat != null && panel != null) {
			var curPanel = panel;
			if (curPanel.clipping == UIDrawCall.Clipping.TextureMask) {
				var cr = panel.drawCallClipRange;
				var soft = panel.clipSoftness;
				var clipSoftness = new Vector2(1000.0f, 1000.0f);

				if (soft.x > 0.0f) {
					clipSoftness.x = cr.z / soft.x;
				}

				if (soft.y > 0.0f) {
					clipSoftness.y = cr.w / soft.y;
				}

				// The range is stored as an offset and an inverse size so a position can be scaled
				// with one multiply-add. For example, cr = (0, 0, 100, 50) gives (0, 0, 0.01,
				// 0.02).
				dynamicMat.SetVector(ClipRangeId, new Vector4(-cr.x / cr.z, -cr.y / cr.w, 1.0f / cr.z, 1.0f / cr.w));
				dynamicMat.SetTexture("_ClipTex", curPanel.clipTexture);
			} else {
				// Walks up to the nearest ancestor panel that clips. If none clips, the material
				// keeps the values it already had.
				while (curPanel != null) {
					if (curPanel.hasClipping) {
						var cr = curPanel.drawCallClipRange;
						var v = curPanel.cachedTransform.worldToLocalMatrix * transform.localToWorldMatrix;
						SetClipping(cr, curPanel.clipSoftness, v);
						break;
					}
					curPanel = curPanel.parentPanel;
				}				
			}
		}
	}

	#endregion

	void SetClipping(Vector4 cr, Vector2 soft, Matrix4x4 object2panel)
	{
		// Softness is the clip size divided by the softness; cr.z = 100 with soft.x = 10 gives 10.
		// A softness of zero leaves the value at 1000.
		var clipSoftness = new Vector2(1000.0f, 1000.0f);

		if (soft.x > 0.0f) {
			clipSoftness.x = cr.z / soft.x;
		}

		if (soft.y > 0.0f) {
			clipSoftness.y = cr.w / soft.y;
		}

		dynamicMat.SetVector(ClipRangeId, new Vector4(-cr.x / cr.z, -cr.y / cr.w, 1.0f / cr.z, 1.0f / cr.w));
		dynamicMat.SetVector(ClipArgsId, new Vector4(clipSoftness.x, clipSoftness.y, 0.0f, 1.0f));
		dynamicMat.SetMatrix(Object2PanelId, object2panel);
	}

	#region Fields

	Material dynamicMat;
	Material sharedMat;
	UIPanel panel;

	static int ClipRangeId;
	static int ClipArgsId;
	static int Object2PanelId;

	#endregion
}
