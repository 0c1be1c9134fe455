// Stand-in for Unity's player loop and scene loader: the host's calls (frames, input, serialized fields, screen, data path) and the messages they send.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		private static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		private static readonly HashSet<string> buttonsPressed = new HashSet<string>();

		private sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float resumeTime;
			public bool endOfFrame;
			public bool done;
		}

		/// <summary>Set once Application.Quit has been called: the host stops running frames.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, rendering, end-of-frame coroutines.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			buttonsDown.Clear();
			buttonsDown.UnionWith(buttonsPressed);
			buttonsPressed.Clear();

			var behaviours = new List<Behaviour>();

			foreach (var go in GameObject.all.ToArray())
			{
				if (go.activeInHierarchy)
				{
					behaviours.AddRange(go.GetComponents<Behaviour>());
				}
			}

			foreach (var behaviour in behaviours)
			{
				if (!behaviour.started && behaviour && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}

			ForEachEnabled(behaviours, "Update");
			StepRoutines(false);
			ForEachEnabled(behaviours, "LateUpdate");

			foreach (var go in GameObject.all.ToArray())
			{
				var renderer = go.GetComponent<Renderer>();

				if (renderer && renderer.isActiveAndEnabled)
				{
					// OnWillRenderObject goes to every object with an active, enabled renderer,
					// whether or not a camera exists, unlike Unity, which sends it only when the
					// object is visible to a camera.
					go.SendMessage("OnWillRenderObject");
				}
			}

			StepRoutines(true);
		}

		/// <summary>Presses an input button (as named in the Input Manager) for the next frame.</summary>
		public static void PressButton(string buttonName)
		{
			buttonsPressed.Add(buttonName);
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetDataPath(string path)
		{
			Application.dataPath = path;
		}

		/// <summary>Sets a serialized field by name, as the scene loader does.</summary>
		public static void SetField(object target, string fieldName, object value)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(fieldName, Members);

				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}

			throw new MissingFieldException(target.GetType().Name, fieldName);
		}

		/// <summary>Unloads the scene: every object is gone without further messages, and time and input start over.</summary>
		public static void Clear()
		{
			// Destroyed objects get no OnDisable or OnDestroy here, unlike Unity, which sends both
			// to the objects of a scene it unloads.
			foreach (var go in GameObject.all)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}

			GameObject.all.Clear();
			routines.Clear();
			buttonsDown.Clear();
			buttonsPressed.Clear();
			Time.timeScale = 1f;
			QuitRequested = false;
		}

		private static void ForEachEnabled(List<Behaviour> behaviours, string message)
		{
			foreach (var behaviour in behaviours)
			{
				if (behaviour && behaviour.isActiveAndEnabled)
				{
					Send(behaviour, message);
				}
			}
		}

		internal static void Send(Component component, string message, object value = null)
		{
			var method = FindMethod(component.GetType(), message, value != null);

			if (method != null)
			{
				// An exception thrown by any message, including Start, Update and coroutine steps,
				// leaves this call unwrapped and ends the whole frame, unlike Unity, which logs
				// the exception and goes on with the other scripts.
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}

		private static MethodInfo FindMethod(Type type, string message, bool withValue)
		{
			var key = (type, message, withValue);

			if (!methods.TryGetValue(key, out var found))
			{
				for (var t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (var method in t.GetMethods(Members))
					{
						int count = method.GetParameters().Length;

						if (method.Name == message && count <= 1 && (found == null || count == (withValue ? 1 : 0)))
						{
							found = method;
						}
					}
				}

				methods[key] = found;
			}

			return found;
		}

		internal static void Wake(Component component)
		{
			if (!component.awoken)
			{
				component.awoken = true;
				Send(component, "Awake");
			}

			if (component is Behaviour behaviour && behaviour && behaviour.isActiveAndEnabled)
			{
				Send(component, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (go.activeInHierarchy)
			{
				SetTreeActive(go, true);
			}
		}

		/// <summary>Sends Awake/OnEnable or OnDisable down a hierarchy whose activeInHierarchy just changed.</summary>
		internal static void SetTreeActive(GameObject go, bool active)
		{
			foreach (var component in go.components.ToArray())
			{
				if (go.activeInHierarchy != active)
				{
					return;
				}

				if (active)
				{
					Wake(component);
				}
				else if (component.awoken && component is Behaviour behaviour && behaviour.enabled)
				{
					Send(component, "OnDisable");
				}
			}

			foreach (var child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					SetTreeActive(child.gameObject, active);
				}
			}
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (var field in t.GetFields(Members))
				{
					bool serialized = field.IsPublic ? !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly : field.IsDefined(typeof(SerializeField), true);

					if (serialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
					{
						yield return field;
					}
				}
			}
		}

		internal static void FillSerializedDefaults(Component component)
		{
			foreach (var field in SerializedFields(component.GetType()))
			{
				var type = field.FieldType;

				if (field.GetValue(component) != null)
				{
					continue;
				}

				if (type == typeof(string))
				{
					field.SetValue(component, string.Empty);
				}
				else if (type.IsArray)
				{
					field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					// Only strings, arrays and List<T> fields are filled in, unlike Unity, which
					// also creates instances of null fields holding serializable plain classes.
					field.SetValue(component, Activator.CreateInstance(type));
				}
			}
		}

		/// <summary>Copies the serialized fields of every copied component, pointing references into the copied hierarchy at the copies.</summary>
		internal static void CopySerializedFields(Dictionary<Object, Object> map)
		{
			foreach (var pair in map)
			{
				if (pair.Key is Component original && !(original is Transform))
				{
					foreach (var field in SerializedFields(original.GetType()))
					{
						field.SetValue(pair.Value, Remap(field.GetValue(original), map));
					}
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj)
			{
				return map.TryGetValue(obj, out var copy) ? copy : obj;
			}

			if (value is Array array)
			{
				var copy = (Array)array.Clone();

				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}

				return copy;
			}

			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());

				foreach (var item in list)
				{
					copy.Add(Remap(item, map));
				}

				return copy;
			}

			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		private static void StepRoutines(bool endOfFrame)
		{
			foreach (var routine in routines.ToArray())
			{
				if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
				{
					routine.done = true;
				}
				else if (routine.frame != Time.frameCount && routine.endOfFrame == endOfFrame && Time.time >= routine.resumeTime)
				{
					Step(routine);
				}
			}

			routines.RemoveAll(r => r.done);
		}

		private static void Step(Routine routine)
		{
			routine.frame = Time.frameCount;

			if (!routine.body.MoveNext())
			{
				routine.done = true;
				return;
			}

			// A yielded IEnumerator or Coroutine just waits one frame here, like a null yield,
			// unlike Unity, which resumes the outer coroutine only after the nested one has
			// finished.
			var wait = routine.body.Current;
			routine.endOfFrame = wait is WaitForEndOfFrame;
			routine.resumeTime = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0f;

			if (routine.endOfFrame)
			{
				routine.frame = -1;
			}
		}
	}
}
