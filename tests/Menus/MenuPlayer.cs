using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>What the menu tests share: the shipped tables loaded as DownloadChecker does, and the player's data object with a box of monsters.</summary>
static class MenuPlayer
{
	public static void LoadTables()
	{
		var assets = new Dictionary<string, Object>();
		foreach (string name in new[] { "data_monster", "data_skill", "data_evolution", "data_enemy_skill", "data_leader_skill",
			"data_monster_level", "data_growth", "data_special_effect", "data_special_effect_condition", "data_bgm", "data_player_rank" })
			assets.Add(name, Resources.Load(name));
		DynamicDataTable.Load(assets);
		DataTableInitializer.RequestReload();
		DataTableInitializer.OnApplicationBegin();
		DataTableInitializer.OnGameBegin();
		DynamicDataTable.Unload();
	}

	/// <summary>The "PlayerDataStrap" object PlayerDataUtility finds, holding these monsters (uid, monster id, level, got at).</summary>
	public static PlayerData WithMonsters(params long[][] monsters)
	{
		var data = new GameObject("PlayerDataStrap").AddComponent<PlayerData>();
		var list = new List<MessageMonsterInfo>();
		foreach (long[] m in monsters)
			list.Add(new MessageMonsterInfo(m[0], (int)m[1], (int)m[2], 0, 1, 100, 0, 0, m[3]));
		data.PlayerMyMonster.Create(new MessageGetMonstersResponse(0, list));
		return data;
	}
}
