// Stand-in for the Unity engine (art, sound, animation, rendering): plain data holders; nothing is drawn or played.
using System.Collections.Generic;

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

		/// <summary>The PNG it was loaded from; null when it was not loaded from one (no pixels are held).</summary>
		public byte[] EncodeToPNG() { return png; }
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

		public static float fogStartDistance { get; set; }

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
