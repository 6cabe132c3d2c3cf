using UnityEngine;

/// <summary>
/// One element of the 1280 x 760 layout that the screens draw under a scaled GUI.matrix.
/// scaleRect holds its place and size as fractions of the layout.
/// </summary>
public class GUILocator : MonoBehaviour
{
	public string text;
	public GUIStyle style;
	public Rect scaleRect;
	public Rect controlRect;

	void Awake()
	{
		UpdateRect();
	}

	public void UpdateRect()
	{
		controlRect = new Rect(scaleRect.x * 1280, scaleRect.y * 760, scaleRect.width * 1280, scaleRect.height * 760);
	}
}
