using System;
using UnityEngine;

// This script is used to play the Water animation, by moving the Material in the object that also has this script

[Serializable]
public class spriteAnim : MonoBehaviour
{
    public int uvAnimationTileX;

    public int uvAnimationTileY;

    public float framesPerSecond;

    public spriteAnim()
    {
        uvAnimationTileX = 24;
        uvAnimationTileY = 1;
        framesPerSecond = 10f;
    }

    public virtual void Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        // With the default 24 by 1 sheet at 10 fps, the last tile shows at 2.3 s and the loop
        // restarts at 2.4 s.
        index %= uvAnimationTileX * uvAnimationTileY;
        Vector2 size = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        Vector2 offset = new Vector2(uIndex * size.x, 1f - size.y - vIndex * size.y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        // The scale selects one tile: 1/24 of the width.
        renderer.material.SetTextureScale("_MainTex", size);
    }

    public virtual void Main()
    {
    }
}
