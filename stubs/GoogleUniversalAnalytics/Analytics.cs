// Stand-in for the Google Universal Analytics plug-in: a hit's parameters are built as the
// measurement protocol names them and logged; no server is reached.
using System.Collections.Generic;
using GoogleUniversalAnalytics;
using UnityEngine;

namespace GoogleUniversalAnalytics
{
	public enum HitType { Event }
}

public class Analytics
{
	public static readonly Analytics gua = new Analytics();
	readonly List<string> hit = new List<string>();

	public void beginHit(HitType type) { hit.Clear(); hit.Add("t=" + type.ToString().ToLowerInvariant()); }
	public void addEventCategory(string category) { hit.Add("ec=" + category); }
	public void addScreenName(string screenName) { hit.Add("cd=" + screenName); }
	public void addSessionControl(bool start) { hit.Add("sc=" + (start ? "start" : "end")); }
	public void sendHit() { Debug.Log("Analytics hit: " + string.Join("&", hit)); }
}
