using System;
using UnityEngine;

// This script is attatched to an empty object in the scene and is used to show the Logo on top of the level

[Serializable]
public class logoAnim : MonoBehaviour
{
    public int uvAnimationTileX;

    public int uvAnimationTileY;

    public float framesPerSecond;

    public Texture Logo;

    public float xScale;

    public float yScale;

    public int xPos;

    public int yPos;

    public int guiDepth;

    public logoAnim()
    {
        uvAnimationTileX = 1;
        uvAnimationTileY = 1;
        framesPerSecond = 10f;
        xScale = 1f;
        yScale = 1f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Input.mousePosition counts y from the bottom, so yPos is flipped. The hit box is 50 by
        // 30 layout pixels, scaled to the display like the logo, and fires on button release.
        if (resizeGUI(new Rect(xPos, 760f - yPos - 40, 50f, 30f)).Contains(Input.mousePosition) && Input.GetMouseButtonUp(0))
        {
            Application.ExternalEval("window.open('http://www.sponsor.example','Sponsor Portal (SPONSOR.EXAMPLE)')");
        }
    }

    public virtual void OnGUI()
    {
        // Calculate index
        int index = (int)(Time.time * framesPerSecond);
        // Repeat when exhausting all frames
        index %= uvAnimationTileX * uvAnimationTileY;
        // Size of every tile
        Vector2 size = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
        // Split into horizontal and vertical index
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        float drawWidth = 100 * xScale;
        float drawHeight = 100 * yScale;
        float x = uIndex * size.x;
        // UV y runs upward, so row 0 is the top: with 2 rows, vIndex 0 gives y 0.5.
        float y = 1f - size.y - vIndex * size.y;
        float width = 1f / uvAnimationTileX;
        float height = 1f / uvAnimationTileY;
        GUI.DrawTextureWithTexCoords(resizeGUI(new Rect(xPos, yPos, drawWidth, drawHeight)), Logo, new Rect(x, y, width, height));
    }

    public virtual Rect resizeGUI( Rect _rect)
    {
        // Maps from a 1280 by 760 layout to the display, e.g. x 640 on a 1920-wide display becomes
        // 960.
        float widthRatio = _rect.width / 1280f;
        float width = widthRatio * DisplayMetricsAndroid.WidthPixels;
        float heightRatio = _rect.height / 760f;
        float height = heightRatio * DisplayMetricsAndroid.HeightPixels;
        float x = _rect.x / 1280f * DisplayMetricsAndroid.WidthPixels;
        float y = _rect.y / 760f * DisplayMetricsAndroid.HeightPixels;
        return new Rect(x, y, width, height);
    }

    public virtual void Main()
    {
    }
}
