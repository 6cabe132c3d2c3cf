// Stand-in for the Unity engine's host loop (not Unity's API): holds the scene, runs frames,
// feeds input and records what each frame drew and logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<(string name, Action build)> Levels = new List<(string, Action)>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static List<string> Screen = new List<string>(), Log = new List<string>();
		public static string Level;
		public static bool Quitted;
		public static int Frames;
		internal static Vector2? click;
		static bool clickUsed;
		internal static KeyCode key;
		internal static object pendingLevel;
		static List<Action> posted = new List<Action>();
		static List<IEnumerator> routines = new List<IEnumerator>();
		static HashSet<Component> started = new HashSet<Component>();

		public static void Click(float x, float y) { click = new Vector2(x, y); }
		public static void Press(KeyCode k) { key = k; }
		public static void Post(Action a) { posted.Add(a); }
		public static T Find<T>() where T : Component => Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

		public static void Load(object level)
		{
			int index = level is int i ? i : Levels.FindIndex(l => l.name == (string)level);
			Objects.Clear(); routines.Clear(); started.Clear();
			Level = Levels[index].name;
			Levels[index].build();
		}

		public static void Frame()
		{
			Screen = new List<string>();
			Action[] actions = posted.ToArray(); posted.Clear();
			foreach (Action a in actions) a();
			foreach (Component c in All()) if (started.Add(c)) Send(c, "Start");
			SendAll("Update");
			// Each routine resumes once per frame whatever it yielded, so a WaitForSeconds is not
			// waited on here, unlike Unity.
			foreach (IEnumerator r in routines.ToArray()) if (!r.MoveNext()) routines.Remove(r);
			foreach (GameObject o in Objects.ToArray())
				if (o.GetComponent<Camera>() != null) foreach (Component c in o.components.ToArray()) Send(c, "OnPostRender");
			// OnGUI runs once per frame here; Unity calls it several times a frame, once per GUI
			// event such as layout and repaint.
			SendAll("OnGUI");
			foreach (GameObject o in Objects)
			{
				GUITexture t = o.GetComponent<GUITexture>();
				if (t != null) Screen.Add("GUITexture " + o.name + " " + t.pixelInset);
				GUIText g = o.GetComponent<GUIText>();
				if (g != null) Screen.Add("GUIText " + o.name + " \"" + g.text + "\" at " + g.pixelOffset);
				Renderer r = o.GetComponent<Renderer>();
				if (r != null) Screen.Add("Renderer " + o.name + " " + r.material.name + " offset " + r.material.GetTextureOffset("_MainTex") + " scale " + r.material.GetTextureScale("_MainTex"));
			}
			Frames++; click = null; clickUsed = false; key = KeyCode.None;
			if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; Load(l); }
		}

		/// <summary>Sends a message to every component of the scene, as Unity's broadcast messages.</summary>
		public static void SendAll(string message, params object[] args)
		{
			foreach (Component c in All()) Send(c, message, args);
		}

		static Component[] All() => Objects.ToArray().SelectMany(o => o.components.ToArray()).ToArray();

		/// <summary>Calls a script's message by name, private ones too; an exception is logged, as Unity does.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				GUI.matrix = Matrix4x4.identity;
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
				return;
			}
		}

		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add(routine);
		}

		internal static bool TakeClick(Rect screenRect)
		{
			if (click == null || clickUsed || !screenRect.Contains(click.Value)) return false;
			return clickUsed = true;
		}

		internal static void Write(string line)
		{
			Console.WriteLine("[log] " + line);
			Log.Add(line);
		}

		/// <summary>Starts over as a new run of the app: no scene, no input, no saved values, plug-ins unset.</summary>
		public static void Reset()
		{
			Levels.Clear(); Objects.Clear(); Log.Clear(); Screen = new List<string>();
			posted.Clear(); routines.Clear(); started.Clear();
			Frames = 0; click = null; key = KeyCode.None; pendingLevel = null; Level = null; Quitted = false;
			UnityEngine.Screen.width = 1280; UnityEngine.Screen.height = 760;
			Application.platform = RuntimePlatform.Android; Application.isEditor = false;
			PlayerPrefs.values.Clear();
			GameAdTrading.AdManager.Reset();
			com.gameadtrading.android.AdManager.Reset();
			GoogleIAB.Reset();
			AdmobAdAgent.OnReceiveAdInterstitial = null; AdmobAdAgent.OnFailedToReceiveAdInterstitial = null;
		}
	}
}
