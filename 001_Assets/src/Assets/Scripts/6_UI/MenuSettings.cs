/*
 * SortOrder persists in PlayerPrefs and is saved on each write, but it is clamped to
 * 0..MonsterMenuSortOrder.Max-1 only on read; the three focus values live in memory only.
 */
using UnityEngine;

public static class MenuSettings {
	const float MESSAGE_SPEED = 0.022222223f;
	
	public static int    SortOrder   {
		get {
			return Mathf.Clamp(PlayerPrefs.GetInt("SortOrder", 0), 0, MonsterMenuSortOrder.Max - 1);
		} set {
			PlayerPrefs.SetInt("SortOrder", value);
			PlayerPrefs.Save();
		}
	}
	
	public static float  MessageSpeed { get {return MESSAGE_SPEED;} }

	public static int    FocusAttribute { get; set; }
	public static int    FocusSpecies { get; set; }
	public static int    FocusRarity { get; set; }
}
