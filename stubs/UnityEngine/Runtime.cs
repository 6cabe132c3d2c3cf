// Stand-in for Unity's static services: immediate-mode GUI, input, screen, time, application,
// log, saved preferences and resources. What they draw and log goes to Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void Label(Rect position, string text, GUIStyle style = null) { Draw("Label \"" + text + "\"", position); }
		public static bool Button(Rect position, string text, GUIStyle style) => Hit("Button \"" + text + "\"", position);
		public static bool Button(Rect position, Texture image) => Hit("Button [" + image.name + "]", position);

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Draw("Texture " + image.name + " uv " + texCoords, position);
		}

		/// <summary>True when this frame's click falls in it and no button before took the click.</summary>
		static bool Hit(string what, Rect position) => Engine.TakeClick(Draw(what, position));

		static Rect Draw(string what, Rect position)
		{
			Rect onScreen = matrix.Apply(position);
			Engine.Screen.Add(what.Replace("\n", "\\n") + " " + onScreen);
			return onScreen;
		}
	}

	public enum KeyCode { None, Escape, PageUp, PageDown, KeypadPlus }

	public static class Input
	{
		static Vector3 last;

		/// <summary>Bottom-left origin, as Unity's.</summary>
		public static Vector3 mousePosition
		{
			get
			{
				if (Engine.click is Vector2 c) last = new Vector3(c.x, Screen.height - c.y, 0);
				return last;
			}
		}

		public static bool GetMouseButtonUp(int button) => button == 0 && Engine.click != null;
		public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Engine.key == key;
	}

	public static class Screen
	{
		public static int width = 1280, height = 760;
	}

	public static class Time
	{
		/// <summary>Each frame moves a fixed tenth of a second.</summary>
		public static float time => Engine.Frames / 10f;
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor;

		/// <summary>The level loads when the frame ends.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Engine.Write("OpenURL " + url); }
		public static void ExternalEval(string script) { Engine.Write("ExternalEval " + script); }

		public static void Quit()
		{
			Engine.SendAll("OnApplicationQuit");
			Engine.Write("Quit");
			Engine.Quitted = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message?.ToString()); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/name.* beside the program as text, the BOM kept as Unity's TextAsset does.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
			return file == null ? null : new TextAsset { name = path, text = Encoding.UTF8.GetString(File.ReadAllBytes(file)) };
		}
	}
}
