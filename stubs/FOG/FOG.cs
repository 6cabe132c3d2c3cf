// Stand-in for the FOG cross-promotion plug-in. There is no advert server here: GetAdvert serves
// none, and a served advert is what fills LoadedAdTexture and LoadedAdInfo.
using System.Collections;
using UnityEngine;

namespace FOG
{
	public class IAS : MonoBehaviour
	{
		public Texture2D LoadedAdTexture;
		public AdInfo LoadedAdInfo;

		public IEnumerator GetAdvert(FOG2.Enums.AdSize size)
		{
			Debug.Log("IAS: no advert served");
			yield break;
		}

		public void HideAd()
		{
			LoadedAdTexture = null;
			LoadedAdInfo = null;
		}
	}

	public class AdInfo
	{
		/// <summary>The advert's link.</summary>
		public string Description;
	}
}

namespace FOG2
{
	public static class Enums
	{
		public enum AdSize { Small_Banner }
	}
}

namespace FOG2.Core
{
	public static class API
	{
		public static void GoToExternalURL(string url) { Application.OpenURL(url); }
	}
}
