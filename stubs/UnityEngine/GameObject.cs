// Stand-in for Unity's GameObject: components, activation with Awake/OnEnable/OnDisable, messages and the copy Instantiate makes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (var type in components)
			{
				if (type != typeof(RectTransform))
				{
					AddComponent(type);
				}
			}
		}

		private GameObject(string name, bool rectTransform)
		{
			this.name = name;
			transform = rectTransform ? new RectTransform() : new Transform();
			Attach(transform);
			all.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}

			bool was = activeInHierarchy;
			active = value;

			if (was != activeInHierarchy)
			{
				Engine.SetTreeActive(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.requiredType) == null)
				{
					AddComponent(require.requiredType);
				}
			}

			var component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			Engine.FillSerializedDefaults(component);

			if (activeInHierarchy)
			{
				Engine.Wake(component);
			}

			return component;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>()
		{
			foreach (var component in components)
			{
				if (component is T t)
				{
					return t;
				}
			}

			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var result = new List<T>();
			GetComponents(result);
			return result.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();

			foreach (var component in components)
			{
				if (component is T t)
				{
					results.Add(t);
				}
			}
		}

		public T GetComponentInParent<T>()
		{
			// Components on inactive objects are returned too, unlike Unity, whose
			// GetComponentInParent by default skips components on inactive GameObjects.
			for (var t = transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponent<T>();

				if (found != null)
				{
					return found;
				}
			}

			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			GetComponentsInChildren(includeInactive, result);
			return result.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			CollectInChildren(includeInactive, result);
		}

		private void CollectInChildren<T>(bool includeInactive, List<T> result)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}

			foreach (var component in components)
			{
				if (component is T t)
				{
					result.Add(t);
				}
			}

			foreach (var child in transform.children)
			{
				child.gameObject.CollectInChildren(includeInactive, result);
			}
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so a message with no receiver passes silently,
			// unlike Unity, where RequireReceiver logs an error when no component has the method.
			foreach (var component in components.ToArray())
			{
				Engine.Send(component, methodName, value);
			}
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
			{
				return;
			}

			SendMessage(methodName, value, options);

			foreach (var child in transform.children.ToArray())
			{
				child.gameObject.BroadcastMessage(methodName, value, options);
			}
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			var clone = new GameObject(name, transform is RectTransform);
			clone.active = active;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			map[this] = clone;
			map[transform] = clone.transform;

			foreach (var component in components)
			{
				if (component != transform)
				{
					var copy = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.Attach(copy);
					map[component] = copy;
				}
			}

			foreach (var child in transform.children)
			{
				child.gameObject.CloneTree(map).transform.SetParentSilently(clone.transform);
			}

			return clone;
		}

		internal void DestroyTree()
		{
			if (!this)
			{
				return;
			}

			if (activeInHierarchy)
			{
				active = false;
				Engine.SetTreeActive(this, false);
			}

			MarkDestroyed();
			transform.SetParentSilently(null);
		}

		private void MarkDestroyed()
		{
			foreach (var component in components.ToArray())
			{
				if (component.awoken)
				{
					Engine.Send(component, "OnDestroy");
				}

				component.destroyed = true;
			}

			foreach (var child in transform.children.ToArray())
			{
				child.gameObject.MarkDestroyed();
			}

			destroyed = true;
			all.Remove(this);
		}
	}
}
