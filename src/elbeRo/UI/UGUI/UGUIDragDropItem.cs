using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable 0067

namespace elbeRo.UI.UGUI
{
	[AddComponentMenu("elbeRo/UI/UGUI/UGUI: DragDropItem")]
	public class UGUIDragDropItem : CachedMonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		#region Public vars
		/// <summary>
		/// Drag and Drop event listener
		/// </summary>
		public event System.Action<UGUIDragDropItem, PointerEventData> OnBeginDragging;
		public event System.Action<UGUIDragDropItem, PointerEventData> OnEndDragging;
		public event System.Action<UGUIDragDropItem, PointerEventData> OnDragging;
		#endregion

		#region Protected static vars
		/// <summary>
		/// Dragged Items
		/// </summary>
		protected static List<UGUIDragDropItem> draggedItems = new List<UGUIDragDropItem>();
		#endregion

		#region Private vars
		/// <summary>
		/// Is dragged and dropped allowed on surfaces?
		/// </summary>
		[SerializeField]
		private bool dragOnSurfaces = true;

		/// <summary>
		/// Clone this object on DRAG first
		/// </summary>
		[SerializeField]
		private bool clone;
		/// <summary>
		/// Is currently dragging
		/// </summary>
		private bool isDragging;
		/// <summary>
		/// Drag and drop items can be disabled
		/// </summary>
		private bool isDraggable = true;

		/// <summary>
		/// The parent.
		/// </summary>
		private Transform parent;

		private RectTransform draggingPlane;
		#endregion

		#region Properties
		/// <summary>
		/// Gets a value indicating whether this instance is dragging, use OnBeginDragging or OnEndDragging to determine if the drag was started or ended!
		/// </summary>
		public bool IsDragging
		{
			get { return isDragging; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is any drag currently.
		/// </summary>
		/// <value>True if this instance is any drag; otherwise, false.</value>
		public static bool IsAnyDrag
		{
			get { return draggedItems.Count > 0; }
		}

		/// <summary>
		/// Can be disabled, items are not draggable in this case
		/// </summary>
		public bool IsDraggable
		{
			get { return isDraggable; }
			set
			{
				// Turning dragging off mid-drag ends the drag first, while isDraggable is still
				// true, because OnEndDrag does nothing once it is false.
				if (!value && isDraggable != value && IsDragging)
				{
					OnEndDrag(null);
				}
				isDraggable = value;
			}
		}
		#endregion

		#region Interfaces
		/// <summary>
		/// Called if drag has been started on this element
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData)
		{
			if (isDraggable)
			{
				// With clone set, the copy is what gets dragged and this object stays where it
				// was; the copy ends its own drag and destroys itself.
				if (clone)
				{
					var clonedObject = (GameObject) Instantiate(cachedGameObject, cachedTransform.position, cachedTransform.rotation);
					clonedObject.transform.SetParent(cachedTransform.parent);

					var dragDropElement = clonedObject.GetComponent<UGUIDragDropItem>();
					dragDropElement.OnDragStartInternal(eventData);
					eventData.pointerDrag = clonedObject;
				}
				else
				{
					OnDragStartInternal(eventData);
				}
			}
		}

		/// <summary>
		/// Called on drag
		/// </summary>
		public void OnDrag(PointerEventData data)
		{
			if (isDraggable)
			{
				// Surface dragging
				if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
				{
					draggingPlane = data.pointerEnter.transform as RectTransform;
				}

				var rectTransform = GetComponent<RectTransform>();
				Vector3 globalMousePos;

				// If the pointer does not hit the plane, the item keeps its last position but the
				// drag callbacks still fire.
				if (RectTransformUtility.ScreenPointToWorldPointInRectangle(draggingPlane, data.position, data.pressEventCamera, out globalMousePos))
				{
					rectTransform.position = globalMousePos;
					rectTransform.rotation = draggingPlane.rotation;
				}

				if (OnDragging != null)
				{
					OnDragging(this, data);
				}

				OnDragInternal();
			}
		}

		/// <summary>
		/// Called when the drag ends
		/// </summary>
		public void OnEndDrag(PointerEventData eventData)
		{
			if (isDraggable)
			{
				OnStopDragInternal(eventData);
			}
		}
		#endregion

		#region Virtual methods
		protected virtual void OnDragInternal()
		{
		}
		protected virtual void OnDragStartInternal(PointerEventData data)
		{
			var parentCanvas = GetComponentInParent<Canvas>();

			// Without a parent canvas the drag never starts, so isDragging stays false and the
			// end-drag path does nothing.
			if (parentCanvas == null)
			{
				// This component should only be used in UI Mode, if never the case, we quit here!
				return;
			}

			isDragging = true;

			// Last sibling draws on top of the other children of the same parent while dragged.
			cachedTransform.SetAsLastSibling();

			if (dragOnSurfaces)
			{
				draggingPlane = transform as RectTransform;
			}
			else
			{
				draggingPlane = parentCanvas.transform as RectTransform;
			}

			// The static list is shared by all items, so IsAnyDrag is true while any item anywhere
			// is being dragged.
			if (!draggedItems.Contains(this))
			{
				draggedItems.Add(this);
			}

			parent = cachedTransform.parent;

			if (OnBeginDragging != null)
			{
				OnBeginDragging(this, data);
			}

			// Call OnDrag first time to set position immediately
			OnDrag(data);
		}
		protected virtual void OnStopDragInternal(PointerEventData eventData)
		{
			if (isDragging)
			{
				isDragging = false;

				if (draggedItems.Contains(this))
				{
					draggedItems.Remove(this);
				}

				// Parent is put back even if handlers moved the item during the drag; a drop
				// target that wants to keep it must reparent in OnEndDragging.
				cachedTransform.SetParent(parent);

				// A layout group above the old parent is rebuilt so the slot the item left or
				// returned to is laid out again.
				if (parent)
				{
					var layoutGroup = parent.GetComponentInParent<LayoutGroup>();

					if (layoutGroup)
					{
						LayoutRebuilder.MarkLayoutForRebuild(layoutGroup.GetComponent<RectTransform>());
					}
				}

				if (OnEndDragging != null)
				{
					OnEndDragging(this, eventData);
				}

				// Only the clone made in OnBeginDrag has clone set and is destroyed here, after
				// OnEndDragging has run.
				if (clone)
				{
					cachedGameObject.Destroy();
				}
			}
		}
		#endregion
	}
}
