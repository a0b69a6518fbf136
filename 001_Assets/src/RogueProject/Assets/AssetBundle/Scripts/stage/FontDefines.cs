/*
 * Shared colors for damage numbers by element, critical hits and healing, and for the coin counter
 * by coin type, plus a counter font size. All are mutable static fields, so a change made anywhere
 * is seen by every reader, such as GoldCoinCounter.SetCoinColor.
 */
using UnityEngine;

public class FontDefines {


	public static Color DamageColorFire = new Color(1.0f, 0.25490198f, 0.078431375f, 1.0f);
	public static Color DamageColorWater = new Color(0.078431375f, 0.98039216f, 1.0f, 1.0f);
	public static Color DamageColorWood = new Color(0.078431375f, 1.0f, 0.3529412f, 1.0f );
	public static Color DamageColorLight = new Color(0.98039216f, 1.0f, 0.15686275f, 1.0f);
	public static Color DamageColorDark = new Color(0.78431374f, 0.39215687f, 1.0f, 1.0f);
	public static Color DamageColorNothing = new Color(0.98039216f, 0.98039216f, 0.98039216f, 1.0f);
	public static Color DamageColorCritical = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public static Color HealColor = new Color(0.5882353f, 1.0f, 0.5882353f, 1.0f);

	/// <summary>
	/// GoldCoinCounter.SetCoinColor picks one of these three for its digits.
	/// </summary>
	public static Color CoinNumGold = new Color(1.0f, 0.9411765f, 0.0f, 1.0f);
	public static Color CoinNumPurple = new Color(0.78431374f, 0.0f, 1.0f, 1.0f);
	public static Color CoinNumPvp = new Color(0.972549f, 0.2f, 0.09411765f, 1.0f);


	public static float CounterFontSize = 40.0f;
}
