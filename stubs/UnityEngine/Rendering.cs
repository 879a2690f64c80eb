// Stand-in for the Unity engine: textures, materials, meshes, renderers and the camera.
// Nothing is drawn; each part keeps what it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public class Font : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, unlike Unity, where Find returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			shader = source.shader;
			foreach (KeyValuePair<string, Color> c in source._colors) _colors[c.Key] = c.Value;
			foreach (KeyValuePair<string, Vector2> o in source._offsets) _offsets[o.Key] = o.Value;
			foreach (KeyValuePair<string, Vector2> s in source._scales) _scales[s.Key] = s.Value;
		}

		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return _colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
		internal Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return _offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
		public void SetTextureScale(string propertyName, Vector2 scale) { _scales[propertyName] = scale; }
		internal Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return _scales.TryGetValue(propertyName, out v) ? v : new Vector2(1, 1);
		}
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	/// <summary>
	/// Keeps its materials. As in the engine, reading material or materials gives this renderer its
	/// own copies first, so clones of one prefab do not share them.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials = new Material[] { new Material((Shader)null) };
		[NonSerialized] bool _own;

		public Material material
		{
			get { return materials[0]; }
			set { _materials = new Material[] { value }; _own = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!_own)
				{
					_own = true;
					Material[] copies = new Material[_materials.Length];
					for (int i = 0; i < copies.Length; i++) copies[i] = new Material(_materials[i]);
					_materials = copies;
				}
				return _materials;
			}
			set { _materials = value; _own = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Animation : Behaviour
	{
		internal string playing;
		/// <summary>
		/// Every name is recorded and true is returned, whereas Unity's Play returns false when
		/// there is no such clip to play.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	/// <summary>A perspective camera looking along its transform's forward.</summary>
	public class Camera : Behaviour
	{
		internal float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((v.x / (v.z * t * aspect) + 1) * 0.5f, (v.y / (v.z * t) + 1) * 0.5f, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
