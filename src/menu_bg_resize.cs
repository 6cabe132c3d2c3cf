using UnityEngine;

[System.Serializable]
public class menu_bg_resize : MonoBehaviour {
	public menu_bg_resize() {}
public void Start() {
		// pixelInset is a struct copy, so each size change must be written back to take effect.
		var w = (Screen.width);var pixel = ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset;pixel.width = w;((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset = pixel;
		// Width and height are set separately, leaving the inset's x and y offset unchanged.
		var h_1 = (Screen.height);var pixel_1 = ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset;pixel_1.height = h_1;((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset = pixel_1;
	}
public void Update() {}
public void Main() {}
}
