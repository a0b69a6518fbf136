using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DynamicDataTableTests
{
	/// <summary>The data_* text assets DownloadChecker hands over: each parsed by the importer its name picks.</summary>
	[Fact]
	public void LoadParsesEachTextAssetByItsNameAndDropsATableWithABadRow()
	{
		TestPlayer.Start(Path.Combine(AppContext.BaseDirectory, "Data", "DynamicDataTable"));
		DynamicDataTable.Unload();
		var assets = new Dictionary<string, UnityEngine.Object>();
		foreach (string name in new[] { "data_skill", "data_player_rank", "data_bgm" })
			assets.Add(name, Resources.Load(name));

		DynamicDataTable.Load(assets);

		Assert.Equal(2, DynamicDataTable.dataSkillTable.Count);	// the blank line is skipped
		DataSkillRow skill = DynamicDataTable.dataSkillTable[1];
		Assert.Equal(129, skill.id);
		Assert.Equal("$_SKILL_NAME_129", skill.name_ja);	// quotes stripped
		Assert.Equal(15, skill.exec_time);
		Assert.Equal(new[] { 1, 2, 3 }, DynamicDataTable.dataPlayerRankTable.ConvertAll(r => r.id));
		Assert.Equal(112, DynamicDataTable.dataPlayerRankTable[2].next_exp);
		Assert.Null(DynamicDataTable.dataBgmTable);	// "home" is no id: the importer gives no table
		Assert.Null(DynamicDataTable.dataMonsterTable);	// not handed over
	}
}
