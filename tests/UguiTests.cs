/*
 * Tests of the elbeRo UGUI helpers that call their event-handler methods directly with hand-made
 * PointerEventData, with no event system. The checks cover the event listener, sound playback,
 * drag and drop, the drag-drop root and localized labels.
 */
using System.Collections.Generic;
using elbeRo;
using elbeRo.UI.Localization;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UguiTests : SceneTest
{
	/// <summary>
	/// Makes the protected IsPressed readable from the test.
	/// </summary>
	class ProbeListener : UGUIEventListener
	{
		public bool Pressed
		{
			get { return IsPressed(); }
		}
	}

	/// <summary>
	/// LayoutGroup is abstract, so this empty subclass lets the drag test add one and read
	/// isLayoutDirty.
	/// </summary>
	class ListLayout : LayoutGroup
	{
	}

	static PointerEventData Pointer(PointerEventData.InputButton button = PointerEventData.InputButton.Left)
	{
		// Every pointer sits at (100, 50). Only the button varies, and it defaults to left.
		return new PointerEventData { button = button, position = new Vector2(100f, 50f) };
	}

	[Fact]
	public void UGUIEventListener_raises_its_events_only_while_interactable()
	{
		var group = Add("Group").AddComponent<CanvasGroup>();
		var go = Add("Button", group.gameObject);
		var listener = go.AddComponent<ProbeListener>();
		// Get returns the listener already on the object rather than adding another.
		Assert.Same(listener, UGUIEventListener.Get(go));
		var seen = new List<string>();
		listener.onPointerDown = g => seen.Add("down");
		listener.onPointerUp = g => seen.Add("up");
		listener.onPointerPress = (g, state) => seen.Add("press " + state);
		listener.onGazedAt = (g, state) => seen.Add("gaze " + state);
		listener.onSelect = (g, state) => seen.Add("select " + state);
		listener.onPointerClick = g => seen.Add("click");

		// A right-button press before the pointer enters adds nothing, since the expected log
		// starts with "gaze True".
		listener.OnPointerDown(Pointer(PointerEventData.InputButton.Right));
		listener.OnPointerEnter(Pointer());
		listener.OnPointerDown(Pointer());
		Assert.True(listener.Pressed);
		listener.OnPointerUp(Pointer());
		listener.OnPointerClick(Pointer());
		listener.OnPointerExit(Pointer());
		listener.OnSelect(Pointer());
		listener.OnDeselect(Pointer());
		// Enter gives "gaze True"; down gives "down" then "press True"; up gives "up" then "press
		// False"; then come the click, "gaze False" on exit, and the select and deselect states.
		Assert.Equal("gaze True,down,press True,up,press False,click,gaze False,select True,select False", string.Join(",", seen));

		seen.Clear();
		// Either the listener's own Interactable or a parent CanvasGroup set to non-interactable
		// blocks the click.
		listener.Interactable = false;
		listener.OnPointerClick(Pointer());
		listener.Interactable = true;
		group.interactable = false;
		listener.OnPointerClick(Pointer());
		Assert.Empty(seen);
		group.interactable = true;
		listener.OnPointerClick(Pointer());
		Assert.Equal("click", string.Join(",", seen));
		// A CanvasGroup on the button with ignoreParentGroups makes the click work despite the
		// parent group being non-interactable.
		go.AddComponent<CanvasGroup>().ignoreParentGroups = true;
		group.interactable = false;
		listener.OnPointerClick(Pointer());
		Assert.Equal("click,click", string.Join(",", seen));

		listener.OnPointerEnter(Pointer());
		listener.OnPointerDown(Pointer());
		// Disabling and re-enabling the listener clears a press that was in progress.
		listener.enabled = false;
		listener.enabled = true;
		Assert.False(listener.Pressed);

		// After the object goes back to the pool, none of the callbacks set above receive events.
		GameObjectPool.ReturnToPool(go);
		seen.Clear();
		listener.OnPointerClick(Pointer());
		listener.OnPointerEnter(Pointer());
		listener.OnSelect(Pointer());
		Assert.Empty(seen);
	}

	[Fact]
	public void UGUISound_plays_on_the_listener_event_it_names()
	{
		var click = ScriptableObject.CreateInstance<AudioObject>();
		click.clip = new AudioClip { name = "click" };
		var release = ScriptableObject.CreateInstance<AudioObject>();
		release.clip = new AudioClip { name = "release" };
		var played = new List<string>();

		// The object is built inactive so the serialized fields are set before Unity runs the
		// component's Awake and OnEnable on activation.
		UGUIEventListener Button(UGUIEventType type, AudioObject alternate)
		{
			var go = Add(type.ToString());
			go.SetActive(false);
			var sound = go.AddComponent<UGUISound>();
			Engine.SetField(sound, "eventType", type);
			Engine.SetField(sound, "sound", click);
			Engine.SetField(sound, "alternateSound", alternate);
			go.SetActive(true);
			return UGUIEventListener.Get(go);
		}

		// The click button plays only on click, not on press. The press button plays its sound on
		// press and the alternate on release. Once disabled, the click sound does not play, which
		// yields "click click release".
		var clickButton = Button(UGUIEventType.OnPointerClick, null);
		clickButton.OnPointerDown(Pointer());
		clickButton.OnPointerClick(Pointer());
		var pressButton = Button(UGUIEventType.OnPointerPress, release);
		pressButton.OnPointerDown(Pointer());
		pressButton.OnPointerUp(Pointer());
		clickButton.GetComponent<UGUISound>().enabled = false;
		clickButton.OnPointerClick(Pointer());

		// Reads the clips recorded by the first AudioSource found in the scene.
		foreach (var clip in Object.FindObjectsOfType<AudioSource>()[0].played)
		{
			played.Add(clip.name);
		}

		Assert.Equal("click click release", string.Join(" ", played));
	}

	[Fact]
	public void UGUIDragDropItem_drags_on_its_plane_and_drops_back_under_its_parent()
	{
		var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
		var list = new GameObject("List", typeof(RectTransform), typeof(ListLayout));
		list.transform.SetParent(canvas.transform);
		var go = new GameObject("Item", typeof(RectTransform), typeof(UGUIDragDropItem));
		go.transform.SetParent(list.transform);
		go.transform.position = new Vector3(0f, 0f, 5f);
		var item = go.GetComponent<UGUIDragDropItem>();
		var events = new List<string>();
		item.OnBeginDragging += (i, d) => { events.Add("begin"); i.transform.SetParent(canvas.transform); };
		item.OnDragging += (i, d) => events.Add("drag");
		item.OnEndDragging += (i, d) => events.Add("end");

		// The begin handler reparents the item to the canvas, and dragging moves it to the pointer
		// while keeping its z of 5.
		item.OnBeginDrag(Pointer());
		Assert.True(item.IsDragging && UGUIDragDropItem.IsAnyDrag);
		item.OnDrag(new PointerEventData { position = new Vector2(30f, 40f) });
		Assert.Equal(new Vector3(30f, 40f, 5f), go.transform.position);
		// Ending the drag returns the item under the list and marks the list's layout dirty.
		item.OnEndDrag(Pointer());
		Assert.False(item.IsDragging || UGUIDragDropItem.IsAnyDrag);
		Assert.Same(list.transform, go.transform.parent);
		Assert.True(list.GetComponent<ListLayout>().isLayoutDirty);
		Assert.Equal("begin drag drag end", string.Join(" ", events));

		item.OnBeginDrag(Pointer());
		// Turning IsDraggable off during a drag ends it (the last event is "end") and blocks new
		// drags.
		item.IsDraggable = false;
		Assert.False(item.IsDragging);
		item.OnBeginDrag(Pointer());
		Assert.False(item.IsDragging);
		Assert.Equal("end", events[events.Count - 1]);

		item.IsDraggable = true;
		// With clone set, beginning a drag replaces data.pointerDrag with a copy. The copy moves
		// while the original stays put, and ending the drag destroys the copy, leaving the list
		// with one child.
		Engine.SetField(item, "clone", true);
		var at = go.transform.position;
		var data = Pointer();
		data.pointerDrag = go;
		item.OnBeginDrag(data);
		var copy = data.pointerDrag;
		data.position = new Vector2(20f, 10f);
		copy.GetComponent<UGUIDragDropItem>().OnDrag(data);
		Assert.Equal(new Vector3(20f, 10f, 5f), copy.transform.position);
		Assert.Equal(at, go.transform.position);
		Assert.False(item.IsDragging);
		data.pointerDrag.GetComponent<UGUIDragDropItem>().OnEndDrag(data);
		Assert.False(copy || UGUIDragDropItem.IsAnyDrag);
		Assert.True(list.transform.childCount == 1 && go.transform.parent == list.transform);

		// An item with no parent does not start dragging.
		var loose = new GameObject("Loose", typeof(RectTransform), typeof(UGUIDragDropItem)).GetComponent<UGUIDragDropItem>();
		loose.OnBeginDrag(Pointer());
		Assert.False(loose.IsDragging);
	}

	[Fact]
	public void UGUIDragDropRoot_instance_is_the_scene_root()
	{
		// The first root stays Instance, and the second one is left alive.
		var root = Add("Root").AddComponent<UGUIDragDropRoot>();
		var second = Add("Second").AddComponent<UGUIDragDropRoot>();
		Assert.Same(root, UGUIDragDropRoot.Instance);
		Assert.True(second);
	}

	[Fact]
	public void UGUILocalizeLabel_shows_its_key_in_the_current_language()
	{
		var label = Add("Label");
		label.AddComponent<Text>().text = "Days";
		// With no key set, the label takes its key from the text already in its Text, "Days".
		label.AddComponent<UGUILocalizeLabel>();
		var field = Add("Field");
		field.SetActive(false);
		var fieldText = field.AddComponent<Text>();
		field.AddComponent<InputField>().textComponent = fieldText;
		var localize = field.AddComponent<UGUILocalizeLabel>();
		Engine.SetField(localize, "key", "{a} {b}");
		// Parameter a's value itself holds {b}, which also gets replaced, so "{a} {b}" becomes
		// "Hour! Hour".
		Engine.SetField(localize, "parameters", new[]
		{
			new UGUILocalizeLabel.UILocalizeLabelParameter { key = "a", value = "{b}!" },
			new UGUILocalizeLabel.UILocalizeLabelParameter { key = "b", value = "Hour" },
		});
		field.SetActive(true);
		Engine.Frame();

		Assert.Equal("Days", label.GetComponent<Text>().text);
		Assert.Equal("Hour! Hour", field.GetComponent<InputField>().text);

		// An inactive label ignores a language change and picks up the new language when it is
		// activated again.
		label.SetActive(false);
		Localizer.Instance.CurrentLanguage = "German";
		Assert.Equal("Days", label.GetComponent<Text>().text);
		label.SetActive(true);
		Assert.Equal("Tage", label.GetComponent<Text>().text);
		Localizer.Instance.CurrentLanguage = "English";
		Assert.Equal("Days", label.GetComponent<Text>().text);
	}
}
