// Stand-in for the Unity engine (art, sound, animation, rendering): plain data holders; nothing is drawn or played.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }

		public int height { get; internal set; }
	}

	public enum TextureFormat { DXT5 = 12 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		byte[] png;

		/// <summary>Takes PNG data (its size from the header); other data is refused. No pixels are decoded.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			png = data;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}

		/// <summary>The PNG it was loaded from, else a blank (transparent) PNG of its size.</summary>
		public byte[] EncodeToPNG()
		{
			if (png != null) return png;
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + 4 * width], 0, 1 + 4 * width);
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(o, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
			Chunk(o, "IDAT", pixels.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		static void Chunk(Stream o, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = crc >> 1 ^ 0xEDB88320 & (uint)-(int)(crc & 1);
			}
			o.Write(BigEndian(data.Length));
			o.Write(body);
			o.Write(BigEndian((int)~crc));
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}

		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		public bool packed { get { return false; } }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material instance;
		[SerializeField] bool m_Enabled = true;

		/// <summary>Each renderer has its own material, as Unity's material property gives.</summary>
		public Material material { get { return instance ?? (instance = new Material()); } }

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		[field: SerializeField] public Sprite sprite { get; set; }
	}

	public class TextMesh : Component
	{
		[field: SerializeField] public string text { get; set; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		[field: SerializeField] public float speed { get; set; } = 1f;

		[field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void Play(string stateName) { }

		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public class AudioSource : Behaviour
	{
		[field: SerializeField] public bool loop { get; set; }

		[field: SerializeField] public float volume { get; set; } = 1f;

		[field: SerializeField] public bool mute { get; set; }

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour { }

	public class Canvas : Behaviour { }

	public static class RenderSettings
	{
		public static Color ambientSkyColor { get; set; }

		public static Color ambientEquatorColor { get; set; }

		public static Color ambientGroundColor { get; set; }

		public static Color fogColor { get; set; }

		public static float fogDensity { get; set; }

		public static float fogEndDistance { get; set; }
	}

	/// <summary>Nothing is laid out here, so there are no lines.</summary>
	public class TextGenerator
	{
		public IList<UILineInfo> lines { get { return new UILineInfo[0]; } }
	}

	public struct UILineInfo
	{
		public int startCharIdx;
	}
}
