// Stand-in for the Unity engine's value types and small static helpers: only what src/ calls.
// Unity is not rebuilt here; these let the game's scripts run outside the editor.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0f, 0f);

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2})"); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		public static readonly Vector3 one = new Vector3(1f, 1f, 1f);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public Vector3 normalized {
			get {
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length > 1e-5f ? new Vector3(x / length, y / length, z / length) : zero;
			}
		}

		public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Vector2 size {
			get { return new Vector2(width, height); }
			set { width = value.x; height = value.y; }
		}
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
		public override string ToString() { return FormattableString.Invariant($"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})"); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The result here never reaches max, since NextDouble is below 1. Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public enum FilterMode { Point = 0, Bilinear = 1 }

	public class HideInInspector : Attribute {
	}

	public static class ColorUtility {
		/// <summary>
		/// "#RRGGBB" or "#RRGGBBAA"; anything else gives false and a default Color.
		/// </summary>
		public static bool TryParseHtmlString(string htmlString, out Color color) {
			color = default(Color);
			// Only the long hex forms are read here. Unity also accepts #RGB, #RGBA and colour
			// names such as "red".
			if (htmlString == null || (htmlString.Length != 7 && htmlString.Length != 9) || htmlString[0] != '#') return false;
			string hex = htmlString.Length == 7 ? htmlString.Substring(1) + "FF" : htmlString.Substring(1);
			if (!uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint rgba)) return false;
			color = new Color((rgba >> 24) / 255f, (rgba >> 16 & 0xFF) / 255f, (rgba >> 8 & 0xFF) / 255f, (rgba & 0xFF) / 255f);
			return true;
		}
	}

	public struct LayerMask {
		/// <summary>
		/// Unity's built-in layer names; the host names the rest, as the editor's tag manager does.
		/// </summary>
		public static readonly string[] layerNames = new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.Concat(new string[26]).ToArray();

		public static int NameToLayer(string layerName) { return Array.IndexOf(layerNames, layerName); }
	}
}

namespace UnityEngine.UI {
}

namespace UnityEngine.SceneManagement {
}
