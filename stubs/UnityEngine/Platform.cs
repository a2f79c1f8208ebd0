// Stand-in for the Unity engine (Application, Debug, Time, Screen, Input, Resources, TextAsset, Android bridge): plain platform state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;

		public static bool isEditor { get { return false; } }

		/// <summary>Set by the host; by default a fresh folder under the system temp folder.</summary>
		public static string persistentDataPath
		{
			get { return dataPath ?? (dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistent-" + Guid.NewGuid().ToString("N"))).FullName); }
			set { dataPath = value; }
		}

		public static string productName { get; } = "Game";

		public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;
	}

	/// <summary>Writes to the console with the level in front.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine("Log: " + message); }

		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }

		public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }
	}

	/// <summary>The simulated clock that Frames.Step advances.</summary>
	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width { get; } = 1080;

		public static int height { get; } = 1920;
	}

	/// <summary>Nothing is touched; the host presses keys and holds the mouse button.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static bool held, released;

		/// <summary>The host presses a key: GetKeyDown answers true for it during the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		/// <summary>The host holds the touch (mouse button 0) down at mousePosition, or lifts it.</summary>
		public static void Hold(bool down) { released = held && !down; held = down; }

		internal static void EndFrame() { pressed.Clear(); released = false; }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }

		public static Vector3 mousePosition { get; set; }

		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		public static float GetAxis(string axisName) { return 0f; }
	}

	public struct Touch
	{
		public TouchPhase phase { get; }

		public Vector2 deltaPosition { get; }
	}

	public enum TouchPhase { Moved }

	public enum KeyCode { G = 103, F8 = 289, F9 = 290 }

	public enum TouchScreenKeyboardType { Default = 0, EmailAddress = 7 }

	public enum SystemLanguage { English = 10, German = 15 }

	public static class Resources
	{
		/// <summary>Reads the first file named path.* under the output's Resources folder as a TextAsset; null if there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
			return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }

		public byte[] bytes { get; private set; }

		public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd(); } }
	}

	/// <summary>There is no Java VM: calls do nothing, and an object asked for is a new holder of the member's name.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }

		public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName); }

		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName); }

		public T GetStatic<T>(string fieldName) { return Result<T>(fieldName); }

		static T Result<T>(string member) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
