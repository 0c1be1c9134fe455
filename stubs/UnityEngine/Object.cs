// Stand-in for Unity's UnityEngine.Object: names, fake-null truthiness, Destroy, Instantiate and FindObjectsOfType.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}

			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object obj ? this == obj : other == null && !this;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			// The object is destroyed at once, with OnDestroy sent right away, unlike Unity, which
			// defers Destroy until after the current Update loop.
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
		{
			if (obj is GameObject go)
			{
				go.DestroyTree();
			}
			else if (obj is Component component)
			{
				component.DestroyComponent();
			}
			else if (obj)
			{
				obj.destroyed = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			var source = original is Component component ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var clone = source.CloneTree(map);
			clone.name = source.name + "(Clone)";
			clone.transform.SetParentSilently(parent);
			Engine.CopySerializedFields(map);
			Engine.Activate(clone);
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clone = Instantiate(original, null);
			var transform = clone is Component component ? component.transform : ((GameObject)clone).transform;
			transform.position = position;
			transform.rotation = rotation;
			return clone;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			var found = new List<T>();

			foreach (var go in GameObject.all.ToArray())
			{
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}

				if (go is T t)
				{
					found.Add(t);
				}

				foreach (var component in go.components)
				{
					if (component is T c)
					{
						found.Add(c);
					}
				}
			}

			return found.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T { name = typeof(T).Name };
		}
	}
}
