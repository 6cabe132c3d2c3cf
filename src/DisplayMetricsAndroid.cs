using UnityEngine;

/// <summary>
/// The display's size in pixels.
/// </summary>
public class DisplayMetricsAndroid
{
	public static int WidthPixels
	{
		get { return Screen.width; }
	}

	public static int HeightPixels
	{
		get { return Screen.height; }
	}
}
