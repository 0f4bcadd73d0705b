using UnityEngine;

public class ColorCon {
	/// <summary>
	/// Six hex digits RRGGBB with no '#' give an opaque colour, each channel over 255.
	/// </summary>
	public static Color HexToRGB(string hex){
		float r = System.Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
		float g = System.Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
		float b = System.Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
		return new Color(r, g, b, 1f);
	}
}
