// Stand-in for the GameAdTrading ad network's Unity SDK: keeps its settings and session, drives
// the platform proxy's login and draws its debug labels. No ad server is reached.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameAdTrading
{
	public static class AdManager
	{
		public enum VerboseMode { None }

		public static bool Testing, Debugging;
		public static KeyCode DebugScrollHold1, DebugScrollHold2, DebugScrollUp, DebugScrollDown, ToggleDebugView;
		public static VerboseMode Verbose;
		public static string SessionId;
		public static int AdUpdateInterval;
		public static List<AdSpace> AdSpaces = new List<AdSpace>();
		static IAdManagerProxy proxy;
		static int gameId = -1;
		static string gameKey;
		static Vector2 debugPosition;
		static bool loginChecked;

		public static bool CreateInstance(KeyCode hold1, KeyCode hold2, KeyCode scrollUp, KeyCode scrollDown, KeyCode toggleView,
			VerboseMode verbose, int gameId, string gameKey, bool debugging, bool testing, string proxyIp, int proxyPort,
			Vector2 initDebugPosition, GUISkin debugSkin, IAdManagerProxy adManagerProxy)
		{
			DebugScrollHold1 = hold1; DebugScrollHold2 = hold2; DebugScrollUp = scrollUp; DebugScrollDown = scrollDown;
			ToggleDebugView = toggleView; Verbose = verbose; Debugging = debugging; Testing = testing;
			AdManager.gameId = gameId; AdManager.gameKey = gameKey; debugPosition = initDebugPosition;
			proxy = adManagerProxy;
			proxy.Initialize(gameId, gameKey, testing);
			return true;
		}

		public static bool IsValid() => proxy != null && gameId >= 0 && !string.IsNullOrEmpty(gameKey);
		public static void Awake() { }
		public static void Start() { proxy.OnStart(); }

		public static void Update()
		{
			if (loginChecked || !proxy.LoginDone()) return;
			loginChecked = true;
			Debug.Log(proxy.LoginSuccessful() ? "GameAdTrading: logged in, session " + SessionId : "GameAdTrading: login unsuccessful");
		}

		public static void OnApplicationPause(bool pause)
		{
			if (!IsValid()) return;
			if (pause) proxy.OnStop(); else proxy.OnStart();
		}

		public static void OnApplicationQuit()
		{
			if (IsValid()) proxy.OnDestroy();
		}

		public static void SetSessionId(string sessionId) { SessionId = sessionId; }
		public static void SetAdUpdateInterval(int seconds) { AdUpdateInterval = seconds; }

		public static void OnGUI()
		{
			if (Debugging) GUI.Label(new Rect(debugPosition.x, debugPosition.y, 400, 20), "Session: " + SessionId);
		}

		public static void DrawDebug()
		{
			if (Debugging) GUI.Label(new Rect(debugPosition.x, debugPosition.y + 20, 400, 20), "AdSpaces: " + string.Join(", ", AdSpaces.Select(a => a.Name)));
		}

		internal static void Reset()
		{
			proxy = null; gameId = -1; gameKey = null; SessionId = null; AdUpdateInterval = 0;
			loginChecked = Debugging = Testing = false;
			AdSpaces.Clear();
		}
	}

	public interface IAdManagerProxy
	{
		void Initialize(int gameID, string gameKey, bool testing);
		bool LoginDone();
		bool LoginSuccessful();
		void OnStart();
		void OnStop();
		void OnDestroy();
	}

	/// <summary>The editor's proxy: with no ad server to reach, the login ends at once, unsuccessful.</summary>
	public class AdManagerUnityProxy : IAdManagerProxy
	{
		public void Initialize(int gameID, string gameKey, bool testing) { }
		public bool LoginDone() => true;
		public bool LoginSuccessful() => false;
		public void OnStart() { }
		public void OnStop() { }
		public void OnDestroy() { }
	}

	public class LoginResponseData
	{
		public string sessionID;
		public int adUpdateInterval;
	}
}

namespace GameAdTrading.Utils
{
	public static class Config
	{
		public static LoginResponseData Session;
		public static void InitConfig(LoginResponseData data) { Session = data; }
	}

	public class PlatformHelper
	{
		public static PlatformHelper Current;
		public static void SetPlatformHelper(PlatformHelper helper) { Current = helper; }
	}

	public class AndroidHelper : PlatformHelper { }
}

namespace com.gameadtrading.android
{
	using System;
	using UnityEngine;

	/// <summary>The SDK's Java AdManager, reached over JNI: it opens a session for the game.</summary>
	public class AdManager
	{
		static AdManager current;
		string sessionID;

		public static AdManager instance() => current ??= new AdManager();

		public void initialize(object activity, int gameId, string gameKey, bool testing)
		{
			sessionID = Guid.NewGuid().ToString("N");
			Debug.Log("native AdManager: session " + sessionID + " opened for game " + gameId);
		}

		public bool isInitialized() => sessionID != null;

		/// <summary>The session and the SDK's default ad update interval, in seconds.</summary>
		public string sessionDescriptorJSON() => "{\"sessionID\":\"" + sessionID + "\",\"adUpdateInterval\":60}";

		public void onStop()
		{
			sessionID = null;
			Debug.Log("native AdManager: session stopped");
		}

		public void destroy()
		{
			current = null;
			Debug.Log("native AdManager: destroyed");
		}

		internal static void Reset() { current = null; }
	}
}
