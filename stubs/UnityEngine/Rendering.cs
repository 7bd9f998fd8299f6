// Stand-in for Unity's engine (UnityEngine): Camera, Renderer, Material, textures, GUI labels (nothing is drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		/// <summary>
		/// Draws nothing, where Unity renders the camera's view.
		/// </summary>
		public void Render() { }

		public static Camera main
		{
			get
			{
				return EngineHost.comps.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
			}
		}
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		[System.NonSerialized] bool own;
		// Reading material gives this renderer its own copy of the shared one, as Unity does.
		public Material material
		{
			get
			{
				if (sharedMaterial != null && !own) { sharedMaterial = new Material { renderQueue = sharedMaterial.renderQueue, name = sharedMaterial.name + " (Instance)" }; own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { w = width; h = height; }
		/// <summary>
		/// Copies no pixels, where Unity reads them from the active render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { w = width; h = height; }
	}

	public sealed class GUIStyleState { public Color textColor = new Color(0, 0, 0); }

	public sealed class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static List<string> labels = new List<string>();
		/// <summary>
		/// Only records the text; Unity draws it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}
}
