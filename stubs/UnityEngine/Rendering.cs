// Stand-in for Unity's engine (UnityEngine): Camera, Renderer, Material, Shader, textures, GUI labels (nothing is drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f, depth;
		public RenderTexture targetTexture;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public void Render() { }

		public static Camera main
		{
			get
			{
				return EngineHost.comps.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
			}
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue; mainTexture = source.mainTexture; color = source.color; name = source.name;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public int sortingOrder;
		[System.NonSerialized] bool own;
		// Reading material gives this renderer its own copy of the shared one, as Unity does.
		public Material material
		{
			get
			{
				if (sharedMaterial != null && !own) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
		public Material[] sharedMaterials { get { return sharedMaterial == null ? new Material[0] : new[] { sharedMaterial }; } set { sharedMaterial = value.FirstOrDefault(); } }
		public Material[] materials { get { Material m = material; return m == null ? new Material[0] : new[] { m }; } set { material = value.FirstOrDefault(); } }
	}

	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } set { w = value; } }
		public int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;
		public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}

	public sealed class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

	public sealed class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static List<string> labels = new List<string>();
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}
}
