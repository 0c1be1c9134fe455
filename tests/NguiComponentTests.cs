/*
 * Checks three NGUI helpers against UIPanel settings: a clipper passing the nearest clipping
 * panel's data to a renderer's own material, an item forwarding mouse-wheel scrolls to its scroll
 * view, and a component sorting renderers above their panel.
 */
using elbeRo;
using elbeRo.UI;
using UnityEngine;
using Xunit;

public class NguiComponentTests : SceneTest
{
	[Fact]
	public void NGUIClipper_feeds_its_own_material_the_nearest_clipping_panel()
	{
		var outer = Add("Outer").AddComponent<UIPanel>();
		outer.clipping = UIDrawCall.Clipping.SoftClip;
		outer.baseClipRegion = new Vector4(100f, 50f, 200f, 100f);
		outer.clipSoftness = new Vector2(10f, 0f);
		var inner = Add("Inner", outer.gameObject).AddComponent<UIPanel>();
		var go = Add("Particles", inner.gameObject);
		go.transform.localPosition = new Vector3(10f, 20f);
		go.SetActive(false);
		var shared = new Material("Particles");
		go.AddComponent<Renderer>().sharedMaterial = shared;
		go.AddComponent<NGUIClipper>();
		go.SetActive(true);
		Engine.Frame();

		var material = go.GetComponent<Renderer>().material;
		Assert.NotSame(shared, material);
		// The inner panel doesn't clip, so the outer one is used: centre (100, 50) and size (200,
		// 100) give (-100/200, -50/100, 1/200, 1/100). Softness 10 over width 200 gives 20, and a
		// softness of 0 gives 1000.
		Assert.Equal(new Vector4(-0.5f, -0.5f, 0.005f, 0.01f), material.GetVector("_ClipRange0"));
		Assert.Equal(new Vector4(20f, 1000f, 0f, 1f), material.GetVector("_ClipArgs0"));
		// The object-to-panel matrix carries the object's offset (10, 20) in its translation
		// column.
		Assert.Equal(10f, material.GetMatrix("_Object2Panel")[0, 3]);
		Assert.Equal(20f, material.GetMatrix("_Object2Panel")[1, 3]);

		inner.clipping = UIDrawCall.Clipping.TextureMask;
		inner.baseClipRegion = new Vector4(0f, 0f, 50f, 50f);
		inner.clipTexture = new Texture2D(4, 4);
		Engine.Frame();
		Assert.Same(inner.clipTexture, material.GetTexture("_ClipTex"));
		// Now that the inner panel clips, it is the nearest: its mask texture is passed, and 1/50
		// gives 0.02.
		Assert.Equal(new Vector4(0f, 0f, 0.02f, 0.02f), material.GetVector("_ClipRange0"));

		go.SetActive(false);
		// Disabling destroys the copied material; re-enabling makes a new one from the current
		// 100-wide region, 1/100 = 0.01.
		Assert.False(material);
		inner.baseClipRegion = new Vector4(0f, 0f, 100f, 100f);
		go.SetActive(true);
		Engine.Frame();
		Assert.Equal(new Vector4(0f, 0f, 0.01f, 0.01f), go.GetComponent<Renderer>().material.GetVector("_ClipRange0"));

		var bare = Add("Bare").AddComponent<NGUIClipper>();
		Assert.False(bare.enabled);
	}

	[Fact]
	public void UIScrollScrollView_passes_the_wheel_to_the_scroll_view_above_unless_the_content_fits()
	{
		var first = Add("First").AddComponent<UIScrollView>();
		first.gameObject.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 200f, 200f);
		first.bounds = new Bounds(Vector3.zero, new Vector3(100f, 100f));
		var second = Add("Second").AddComponent<UIScrollView>();
		second.gameObject.AddComponent<UIPanel>();
		var item = Add("Item", first.gameObject);
		item.AddComponent<UIScrollScrollView>();
		Engine.Frame();

		item.SendMessage("OnScroll", 4f);
		// The content fits the 200x200 panel, but with disableDragIfFits off a wheel delta of 4
		// still moves the view by 1.
		Assert.Equal(new Vector3(0f, 1f), first.transform.localPosition);

		first.disableDragIfFits = true;
		item.SendMessage("OnScroll", 4f);
		Assert.Equal(new Vector3(0f, 1f), first.transform.localPosition);
		first.bounds = new Bounds(Vector3.zero, new Vector3(100f, 400f));
		item.SendMessage("OnScroll", 4f);
		// With disableDragIfFits on, fitting content ignores the wheel; once the content is 400
		// tall it scrolls again.
		Assert.Equal(new Vector3(0f, 2f), first.transform.localPosition);

		item.SetActive(false);
		item.transform.SetParent(second.transform);
		item.SetActive(true);
		item.SendMessage("OnScroll", -4f);
		Assert.Equal(new Vector3(0f, -1f), second.transform.localPosition);
	}

	[Fact]
	public void UIParticleSystem_sorts_its_renderers_above_the_panel()
	{
		var panel = Add("Panel").AddComponent<UIPanel>();
		panel.sortingLayerName = "UI";
		panel.sortingOrder = 10;
		var go = Add("Effect", panel.gameObject);
		go.SetActive(false);
		var own = go.AddComponent<Renderer>();
		var child = Add("Sparks", go).AddComponent<Renderer>();
		go.AddComponent<UIParticleSystem>();
		go.SetActive(true);
		Assert.Equal("UI", own.sortingLayerName);
		// Renderers, children included, take the panel's sorting layer and its order plus one.
		Assert.Equal(11, own.sortingOrder);
		Assert.Equal(11, child.sortingOrder);

		var other = Add("Other").AddComponent<UIPanel>();
		other.sortingOrder = 20;
		Engine.SetField(go.GetComponent<UIParticleSystem>(), "includeChildren", false);
		go.transform.SetParent(other.transform);
		// Reparenting alone re-sorts the own renderer to 21; with includeChildren off, the child
		// keeps 11.
		Assert.Equal(21, own.sortingOrder);
		Assert.Equal(11, child.sortingOrder);
	}
}
