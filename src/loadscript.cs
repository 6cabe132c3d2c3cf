/*
 * Start moves the attached GUIText's pixel offset to the screen centre, one axis at a time.
 */
using System;
using UnityEngine;

// This script centres the attached GUIText on the screen.

[Serializable]
public class loadscript : MonoBehaviour
{
    public loadscript()
    {
    }

    public virtual void Start()
    {
        // Integer division truncates, so a 1023-pixel-wide screen gives 511.
        int centerX = Screen.width / 2;
        Vector2 offsetX = ((GUIText)gameObject.GetComponent(typeof(GUIText))).pixelOffset;
        // Vector2 is a struct, so the change applies only when assigned back to pixelOffset.
        offsetX.x = centerX;
        ((GUIText)gameObject.GetComponent(typeof(GUIText))).pixelOffset = offsetX;
        int centerY = Screen.height / 2;
        Vector2 offsetY = ((GUIText)gameObject.GetComponent(typeof(GUIText))).pixelOffset;
        offsetY.y = centerY;
        ((GUIText)gameObject.GetComponent(typeof(GUIText))).pixelOffset = offsetY;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
