/*
 * Holds only static fields and no methods, so each value is shared process-wide and changed
 * directly by any caller; it pairs game-state flags with product identifier strings and a list of
 * GoogleSkuInfo records.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class microTrans
{

	public static int lastTrackPlayed;	
	public static int nitro = 0;
	public static bool unlimitedNitro = false;
	public static bool unlockNext = false;
	public static bool unlockAll = false;
	public static bool disableAds = false;
	public static bool purchasingEnabled = false;
	public static int firstTime = 1;
	public static bool adReady = false;
	public static bool pauseGame = false;
	public static bool resetCar = false;
	public static bool changeView = true;
	public static bool raceFinished = false;
	public static bool adAvailable = false;
	public static string[] app_products = {
		"3_turbo","unlimited_turbo",
		"disable_ads","unlock_all",
		"unlock_next_level"
	};
	
	/// <summary>
	/// Starts as an empty list; nothing in this class adds to it.
	/// </summary>
	public static List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
}
