using UnityEngine;
using GameAdTrading;
using GameAdTrading.Utils;

/// <summary>
/// Scene entry point: creates the AdManager instance in Awake and forwards Unity lifecycle
/// callbacks to it.
/// </summary>
public class AdManagerComponent : MonoBehaviour
{
	#region Enumerators
	#endregion

	#region Public exposed variables
	#endregion

	#region Interface properties	
	// Your GameID to identify your game within GameAdTrading network
	public int gameId = -1;

	// Initialization string, needed to login an identify against the GameAdTrading system (Unique string per gameId)
	public string gameKey = string.Empty;

	/// <summary>
	/// Each setter updates both the serialized field and AdManager's static copy, so runtime
	/// changes take effect without recreating the instance.
	/// </summary>
	public bool Testing {
		get { return testing;}
		set { testing = value; AdManager.Testing = value;}
	}

	public KeyCode DebugScrollHold1 {
		get { return debugScrollHold1;}
		set { debugScrollHold1 = value; AdManager.DebugScrollHold1 = debugScrollHold1;}
	}

	public KeyCode DebugScrollHold2 {
		get { return debugScrollHold2;}
		set { debugScrollHold2 = value; AdManager.DebugScrollHold2 = debugScrollHold2;}
	}

	public KeyCode DebugScrollUp {
		get { return debugScrollUp;}
		set { debugScrollUp = value; AdManager.DebugScrollUp = debugScrollUp;}
	}

	public KeyCode DebugScrollDown {
		get { return debugScrollDown;}
		set { debugScrollDown = value; AdManager.DebugScrollDown = debugScrollDown;}
	}

	public KeyCode ToggleDebugView {
		get { return toggleDebugView;}
		set { toggleDebugView = value; AdManager.ToggleDebugView = ToggleDebugView;}
	}

	public AdManager.VerboseMode Verbose {
		get { return verbose;}
		set { verbose = value; AdManager.Verbose = verbose;}
	}

	public bool Debugging {
		get { return debugging;}
		set { debugging = value; AdManager.Debugging = debugging;}
	}


    /// <summary>
    /// Only Android gets AndroidHelper; every other platform, including the editor, uses the base
    /// PlatformHelper.
    /// </summary>
    public static PlatformHelper CreatePlatformHelper()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return new AndroidHelper();
            default:
                return new PlatformHelper();
        }
    }
	#endregion

	#region Private variables
	public string proxyIp = string.Empty;
	public int proxyPort = 0;

	public GUISkin debugSkin = null;
	public Vector2 initDebugPosition = new Vector2(10, 100);

	// =-=-= DEBUG information objects =-=-=-=-=-=-=-=-=-=-=-
	[SerializeField]
	bool testing = false;

	/// <summary>
	/// debugScrollHold1 and debugScrollHold2 have no initializer, so they default to KeyCode.None.
	/// </summary>
	[SerializeField]
	KeyCode
	debugScrollUp = KeyCode.PageUp,
	debugScrollDown = KeyCode.PageDown,
	debugScrollHold1,
	debugScrollHold2,
    toggleDebugView = KeyCode.KeypadPlus;

	[SerializeField]
	AdManager.VerboseMode verbose = AdManager.VerboseMode.None;

	[SerializeField]
	bool debugging = false;
	#endregion

	//-------------------------------------------------------------------
	#region "Old" MonoBehaviour Functions
	void Awake()
	{		
		// By default assume we are going to use the Unity proxy
		IAdManagerProxy adManagerProxy = new AdManagerUnityProxy();

		// If we are on an Android device we attempt to use the Android proxy
		if (!Application.isEditor && Application.platform == RuntimePlatform.Android)
		{
			// Only an Android player build gets the Android proxy; the editor and every other
			// platform keep the Unity proxy, as they have no Java bridge.
			adManagerProxy = new AdManagerAndroidProxy();
		}

        // The platform helper is set and AdManager.Awake runs only when creation succeeds and the
        // instance is valid; later callbacks then skip their work through IsValid.
        if (AdManager.CreateInstance(debugScrollHold1, debugScrollHold2, debugScrollUp, debugScrollDown, toggleDebugView, 
            verbose, gameId, gameKey, debugging, testing, proxyIp, proxyPort, initDebugPosition, debugSkin, adManagerProxy) &&
          AdManager.IsValid())
        {
            // Set the current platforms helper so that our instance can use it
            PlatformHelper.SetPlatformHelper(CreatePlatformHelper());

			AdManager.Awake();
		}
	}

	void Start()
	{
		if (AdManager.IsValid()){
			AdManager.Start();
		}
	}

	void Update()
	{
        if (AdManager.IsValid())
        {
			AdManager.Update();
		}
	}

	void OnGUI()
	{
		if (AdManager.IsValid()){
			AdManager.OnGUI();
		}
	}

	/// <summary>
	/// Pause and quit are forwarded without an IsValid check, so AdManager receives them even when
	/// creation failed.
	/// </summary>
	void OnApplicationPause(bool pauseState)
	{
		AdManager.OnApplicationPause(pauseState);		
 	}
	
	void OnApplicationQuit()
	{
		AdManager.OnApplicationQuit();		
	}	
	#endregion
}
