/*
 * Three fixed RGB colors with components in the 0–1 range and default full alpha, built anew on
 * every read.
 */
using UnityEngine;

/// <summary>
/// メニュー別背景色
/// </summary>
public class MenuColor {
	
	public static Color Normal {
		get { return new Color(0.7882353f, 0.49411765f, 0.1764706f); }
	}
	
	public static Color Special {
		get { return new Color(0.19607843f, 0.40784314f, 0.53333336f); }
	}
	
	public static Color Party {
		get { return new Color(0.1764706f, 0.7882353f, 0.36078432f); }
	}
}
