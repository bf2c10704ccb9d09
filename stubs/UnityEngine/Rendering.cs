// Stand-in for the Unity engine: Camera, Renderer, Material, Shader, textures, Gizmos and GUI; nothing is drawn, the state is kept (not Unity's code).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { SolidColor = 2 }
	public enum RenderTextureFormat { ARGB32 = 0 }

	public class Camera : Behaviour
	{
		const float TanHalfFov = 0.57735026f; // a 60 degree vertical field of view
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public static Camera main =>
			Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).SelectMany(g => g.comps).OfType<Camera>().FirstOrDefault(c => c.enabled);
		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

		// A plain perspective projection from the camera's position and rotation; z is the depth in front of it.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = 2f * l.z * TanHalfFov, w = h * pixelWidth / pixelHeight;
			return new Vector3(0.5f + l.x / w, 0.5f + l.y / h, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public void CopyFrom(Camera other)
		{
			clearFlags = other.clearFlags; backgroundColor = other.backgroundColor; targetTexture = other.targetTexture;
			transform.position = other.transform.position; transform.rotation = other.transform.rotation;
		}
		public void RenderWithShader(Shader shader, string replacementTag) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		// As in Unity, the first use of material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial, this);
				return sharedMaterial;
			}
			set => sharedMaterial = value;
		}
	}

	public class LineRenderer : Renderer
	{
		internal Color startColor = Color.white, endColor = Color.white;
		internal readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Material : Object
	{
		internal Renderer owner;
		public Color color = Color.white;
		public Material(Shader shader) { name = shader != null ? shader.name : ""; }
		internal Material(Material from, Renderer owner)
		{
			this.owner = owner;
			if (from != null) { name = from.name + " (Instance)"; color = from.color; }
		}
	}

	public class Shader : Object
	{
		public bool isSupported => true;
		public static Shader Find(string name) => new Shader { name = name };
		public static void SetGlobalTexture(string name, Texture value) { }
		public static void SetGlobalVector(string name, Vector4 value) { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) =>
			new RenderTexture { width = width, height = height };
		public static void ReleaseTemporary(RenderTexture temp) => temp.destroyed = true;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class GUI
	{
		// The labels of the last OnGUI pass, for the start program to print.
		public static readonly List<string> Labels = new List<string>();
		public static void Label(Rect position, string text) => Labels.Add(text);
	}
}
