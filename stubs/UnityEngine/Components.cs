// Stand-in for Unity's built-in components and rendering objects. Nothing is drawn: each keeps the
// values that the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
		public Color color = Color.white;
		public float spotAngle = 30f;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material(null);
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {
	}

	/// <summary>
	/// No animation plays: the animator keeps the names of the triggers set.
	/// </summary>
	public class Animator : Behaviour {
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Collider2D : Behaviour {
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Texture : Object {
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class RenderTexture : Texture {
		public int depth;

		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public class Shader : Object {
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture value) ? value : null; }
	}

	public static class Graphics {
		/// <summary>
		/// The material of the last blit; nothing is drawn.
		/// </summary>
		public static Material lastMaterial { get; private set; }

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { lastMaterial = mat; }
	}
}
