/*
 * Static helpers for summons. It finds the GachaEvent object among loaded objects, loads the
 * "GachaEvent" scene additively when none is present, and maps a summon type to its display name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ガチャまわりのUtility
/// </summary>
public static class GachaUtility
{
	/// <summary>
	/// Searches loaded objects on every access, so it returns null until a GachaEvent exists, for
	/// example before PrepareDemo finishes.
	/// </summary>
	public static GachaEvent Demo
	{
		get {
			GachaEvent demo = Object.FindObjectOfType(typeof(GachaEvent)) as GachaEvent;
			return demo;
		}
	}

	/// <summary>
	/// Must be run as a coroutine. When a GachaEvent already exists it ends without loading.
	/// Otherwise it yields on the async load, so a caller that yields on it resumes once the load
	/// is done.
	/// </summary>
	public static IEnumerator PrepareDemo()
	{
		if (Demo == null)
		{
			AsyncOperation async = Application.LoadLevelAdditiveAsync("GachaEvent");
			yield return async;
		}
	}

    /// <summary>
    /// 指定した召喚の名称を返す
    /// </summary>
    /// <param name="type">召喚ID ※プロトコルのGachaType参照</param>
    public static string GetGachaName(int type)
    {
        // Any type not listed returns "UNKNOWN_GACHA#" plus the number, so 99 gives
        // "UNKNOWN_GACHA#99" instead of throwing.
        switch (type)
        {
            case ConstGacha.TYPE_BIG:
                // 豪華召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_BIG");

            case ConstGacha.TYPE_BOX_DELUXE:
                // 豪華召喚(BOX)
                return StaticMessage.GetMessage("$_GACHA_TITLE_BOX_DELUXE");

            case ConstGacha.TYPE_BOX_SPECIAL:
                // 特別召喚(BOX)
                return StaticMessage.GetMessage("$_GACHA_TITLE_BOX_SPECIAL");

            case ConstGacha.TYPE_DELUXE:
                // 豪華真・降誕召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_DELUXE");

            case ConstGacha.TYPE_FEATURED:
                // 発表会召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_FEATURED");

            case ConstGacha.TYPE_MAGICAL:
                // 魔法召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_MAGICAL");

            case ConstGacha.TYPE_NORMAL:
                // 通常召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_NORMAL");

            case ConstGacha.TYPE_PREMIUM:
                // プレミアム召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_PREMIUM");

            case ConstGacha.TYPE_SPECIAL:
                // 特別召喚
                return StaticMessage.GetMessage("$_GACHA_TITLE_SPECIAL");

            default:
                // ガチャ名表示(不正なタイプ)
                return "UNKNOWN_GACHA#" + type;
        }
    }
}
