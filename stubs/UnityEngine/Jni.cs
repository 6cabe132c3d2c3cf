// Stand-in for Unity's bridge to Java: the Java classes are C# stand-ins found by their full
// name in this assembly (com.unity3d.player.UnityPlayer here, com.gameadtrading.android.AdManager
// in GameAdTrading), and their members are reached by name. The bridge exists on Android only.
using System;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() => 0;
		public static int DetachCurrentThread() => 0;
	}

	public class AndroidJavaObject
	{
		protected object instance;
		protected Type type;

		object Invoke(string method, object target, object[] args) =>
			type.GetMethod(method).Invoke(target, args.Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray());

		static T As<T>(object value) =>
			typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject { instance = value, type = value.GetType() } : (T)value;

		public void Call(string method, params object[] args) { Invoke(method, instance, args); }
		public T Call<T>(string method, params object[] args) => As<T>(Invoke(method, instance, args));
		public T CallStatic<T>(string method, params object[] args) => As<T>(Invoke(method, null, args));
		public T GetStatic<T>(string field) => As<T>(type.GetField(field).GetValue(null));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (Application.platform != RuntimePlatform.Android) throw new Exception("JNI: no Java VM on " + Application.platform);
			type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
	}
}

namespace com.unity3d.player
{
	using UnityEngine;

	/// <summary>The Java activity that hosts the player.</summary>
	public class UnityPlayer
	{
		public static readonly UnityPlayer currentActivity = new UnityPlayer();

		/// <summary>The UI thread's work runs at the next frame's start.</summary>
		public void runOnUiThread(AndroidJavaRunnable action) { Engine.Post(() => action()); }
	}
}
