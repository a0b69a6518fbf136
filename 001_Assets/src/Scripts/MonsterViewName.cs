/*
 * Turns monster rows and numeric codes into display text through StaticMessage message keys. The
 * code arrays are indexed directly by the value, so index 0 is the "all" entry (empty for grow
 * type). A negative or too large code throws IndexOutOfRangeException.
 */
using UnityEngine;

public class MonsterViewName
{
	private static string[] viewAttributeName = {
		"$_ATTRIBUTE_ALL",
		"$_FIRE",
		"$_WATER",
		"$_WOOD",
		"$_LIGHT",
		"$_SHADOW",
		"$_NOTHING",
	};

	private static string[] viewSpeciesName = {
		"$_SPECIES_ALL",
		"$_DEMI_HUMAN",
		"$_BEAST",
		"$_HEAVEN",
		"$_HELL",
		"$_DRAGON",
	};

	private static string[] viewGrowTypeName = {
		string.Empty,
		"$_FAST",
		"$_NORMAL",
		"$_SLOW",
	};

	private static string[] viewRarityName = {
		"$_RARITY_ALL",
		"$_RARITY_N",
		"$_RARITY_NP",
		"$_RARITY_G",
		"$_RARITY_GP",
		"$_RARITY_R",
		"$_RARITY_RP",
		"$_RARITY_SR",
		"$_RARITY_SRP",
		"$_RARITY_UR",
		"$_RARITY_URP",
		"$_RARITY_LR",
		"$_RARITY_LRP",
		"$_RARITY_GR",
		"$_RARITY_GRP",
	};

	public static string Name(DataMonsterRow row)
	{
		// No null check here, unlike the leader skill overload.
		return StaticMessage.GetMessage(row.name_ja);
	}

	public static string Name(int monsterId)
	{
		// Unknown ids return null without calling StaticMessage.
		DataMonsterRow row = DataTableUtility.GetMonsterData(monsterId);
		if (row != null) {
			return Name(row);
		}
		return null;
	}

	public static string Name(DataSkillRow row)
	{
		return StaticMessage.GetMessage(row.name_ja);
	}

	public static string Name(DataLeaderSkillRow row)
	{
		// A null row yields an empty string, not null.
		if (row != null) {
			return StaticMessage.GetMessage(row.name);
		} else {
			return string.Empty;
		}
	}

	public static string Attribute(int attribute)
	{
		return StaticMessage.GetMessage(viewAttributeName[attribute]);
	}

	public static string Species(int species)
	{
		return StaticMessage.GetMessage(viewSpeciesName[species]);
	}

	public static string GrowType(int type)
	{
		return StaticMessage.GetMessage(viewGrowTypeName[type]);
	}

	public static string Rarity(int rarity)
	{
		return StaticMessage.GetMessage(viewRarityName[rarity]);
	}
}
