using UnityEngine;

/// <summary>
/// 属性ごとの表示色(ボスの属性でステージの帯を塗る).
/// </summary>
public static class ConstAttribute
{
	public static Color GetColor(int attribute)
	{
		switch (attribute)
		{
		case 1: return new Color(0.80f, 0.20f, 0.15f);	// 火
		case 2: return new Color(0.15f, 0.40f, 0.80f);	// 水
		case 3: return new Color(0.20f, 0.65f, 0.20f);	// 木
		case 4: return new Color(0.85f, 0.75f, 0.20f);	// 光
		case 5: return new Color(0.50f, 0.20f, 0.65f);	// 闇
		default: return MenuColor.Normal;				// 無
		}
	}
}
