// Stand-in for the engine (the host, not rebuilt): Animator parameters, audio sources that only
// track their playing state, materials, renderers, textures (PNG through BigGustave), cameras and
// sprites. Nothing is drawn and nothing is heard.
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
	/// <summary>Stores the parameters the scripts set, so they can be read back.</summary>
	public sealed class Animator : Behaviour
	{
		[RuntimeOnly] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[RuntimeOnly] readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		[RuntimeOnly] bool playing;

		/// <summary>True from Play until Stop or Pause; clips have no length here.</summary>
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;

		public Material(string name) { this.name = name; }

		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[RuntimeOnly] bool instanced;

		/// <summary>Reading or setting gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (!instanced && !(sharedMaterial is null)) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = false; }
		}

		public Material[] materials
		{
			get { return sharedMaterial is null ? new Material[0] : new[] { material }; }
			set { material = value.Length > 0 ? value[0] : null; }
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SkinnedMeshRenderer : Renderer { }

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public enum RenderTextureFormat { ARGB32 = 0 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		Color32[] pixels;
		readonly bool alpha;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			alpha = format != TextureFormat.RGB24;
			pixels = new Color32[width * height];
		}

		/// <summary>Replaces size and pixels with a PNG's; false when the bytes are no PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); }
			catch { return false; }
			width = png.Width;
			height = png.Height;
			pixels = new Color32[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Pixel p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color32(p.R, p.G, p.B, p.A);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder builder = PngBuilder.Create(width, height, alpha);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					builder.SetPixel(new Pixel(c.r, c.g, c.b, alpha ? c.a : (byte)255, false), x, height - 1 - y);
				}
			using (var stream = new MemoryStream())
			{
				builder.Save(stream);
				return stream.ToArray();
			}
		}

		/// <summary>Nothing is rendered, so the pixels read back are blank (black).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
		}

		public void Apply() { }
	}

	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
	}

	public sealed class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		/// <summary>Draws nothing: there is no renderer.</summary>
		public void Render() { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
		}
	}
}
