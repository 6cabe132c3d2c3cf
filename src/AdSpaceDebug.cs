/*
 * Draws the ad manager's debug overlay after the attached camera renders, only once AdManager
 * reports a valid instance.
 */
using UnityEngine;
using GameAdTrading;

public class AdSpaceDebug: MonoBehaviour
{
	//-------------------------------------------------------------------
	#region "Old" MonoBehaviour Functions
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnPostRender()
	{
        if (AdManager.IsValid())
        {
			AdManager.DrawDebug();
		}
	}

	#endregion
}
