/*
 * Unity component that builds an Android GUI ad space from its inspector settings in Awake; on
 * other platforms adSpace is left unset. The PixelInset property keeps the serialized inset and,
 * once an ad space exists, forwards changes to it.
 */
using System;
using UnityEngine;
using GameAdTrading;

public class AdSpaceGUIComponent : AdSpaceComponent
{
	#region Public exposed variables
	public Texture2D texture;
	#endregion
	
	#region Properties
	public Vector2 PixelInset {
		get { return pixelInset;}
		set {
			pixelInset = value;
            if (adSpace != null)
            {
				AdSpaceGUI adSpaceGUI = adSpace as AdSpaceGUI;
				adSpaceGUI.PixelInset = pixelInset;
			}
		}
	}
	#endregion
	
	#region Private variables		
	/// <summary>
	/// Defaults to zero inset; Awake passes this value to the Android ad space constructor.
	/// </summary>
	[SerializeField] Vector2 pixelInset = new Vector2(0, 0);
	#endregion

	//-------------------------------------------------------------------
	#region "Old" MonoBehaviour Functions
	public void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			adSpace = new AdSpaceGUIAndroid(this.name, gameObject,
                (UInt32)groupId, initialize,
                adSpaceFormat, restartOnCampaignLimitsReached, 
                adSpaceEnvironment, texture, pixelInset, updateAd);
		}
	}
	#endregion
}
