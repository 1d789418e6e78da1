// Stand-in for Unity's assets and Resources: text assets from src/Resources, blank placeholders as plain assets, prefabs a host or test registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}
	/// <summary>
	/// Find always returns a new shader with the name asked for, even a name no shader has; Unity
	/// returns null for an unknown shader.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; properties = new Dictionary<string, object>(source.properties); name = source.name; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (float)v : 0f; }
		public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (Texture)v : null; }
	}
	public class Texture : Object { public int width = 4, height = 4; }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D() : this(4, 4, TextureFormat.ARGB32, false) { }
		/// <summary>
		/// The format and mipmap arguments are ignored: every texture keeps one full Color per
		/// pixel, where Unity stores the data in the format asked for.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		// nothing is rendered: the screen reads as black
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
				for (int x = 0; x < (int)source.width && x + destX < width; x++) pixels[(y + destY) * width + x + destX] = Color.black;
		}
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255));
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BE(header, 0, (uint)width); BE(header, 4, (uint)height);
			header[8] = 8; header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] buf = new byte[12 + data.Length];
			BE(buf, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
			Array.Copy(data, 0, buf, 8, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= buf[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			BE(buf, 8 + data.Length, crc ^ 0xffffffff);
			s.Write(buf, 0, buf.Length);
		}
	}
	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}
	public class Cubemap : Texture { }
	public class Sprite : Object { public Texture2D texture; }
	public class AudioClip : Object { internal float m_Length; public float length { get { return m_Length; } } }
	public class Mesh : Object { }
	public class Font : Object { public void RequestCharactersInTexture(string characters) { } }
	public class Flare : Object { }
	public class RuntimeAnimatorController : Object { }
	public class GUIStyle { }
	/// <summary>
	/// Never reports a click: Button always returns false here, unlike Unity, which returns true
	/// when the button is clicked.
	/// </summary>
	public class GUI { public static bool Button(Rect position, string text) { return false; } }

	public sealed class Resources
	{
		static readonly string[] textKinds = { ".txt", ".csv", ".json", ".xml", ".bytes", ".html", ".htm", ".yaml", ".fnt" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			string key = path + "|" + systemTypeInstance.Name;
			if (Engine.resources.TryGetValue(path, out asset) || Engine.resources.TryGetValue(key, out asset))
				return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			string dir = Path.Combine(Engine.ResourcesFolder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Type type = systemTypeInstance;
			if (type == typeof(Object))
				type = textKinds.Contains(ext) ? typeof(TextAsset) : ext == ".mat" ? typeof(Material) : ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? typeof(AudioClip) : ext == ".png" || ext == ".jpg" ? typeof(Texture2D) : null;
			if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			if (type == typeof(TextAsset) && !textKinds.Contains(ext)) return null;
			// Only a text file's bytes and a WAV's length are read from the file, so a .png, a
			// .mat or a non-WAV sound gives a blank texture, a blank material or a zero-length
			// clip, where Unity loads the asset's content.
			asset = (Object)Activator.CreateInstance(type, true);
			asset.name = Path.GetFileName(path);
			if (asset is TextAsset) ((TextAsset)asset).m_Bytes = File.ReadAllBytes(file);
			if (asset is AudioClip) ((AudioClip)asset).m_Length = WavLength(file);
			Engine.resources[key] = asset;
			return asset;
		}
		/// <summary>
		/// Unloads nothing and returns an operation that is already finished, unlike Unity, which
		/// frees assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true, m_Progress = 1 }; }

		// the length of a PCM WAV placeholder (a silent clip)
		static float WavLength(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			if (b.Length < 44 || b[0] != 'R' || b[8] != 'W') return 0f;
			int byteRate = BitConverter.ToInt32(b, 28);
			for (int at = 12; at + 8 <= b.Length; at += 8 + BitConverter.ToInt32(b, at + 4))
				if (b[at] == 'd' && b[at + 1] == 'a' && b[at + 2] == 't' && b[at + 3] == 'a') return byteRate > 0 ? BitConverter.ToInt32(b, at + 4) / (float)byteRate : 0f;
			return 0f;
		}
	}
}
