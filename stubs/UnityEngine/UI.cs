// Stand-in for Unity's UGUI: UIBehaviour, the event system's pointer, select and drag handlers and event data, Canvas, CanvasGroup, Text, InputField and layout rebuilding.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The camera only supplies the ray's starting depth here, and the screen point is used
	/// directly as world x and y; Unity casts the ray through the camera's projection when a camera
	/// is given.
	/// </summary>
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		private bool isInteractable = true;

		public bool ignoreParentGroups { get; set; }

		/// <summary>Changing it tells the UIBehaviours at and below the group.</summary>
		public bool interactable
		{
			get { return isInteractable; }
			set
			{
				if (isInteractable != value)
				{
					isInteractable = value;

					foreach (var behaviour in GetComponentsInChildren<EventSystems.UIBehaviour>())
					{
						Engine.Send(behaviour, "OnCanvasGroupChanged");
					}
				}
			}
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>Where the ray from a screen point, looking into the screen, meets the rectangle's plane.</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			var normal = rect.forward;
			var origin = new Vector3(screenPoint.x, screenPoint.y, cam ? cam.transform.position.z : 0f);
			float facing = normal.z;
			worldPoint = Vector2.zero;

			if (Mathf.Abs(facing) < 1e-6f)
			{
				return false;
			}

			worldPoint = origin + Vector3.forward * (Vector3.Dot(rect.position - origin, normal) / facing);
			return true;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnDisable()
		{
		}

		protected virtual void OnCanvasGroupChanged()
		{
		}

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left,
			Right,
			Middle
		}

		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerDrag { get; set; }
		public Camera pressEventCamera { get; set; }
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Text : EventSystems.UIBehaviour
	{
		[SerializeField]
		private string m_Text;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}
	}

	public class InputField : EventSystems.UIBehaviour
	{
		[SerializeField]
		private Text m_TextComponent;
		[SerializeField]
		private string m_Text;

		public Text textComponent
		{
			get { return m_TextComponent; }
			set { m_TextComponent = value; }
		}

		/// <summary>The field's value; its text component draws it.</summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value;

				if (m_TextComponent)
				{
					m_TextComponent.text = value;
				}
			}
		}
	}

	public abstract class LayoutGroup : EventSystems.UIBehaviour
	{
		/// <summary>Set when the layout is marked for rebuild.</summary>
		public bool isLayoutDirty { get; set; }
	}

	public static class LayoutRebuilder
	{
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
			// Unity walks up the parents to the outermost layout group and queues a rebuild. This
			// stub only flags a LayoutGroup on the rect itself.
			var group = rect.GetComponent<LayoutGroup>();

			if (group)
			{
				group.isLayoutDirty = true;
			}
		}
	}
}

namespace UnityEngine.Serialization
{
	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : System.Attribute
	{
		/// <summary>
		/// The old name is dropped here; Unity keeps it in the attribute's oldName property.
		/// </summary>
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}
