/*
 * Unity component that turns one of a mesh's materials into an in-game ad surface. Awake first
 * checks that the object has a mesh, that one of its materials is named after advertisingMaterial
 * and has the texture property, and that the matching submesh is triangles or quads. If those
 * checks pass, and a clickable space has a collider, it builds an AdSpaceGame from the inspector
 * fields. The property setters keep the serialized value and forward it to that ad space once it
 * exists, so values set before Awake reach it through the constructor or the camera assignment in
 * Awake.
 */
using System;
using UnityEngine;
using GameAdTrading;

public class AdSpaceGameComponent : AdSpaceComponent
{
	#region Enumerators
	#endregion

	#region Public exposed variables	
	// Mark the mesh as clickable
	public bool clickable = false;
	
	public Material advertisingMaterial;
	
	// UI related properties
	[SerializeField] protected AdSpaceGame.AdSpaceUvSet uvSet;
	#endregion
	
	#region Private variables
	// Set which camera is the official one for the AdSpace
	[SerializeField] protected Camera adCamera;
	
	// This content will be replaced with the Ad
    [SerializeField]
    protected string shaderPropertyTextureName = "_MainTex";
	#endregion
	
	#region Public properties
	public string ShaderPropertyTextureName {
		get { return shaderPropertyTextureName;}
		set {
			shaderPropertyTextureName = value;
            if (adSpace != null)
            {
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				adSpaceGame.ShaderPropertyTextureName = shaderPropertyTextureName;
			}
		}
	}	
	
	public AdSpaceGame.AdSpaceUvSet UvSet {
		get {return uvSet;}
		set { 
			uvSet = value;
            if (adSpace != null)
            {
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				adSpaceGame.UvSet = uvSet;
			}
		}
	}
	
	public Camera AdCamera {
		get{ return adCamera;}
		set {
			adCamera = value;
            if (adSpace != null)
            {
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				adSpaceGame.AdCamera = adCamera;
			}
		}
	}
	#endregion

	//-------------------------------------------------------------------
	#region "Old" MonoBehaviour Functions
	public void Awake()
	{
        if (validateMesh())
        {
            if (clickable && collider == null)
            {
                Debug.LogError(this.name + ": Clickable AdSpaces require an active collider attached");
            }
            else
            {
				adSpace = new AdSpaceGame(name, gameObject, clickable, debugging, (UInt32)groupId,
                    initialize, adSpaceFormat, allowAlphaTexture, restartOnCampaignLimitsReached, 
                    shaderPropertyTextureName, advertisingMaterial, uvSet, adSpaceEnvironment, updateAd);
				
                // Going through the AdCamera setter pushes the inspector camera into the newly
                // built ad space, since the constructor does not receive it.
                if (adCamera != null)
				{
					AdCamera = adCamera;
				}
			}
        }
        else
        {
            Debug.LogError("Invalid mesh");
        }
	}
	#endregion

	#region Private functions
	private bool validateMesh()
	{
		Mesh lMesh = null;
        // A MeshFilter takes precedence; a SkinnedMeshRenderer's shared mesh is only consulted
        // when there is no MeshFilter.
        MeshFilter lMeshFilter = gameObject.GetComponent<MeshFilter>();
        if (lMeshFilter != null)
        {
			lMesh = lMeshFilter.mesh;
            if (lMesh == null)
            {
				lMesh = lMeshFilter.sharedMesh;
			}
		} else {
            SkinnedMeshRenderer lSkinnedMeshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();
            if (lSkinnedMeshRenderer != null)
            {
				lMesh = lSkinnedMeshRenderer.sharedMesh;
			}
		}
		
		bool lResult = lMesh != null;
        if (lResult)
        {
			bool materialFound = false;
            for (int i=0; i<gameObject.renderer.materials.Length; i++)
            {
				Material lMaterial = gameObject.renderer.materials[i];
                // Prefix match, since Unity names per-instance material copies by appending to the
                // original name, e.g. "Ad (Instance)".
                if (lMaterial.name.StartsWith(advertisingMaterial.name) && lMaterial.HasProperty(shaderPropertyTextureName))
                {
                    // Material index i is used as the submesh index, so the ad material's slot
                    // must line up with a triangle or quad submesh.
                    if (lMesh.GetTopology(i) != MeshTopology.Triangles && lMesh.GetTopology(i) != MeshTopology.Quads)
                    {
						lResult = false;
						Debug.LogError("Mesh topology must be Triangles or Quads");
					}
					materialFound = true;
					break;
				}
			}
            if (!materialFound)
            {
				Debug.LogError("Material or ShaderProperty not found");
				lResult = false;
			}
		}
		return lResult;
	}
	#endregion
}
