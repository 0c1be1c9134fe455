// Stand-in for Unity's renderer parts (Renderer, Material, Shader, Camera, textures, Animation, ParticleSystem): plain holders of what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		private Material instance;

		public Material sharedMaterial { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instance && sharedMaterial)
				{
					instance = new Material(sharedMaterial);
					sharedMaterial = instance;
				}

				return instance;
			}
		}
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				// Any active camera may be returned, unlike Unity, which returns the first enabled
				// camera tagged MainCamera.
				var cameras = FindObjectsOfType<Camera>();
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}
	}

	public class ParticleSystem : Component
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<int, object> properties = new Dictionary<int, object>();

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			properties = new Dictionary<int, object>(source.properties);
		}

		public Material(string name)
		{
			this.name = name;
		}

		public void SetVector(int nameID, Vector4 value) { properties[nameID] = value; }
		public void SetMatrix(int nameID, Matrix4x4 value) { properties[nameID] = value; }
		public void SetTexture(string propertyName, Texture value) { properties[Shader.PropertyToID(propertyName)] = value; }
		public Vector4 GetVector(string propertyName) { return (Vector4)Get(propertyName); }
		public Matrix4x4 GetMatrix(string propertyName) { return (Matrix4x4)Get(propertyName); }
		public Texture GetTexture(string propertyName) { return (Texture)Get(propertyName); }

		private object Get(string propertyName)
		{
			properties.TryGetValue(Shader.PropertyToID(propertyName), out var value);
			return value;
		}
	}

	public static class Shader
	{
		private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out var id))
			{
				ids[name] = id = ids.Count + 1;
			}

			return id;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Nothing is rendered here, so there are no pixels to read.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		/// <summary>Nothing is rendered here, so there is no image to encode.</summary>
		public byte[] EncodeToPNG()
		{
			return new byte[0];
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture GetTemporary(int width, int height)
		{
			return new RenderTexture { width = width, height = height };
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			DestroyImmediate(temp);
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			// Play always succeeds and isPlaying never goes back to false, unlike Unity, which
			// returns false when there is no default clip and stops playing when the clip ends.
			isPlaying = true;
			return true;
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}
}
