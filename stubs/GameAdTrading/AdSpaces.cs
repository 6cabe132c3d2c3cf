// Stand-in for the GameAdTrading SDK's ad spaces: they keep what they are given and add
// themselves to the AdManager's list. No ad is fetched.
using UnityEngine;

namespace GameAdTrading
{
	public class AdSpaceComponent : MonoBehaviour
	{
		public int groupId, adSpaceFormat, adSpaceEnvironment;
		public bool initialize = true, restartOnCampaignLimitsReached, updateAd = true, debugging, allowAlphaTexture;
		protected AdSpace adSpace;
	}

	public class AdSpace
	{
		public string Name;
		public GameObject GameObject;
		public uint GroupId;
		public bool Initialize, RestartOnCampaignLimitsReached, UpdateAd;
		public int Format, Environment;

		public AdSpace(string name, GameObject gameObject, uint groupId, bool initialize, int format, bool restart, int environment, bool updateAd)
		{
			Name = name; GameObject = gameObject; GroupId = groupId; Initialize = initialize; Format = format;
			RestartOnCampaignLimitsReached = restart; Environment = environment; UpdateAd = updateAd;
			AdManager.AdSpaces.Add(this);
		}
	}

	public class AdSpaceGUI : AdSpace
	{
		public Texture2D Texture;
		public Vector2 PixelInset;

		public AdSpaceGUI(string name, GameObject gameObject, uint groupId, bool initialize, int format, bool restart, int environment,
			Texture2D texture, Vector2 pixelInset, bool updateAd) : base(name, gameObject, groupId, initialize, format, restart, environment, updateAd)
		{
			Texture = texture; PixelInset = pixelInset;
		}
	}

	public class AdSpaceGUIAndroid : AdSpaceGUI
	{
		public AdSpaceGUIAndroid(string name, GameObject gameObject, uint groupId, bool initialize, int format, bool restart, int environment,
			Texture2D texture, Vector2 pixelInset, bool updateAd) : base(name, gameObject, groupId, initialize, format, restart, environment, texture, pixelInset, updateAd) { }
	}

	public class AdSpaceGame : AdSpace
	{
		public enum AdSpaceUvSet { Uv1, Uv2 }

		public bool Clickable, Debugging, AllowAlphaTexture;
		public string ShaderPropertyTextureName;
		public Material Material;
		public AdSpaceUvSet UvSet;
		public Camera AdCamera;

		public AdSpaceGame(string name, GameObject gameObject, bool clickable, bool debugging, uint groupId, bool initialize, int format,
			bool allowAlphaTexture, bool restart, string shaderPropertyTextureName, Material material, AdSpaceUvSet uvSet, int environment,
			bool updateAd) : base(name, gameObject, groupId, initialize, format, restart, environment, updateAd)
		{
			Clickable = clickable; Debugging = debugging; AllowAlphaTexture = allowAlphaTexture;
			ShaderPropertyTextureName = shaderPropertyTextureName; Material = material; UvSet = uvSet;
		}
	}
}
