/*
 * Draws one button in 1280x760 reference units scaled to the screen; clicking it plays a click
 * clip and loads the ShopMenu scene.
 */
using UnityEngine;

public class upgradeButton : GUILocator 
{
	protected Rect buttonRect;
	public AudioClip buttonClip;
	private AudioSource butAudio;

	void Awake()
	{
		// Looks up an AudioSource that must already be on the same object instead of adding one.
		butAudio = gameObject.GetComponent("AudioSource") as AudioSource;
		butAudio.loop = false;
		butAudio.playOnAwake = false;
		butAudio.Stop();
	}
	
	void Start () 
	{
		this.buttonRect = new Rect(650, 405, 450, 145);		
		// scaleRect receives a unit rect converted to device pixels.
		this.scaleRect = this.resizeGUI(new Rect(1, 1, 1, 1));
	}
	
	
	void MouseUp () 
	{
		Application.LoadLevel("ShopMenu");
	}
	
	void OnGUI () 
	{
		Vector3 position = new Vector3(0.0F,0.0F,0.0F);
		Quaternion rotation = Quaternion.Euler (0,0,0);
		Vector3 resizeFactor = new Vector3((float)Screen.width/1280,(float)Screen.height/760,1);
		GUI.matrix = Matrix4x4.TRS(position, rotation, resizeFactor);
		
		if(this.PlaySound(GUI.Button(buttonRect, this.text, this.style)))
		{
			this.MouseUp();
		}
	}
	
	private bool PlaySound(bool val)
	{
		if(val)
			butAudio.PlayOneShot(buttonClip, 1.0f);
		return val;
	}

	/// <summary>
	/// Maps a rect from the 1280x760 reference to display pixels on each axis, e.g. an x of 640
	/// becomes half of WidthPixels.
	/// </summary>
	Rect resizeGUI (Rect _rect) 
	{
		float RatioWidth = _rect.width / 1280f;
		float width = RatioWidth * DisplayMetricsAndroid.WidthPixels;
		float RatioHeight = _rect.height / 760f;
		float height = RatioHeight * DisplayMetricsAndroid.HeightPixels;
		float RatioX = _rect.x / 1280f;
		float x = RatioX * DisplayMetricsAndroid.WidthPixels;
		float RatioY = _rect.y / 760f;
		float y = RatioY * DisplayMetricsAndroid.HeightPixels;
		return new Rect (x, y, width, height);
	}
}
