/*
 * Stretches this object's GUITexture to fill the screen once, at Start, by sizing its pixel inset
 * to the screen's pixel dimensions.
 */
using UnityEngine;

[System.Serializable]
public class menu_bg_resize : MonoBehaviour {
	public menu_bg_resize() {}
public void Start() {
		// Rect is a struct, so the inset is copied, changed and then assigned back.
		var widthInset = ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset;widthInset.width = Screen.width;((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset = widthInset;
		var heightInset = ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset;heightInset.height = Screen.height;((GUITexture)gameObject.GetComponent(typeof(GUITexture))).pixelInset = heightInset;
	}
public void Update() {}
public void Main() {}
}
