using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTableUtilityTests
{
	/// <summary>DownloadChecker's order: load the shipped data_* tables, begin the game, unload; the look-ups stay.</summary>
	[Fact]
	public void GameBeginBuildsTheLookUpsFromTheShippedTables()
	{
		TestPlayer.Start();
		MenuPlayer.LoadTables();

		DataMonsterRow monster = DataTableUtility.GetMonsterData(5019);
		Assert.Equal("$_SKILL_NAME_129", DataTableUtility.GetSkillData(monster.skill_id).name_ja);
		Assert.Equal(6019, DataTableUtility.GetEvolutionData(monster.id).evolution_monster_id);
		Assert.Equal(monster.id, DataTableUtility.GetMonsterDataByBookId(monster.book_id).id);
		Assert.Equal(MonsterLevelMaxTable.Data[monster.rarity], DataTableUtility.GetMaxLevel(monster.rarity, monster.grow_type));
		Assert.Equal("$_STAMINA_MEDICINE", DataTableUtility.GetItemRow(ConstResourceType.STAMINA_MEDICINE).name);
		Assert.Equal(1.5f, DataTableUtility.GetSynthesisKind(1));

		Assert.Null(DataTableUtility.GetMonsterData(9999));
		Assert.Null(DataTableUtility.GetSkillData(0));
		Assert.Null(DataTableUtility.GetPlayerRankData(DataTableUtility.MaxPlayerRank.id + 1));
		Assert.Equal(1, DataTableUtility.GetMaxLevel(99, 1));
	}
}
