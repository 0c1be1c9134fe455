using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// The script that watches for events on your UGUI elements can be tricky. This is because many UGUI elements have event handling themselves and you cannot have multiple <see cref="UGUIEventListener"/> on one UGUI Control.
	/// Usually you should have no problem implemeting this script on a button, the only thing to take care about is to place one <see cref="UGUIEventListener"/> on one Control and on this one only.
	/// </summary>
	[AddComponentMenu("ELBERO/UI/UGUI/UGUI: EventListener")]
	public class UGUIEventListener: UIBehaviour, 
		IPointerEnterHandler, IPointerExitHandler, 
		IPointerDownHandler, IPointerUpHandler,
		ISelectHandler, IDeselectHandler,
		IPointerClickHandler
	{
		#region --- Nested ---
		public delegate void VoidDelegate(GameObject go);
		public delegate void BoolDelegate(GameObject go, bool state);

		/// <summary>
		/// Gazed at event listener that receives a bool as parameter.
		/// The bool reflects the Pointer-In state.
		/// </summary>
		public BoolDelegate onGazedAt;
		
		/// <summary>
		/// Select event listener that receives a bool as parameter.
		/// When the UGUI Control gets selected the bool is set to true and when it loses focus the bool is set to false
		/// </summary>
		public BoolDelegate onSelect;
		
		/// <summary>
		/// Pointer press event listener that receives a bool as parameter.
		/// Pointer sends state as true when down and false when up.
		/// </summary>
		public BoolDelegate onPointerPress;

		/// <summary>
		/// OnPointerClick event listener
		/// Please be aware intended differences from UGUI's onClick event: The onClick event is only triggered if you release a click that is within the bounds of an object AND started a click on that object
		/// OnPointerClick is triggered if you release a click that is within the bounds of an object, the history of the click is not taken into account. For exampe, if your objects bounds lies at the border of a parent element (i.e. a scrollrect) onClick does not trigger if you start the click outside but release it inside the parent element
		/// </summary>
		public VoidDelegate onPointerClick;
		
		/// <summary>
		/// OnPointerDown event listener
		/// </summary>
		public VoidDelegate onPointerDown;
		
		/// <summary>
		/// OnPointerUp event listener
		/// </summary>
		public VoidDelegate onPointerUp;
		#endregion

		#region --- Public Parameter ---
		/// <summary>
		/// Is the UGUIEventListener activated and should the events be triggered as needed?
		/// </summary>
		[Tooltip("Can the Selectable be interacted with?")]
		[SerializeField]
		private bool interactable = true;
		#endregion

		#region --- Private Parameter ---
		/// <summary>
		/// Cached Groups Allow Interaction variable
		/// </summary>
		private bool groupsAllowInteraction = true;
		/// <summary>
		/// Cached Canvas Group list to allow further checking
		/// </summary>
		private readonly List<CanvasGroup> m_CanvasGroupCache = new List<CanvasGroup>();
		#endregion

		#region --- Properties ---
		/// <summary>
		/// Setting this does not raise any callback; it only gates future ones, together with the
		/// canvas group state.
		/// </summary>
		public bool Interactable
		{
			get { return interactable; }
			set { interactable = value; }
		}

		private bool IsPointerInside { get; set; }
		private bool IsPointerDown { get; set; }
		private bool HasSelection { get; set; }
		#endregion

		#region --- Monobehaviour Callbacks ---
		protected override void OnDisable()
		{
			InstantClearState();

			base.OnDisable();
		}

		/// <summary>
		/// Unity Callback - This callback triggers if the components parent group changed
		/// </summary>
		protected override void OnCanvasGroupChanged()
		{
			// Figure out if parent groups allow interaction

			var groupAllowInteraction = true;
			// Walks up from this transform; a non-interactable group blocks interaction, and a
			// group with ignoreParentGroups stops the check at that level.
			var transform = base.transform;

			while (transform != null)
			{
				transform.GetComponents(m_CanvasGroupCache);
				var shouldBreak = false;

				for (var i = 0; i < m_CanvasGroupCache.Count; i++)
				{
					if (!m_CanvasGroupCache[i].interactable)
					{
						groupAllowInteraction = false;
						shouldBreak = true;
						break;
					}
					if (m_CanvasGroupCache[i].ignoreParentGroups)
					{
						shouldBreak = true;
						break;
					}
				}

				if (shouldBreak)
				{
					break;
				}

				transform = transform.parent;
			}

			// Only update if groupsAllowInteraction actually changed
			if (groupAllowInteraction != groupsAllowInteraction)
			{
				groupsAllowInteraction = groupAllowInteraction;
			}
		}
		#endregion

		#region --- Public Methods ---
		/// <summary>
		/// Check if this UGUIEventListener is interactable, this is relevant if you disable respective UGUIEventListener conditionally, in this case should normally use the UGUIEventListener.Interactable property instead of disabling the UGUIEventListener!
		/// </summary>
		public virtual bool IsInteractable()
		{
			// Both the serialized flag and every canvas group up the tree must allow interaction.
			return groupsAllowInteraction && interactable;
		}

		/// <summary>
		/// Clear any internal state.
		/// </summary>
		protected virtual void InstantClearState()
		{
			IsPointerInside = false;
			IsPointerDown = false;
			HasSelection = false;
		}
		#endregion

		#region --- Protected Methods ---
		/// <summary>
		/// UGUIEventListener IsPressed bool
		/// </summary>
		protected bool IsPressed()
		{
			if (!IsActive())
			{
				return false;
			}

			// Pressed means the pointer is both held and inside; IsActive false gives false.
			return IsPointerInside && IsPointerDown;
		}
		#endregion

		#region --- Private Methods ---
		/// <summary>
		/// Unity Callback - On button down do this...
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			// Only the left button counts; right and middle presses neither change state nor raise
			// callbacks.
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			// State is tracked even when not interactable so IsPressed stays right when
			// interaction returns.
			IsPointerDown = true;

			// Call the right callbacks when needed and when interactable.
			if (IsInteractable())
			{
				if (onPointerDown != null) onPointerDown(gameObject);
				if (onPointerPress != null) onPointerPress(gameObject, true);
			}
		}

		/// <summary>
		/// Unity Callback - On button up do this...
		/// </summary>
		public void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			IsPointerDown = false;

			// Call the right callbacks when needed and when interactable.
			if (IsInteractable())
			{
				if (onPointerUp != null) onPointerUp(gameObject);
				if (onPointerPress != null) onPointerPress(gameObject, false);
			}
		}

		/// <summary>
		/// Unity Callback - On enter do this...
		/// </summary>
		public void OnPointerEnter(PointerEventData eventData)
		{
			IsPointerInside = true;

			// Call the right callback when needed and when interactable.
			if (IsInteractable() && onGazedAt != null) onGazedAt(gameObject, true);
		}

		/// <summary>
		/// Unity Callback - On exit do this...
		/// </summary>
		public void OnPointerExit(PointerEventData eventData)
		{
			IsPointerInside = false;

			// Call the right callback when needed and when interactable.
			if (IsInteractable() && onGazedAt != null) onGazedAt(gameObject, false);
		}

		/// <summary>
		/// Unity Callback - On selected do this...
		/// </summary>
		public void OnSelect(BaseEventData eventData)
		{
			HasSelection = true;

			// Call the right callback when needed and when interactable.
			if (IsInteractable() && onSelect != null) onSelect(gameObject, true);
		}

		/// <summary>
		/// Unity Callback - On selected end do this...
		/// </summary>
		public void OnDeselect(BaseEventData eventData)
		{
			HasSelection = false;

			// Call the right callback when needed and when interactable.
			if (IsInteractable() && onSelect != null) onSelect(gameObject, false);
		}

		/// <summary>
		/// Unity Callback - On Pointer Click do this...
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			// Call the right callback when needed and when interactable.
			if (IsInteractable() && onPointerClick != null) onPointerClick(gameObject);
		}
		#endregion

		#region --- Static Methods ---
		/// <summary>
		/// Static method that returns the UIEventListener instance
		/// </summary>
		public static UGUIEventListener Get(GameObject go)
		{
			// Adds a listener when none exists, so repeated calls on one object share a single
			// listener.
			var listener = go.GetComponent<UGUIEventListener>();

			if (listener == null)
			{
				listener = go.AddComponent<UGUIEventListener>();
			}

			return listener;
		}
		#endregion

		#region --- Pool ---
		/// <summary>
		/// Clears pointer state and handlers so a pooled object does not fire old handlers;
		/// HasSelection is left as it is.
		/// </summary>
		private void OnReturnedToPool()
		{
			// Make sure we clear the inernal state so the object can be re-used properly.
			IsPointerDown = false;
			IsPointerInside = false;

			// Remove references to the delegates otherwise they will be triggered if not re-assigned.
			onPointerClick = null;
			onPointerDown = null;
			onPointerPress = null;
			onSelect = null;
			onGazedAt = null;
			onPointerUp = null;
		}
		#endregion
	}
}
