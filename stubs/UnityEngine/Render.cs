// Stand-in for the Unity engine (not Unity): rendering, sound, effects and editor attributes.
// Each keeps what the scripts, the host or the tests read back, and draws or plays nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }

		/// <summary>A real PNG of the texture's blank (black) pixels.</summary>
		public byte[] EncodeToPNG ()
		{
			var raw = new MemoryStream ();
			using (var z = new ZLibStream (raw, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++) z.Write (new byte[1 + width * 3], 0, 1 + width * 3);
			var png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk (png, "IHDR", Big (width).Concat (Big (height)).Concat (new byte[] { 8, 2, 0, 0, 0 }).ToArray ());
			Chunk (png, "IDAT", raw.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}
		static byte[] Big (int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void Chunk (Stream s, string type, byte[] data)
		{
			byte[] body = type.Select (ch => (byte)ch).Concat (data).ToArray ();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			s.Write (Big (data.Length), 0, 4);
			s.Write (body, 0, body.Length);
			s.Write (Big ((int)~crc), 0, 4);
		}
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material (string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		/// <summary>
		/// Both names share one field here, whereas Unity's material getter hands back a
		/// per-renderer copy of the shared material.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Changes nothing here; Unity switches to the quality level at that index.
		/// </summary>
		public static void SetQualityLevel (int index) { }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool enableEmission = true;
		float playedAt = Time.time;
		public void Play (bool withChildren)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem> () : new[] { this }) p.playedAt = Time.time;
		}
		public bool IsAlive (bool withChildren)
		{
			return (withChildren ? GetComponentsInChildren<ParticleSystem> () : new[] { this }).Any (p => Time.time < p.playedAt + p.duration);
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>Not Unity: the clip last played, to read back.</summary>
		public string lastPlayed;
		public bool Play (string animation) { lastPlayed = animation; return true; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called, whereas Unity clears it once a non-looping
		/// clip ends by itself.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>Not Unity: the lines drawn, to read back.</summary>
		public static readonly List<Vector3[]> Lines = new List<Vector3[]> ();
		public static void DrawLine (Vector3 from, Vector3 to) { Lines.Add (new[] { from, to }); }
		public static void DrawWireSphere (Vector3 center, float radius) { }
	}

	public class WWWForm
	{
		public readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]> ();
		public void AddBinaryData (string fieldName, byte[] contents, string fileName) { data [fieldName] = contents; }
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute (string tooltip) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu (string itemName) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
