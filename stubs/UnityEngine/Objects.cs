// Stand-in for Unity's scene objects and components: they keep what they are given; the
// engine stand-in (Engine) calls the scripts' messages and draws what they show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		/// <summary>init stands for the values a scene file gives before Awake.</summary>
		public T AddComponent<T>(Action<T> init = null) where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			init?.Invoke(c);
			Engine.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.GetComponent<Collider>();
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }
	}

	public class Transform : Component { public Vector3 position; }
	public class Camera : Behaviour { }
	public class Collider : Component { }

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		/// <summary>
		/// This returns the shared material itself, whereas Unity's renderer.material gives the
		/// renderer its own copy on first use, so here a change made through it reaches every
		/// holder of that Material.
		/// </summary>
		public Material material => materials[0];
	}

	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
	public enum MeshTopology { Triangles, Quads, Lines }

	public class Mesh : Object
	{
		public MeshTopology[] topologies = { MeshTopology.Triangles };
		public MeshTopology GetTopology(int submesh) => topologies[submesh];
	}

	public class Material : Object
	{
		readonly Dictionary<string, (Vector2 offset, Vector2 scale)> textures = new Dictionary<string, (Vector2, Vector2)>();

		/// <summary>A material of the default shader, whose texture is _MainTex.</summary>
		public Material(string name)
		{
			this.name = name;
			textures["_MainTex"] = (new Vector2(0, 0), new Vector2(1, 1));
		}

		public bool HasProperty(string property) => textures.ContainsKey(property);
		public Vector2 GetTextureOffset(string property) => textures[property].offset;
		public Vector2 GetTextureScale(string property) => textures[property].scale;
		public void SetTextureOffset(string property, Vector2 offset) { textures[property] = (offset, textures[property].scale); }
		public void SetTextureScale(string property, Vector2 scale) { textures[property] = (textures[property].offset, scale); }
	}

	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture
	{
		/// <summary>A blank placeholder of that size.</summary>
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString() => text;
	}

	public class GUIText : Behaviour { public string text; public Vector2 pixelOffset; }
	public class GUITexture : Behaviour { public Texture texture; public Rect pixelInset; }
	public class GUIStyle { }
	public class GUISkin : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool loop, playOnAwake;
		public void Stop() { }
		/// <summary>
		/// Only the clip's name is logged, and Stop above does nothing; Unity plays the clip once
		/// at the given volume, and its Stop halts playback.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.Write("PlayOneShot " + clip?.name); }
	}

	public class SerializeField : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
