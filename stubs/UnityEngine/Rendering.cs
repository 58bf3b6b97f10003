// Stand-in for UnityEngine's rendering types (Unity is not rebuilt here): nothing is drawn; Color, Rect,
// Bounds, Material, Texture, Renderer, Camera, Light, ParticleSystem, TextMesh, Font, GUI keep their state.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds only state, as nothing draws, and several members below are narrower than in Unity.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
		/// <summary>
		/// Internal here; Unity's Color.white is public.
		/// </summary>
		internal static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMax
		{
			get { return x + width; }
		}

		public float yMax
		{
			get { return y + height; }
		}
	}

	public struct Bounds
	{
		/// <summary>
		/// Unity's Bounds also has a center, extents, min and max; here only size is kept.
		/// </summary>
		public Vector3 size;
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		/// <summary>
		/// Unity's Material constructors are public and the first takes a Shader; here only code in
		/// this assembly can make one.
		/// </summary>
		internal Material()
		{
		}

		internal Material(Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}

		public void SetColor(string propertyName, Color value)
		{
			// Unity sets any named color property; here a name other than "_Color" is ignored.
			if (propertyName == "_Color")
			{
				color = value;
			}
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		private bool instanced;

		// the world box: a TextMesh's box follows its text and character size; any other mesh is
		// missing art, taken as Unity's unit cube
		public Bounds bounds
		{
			get
			{
				TextMesh text = gameObject.FindComponent(typeof(TextMesh)) as TextMesh;
				Vector3 local = ReferenceEquals(text, null) ? Vector3.one : text.LocalSize();
				Vector3 scale = transform.lossyScale;
				Quaternion r = transform.rotation;
				Vector3 ex = r * new Vector3(local.x * scale.x, 0f, 0f);
				Vector3 ey = r * new Vector3(0f, local.y * scale.y, 0f);
				Vector3 ez = r * new Vector3(0f, 0f, local.z * scale.z);
				Bounds b = new Bounds();
				b.size = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
				return b;
			}
		}

		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		// as in Unity, the first read of material gives this renderer its own copy of the shared one
		public Material material
		{
			get
			{
				if (!instanced || sharedMaterial == null)
				{
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial.name = sharedMaterial.name + " (Instance)";
					instanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = false;
			}
		}

		public Material[] materials
		{
			// Unity returns one material per slot; here the array always has one, the renderer's
			// own copy.
			get { return new Material[] { material }; }
			set { material = value.Length > 0 ? value[0] : null; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		private float fixedAspect;

		public float aspect
		{
			get { return fixedAspect > 0f ? fixedAspect : (rect.width * Screen.width) / (rect.height * Screen.height); }
			set { fixedAspect = value; }
		}

		private float HalfHeightAt(float distance)
		{
			return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeightAt(local.z);
			float nx = h == 0f ? 0f : local.x / (h * aspect);
			float ny = h == 0f ? 0f : local.y / h;
			return new Vector3((rect.x + (nx + 1f) * 0.5f * rect.width) * Screen.width, (rect.y + (ny + 1f) * 0.5f * rect.height) * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = (position.x / Screen.width - rect.x) / rect.width * 2f - 1f;
			float ny = (position.y / Screen.height - rect.y) / rect.height * 2f - 1f;
			float h = HalfHeightAt(position.z);
			Vector3 local = new Vector3(nx * h * aspect, ny * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : (near - transform.position).normalized;
			return new Ray(near, direction);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
	}

	public class ParticleSystem : Component
	{
		private EmissionModule emissionModule = new EmissionModule();

		public EmissionModule emission
		{
			get { return emissionModule; }
		}

		// a struct in Unity that writes through to its particle system; a shared object here does the same
		public class EmissionModule
		{
			public bool enabled = true;
		}
	}

	public class Font : Object
	{
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight,
	}

	public enum TextAlignment
	{
		Left,
		Center,
		Right,
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;

		// the text's size before the transform: a line is characterSize x font size / 10 high
		// (font size 0 is the font's own, 13), a character half as wide
		internal Vector3 LocalSize()
		{
			if (string.IsNullOrEmpty(text) || characterSize <= 0f)
			{
				return Vector3.zero;
			}
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Math.Max(longest, line.Length);
			}
			float lineHeight = characterSize * (fontSize > 0 ? fontSize : 13) * 0.1f;
			return new Vector3(longest * lineHeight * 0.5f, lines.Length * lineHeight * lineSpacing, 0f);
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
