/*
 * Bridges the ad manager to a Java singleton on Android through JNI. The constructor fetches the
 * singleton, Initialize only stores the game ID, key and testing flag, and Login later hands those
 * values to the Java side on the activity's UI thread. Initialize must therefore run before Login
 * or OnStart, or the Java side receives the default values. LoginDone polls the Java side for
 * completion, and LoginSuccessful reads its session JSON and pushes the parsed values into
 * AdManager and Config.
 */
using System;
using GameAdTrading;
using GameAdTrading.Utils;
using UnityEngine;
using LitJson;

public class AdManagerAndroidProxy: IAdManagerProxy
{
	protected AndroidJavaObject nativeAdManagerInstance = null;

	protected int gameID;
	protected string gameKey = string.Empty;
	protected bool testing;

	public AdManagerAndroidProxy()
	{
		// Attaches the current thread to the Java VM before the class lookup and static call below
		// use JNI.
		AndroidJNI.AttachCurrentThread();
        AndroidJavaClass lJavaClass = new AndroidJavaClass("com.gameadtrading.android.AdManager");
        nativeAdManagerInstance = lJavaClass.CallStatic<AndroidJavaObject>("instance");
	}

    ~AdManagerAndroidProxy()
    {
        AndroidJNI.DetachCurrentThread();
    }

	public void Initialize(int gameID, string gameKey, bool testing)
	{
		this.gameID = gameID;
		this.gameKey = gameKey;
		this.testing = testing;
	}

	public void Login(bool forceLogin)
	{
        if (nativeAdManagerInstance != null)
        {
            AndroidJavaClass lMainActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject lActivity = lMainActivity.GetStatic<AndroidJavaObject>("currentActivity");
            // The Java initialize call is queued on the activity's UI thread, so Login returns
            // before it runs; callers poll LoginDone rather than assume completion.
            lActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                nativeAdManagerInstance.Call("initialize", lActivity, gameID, gameKey, testing);
            }));
        } else {
            Debug.LogWarning ("Native AdManager was not found. Check if you are using com.unity3d.player.UnityPlayer Activity and have linked GameAdTrading.jar library.");
        }
	}

    public bool LoginDone()
    {
        return nativeAdManagerInstance != null ? nativeAdManagerInstance.Call<bool>("isInitialized") : false;
    }

    public bool LoginSuccessful()
    {
        if (nativeAdManagerInstance != null) {

            string lSessionJSON = nativeAdManagerInstance.Call<string>("sessionDescriptorJSON");
            
            // A parse failure or an exception from the setters makes the login count as
            // unsuccessful instead of propagating.
            try {
                LoginResponseData data = JsonMapper.ToObject<LoginResponseData>(lSessionJSON);
                AdManager.SetSessionId(data.sessionID);
                AdManager.SetAdUpdateInterval(data.adUpdateInterval);
                Config.InitConfig(data);
            } catch (Exception){
                return false;
            }
            return true;
        } else {
            return false;
        }
    }

    public void OnStart() {
        this.Login (false);
    }

    public void OnStop() {
        if (nativeAdManagerInstance != null) {
            nativeAdManagerInstance.Call ("onStop");
        }
    }

    public void OnDestroy() {
        if (nativeAdManagerInstance != null) {
            nativeAdManagerInstance.Call("destroy");   
        }
    }
}
