/*
 * Keeps each master table as a static list that Load fills from named text assets and Unload
 * drops. Load walks the given dictionary, picks an importer by exact key name, and replaces only
 * the list for that key. Lists whose key is absent keep their previous value, which is null at
 * start. Callers read the public lists directly, so a list stays null until its asset is loaded
 * and again after Unload.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// □ 自動生成時共通ヘッダー
/// ※このファイルは自動生成されます。修正しても構いませんが上書きされます。
/// </summary>
public class DynamicDataTable
{
		public static List<DataPlayerRankRow> dataPlayerRankTable                                     = null;
		public static List<DataMonsterRow> dataMonsterTable                                 = null;
		public static List<DataSkillRow> dataSkillTable                                     = null;
		public static List<DataEvolutionRow> dataEvolutionTable                             = null;
		public static List<DataEnemySkillRow> dataEnemySkillTable                           = null;
		public static List<DataLeaderSkillRow> dataLeaderSkillTable                         = null;
		public static List<DataMonsterLevelRow> dataMonsterLevelTable                       = null;
		public static List<DataGrowthRow> dataGrowthTable                                   = null;
		public static List<DataSpecialEffectRow> dataSpecialEffectTable                     = null;
		public static List<DataSpecialEffectConditionRow> dataSpecialEffectConditionTable   = null;
		public static List<DataBgmRow> dataBgmTable = null;

	/// <summary>
	/// Entries that are not a TextAsset, or whose key matches none of the eleven names, are logged
	/// with Debug.LogError and skipped, so one bad entry does not stop the rest. Matching uses
	/// string.Equals, which is case-sensitive, so "Data_monster" is treated as unknown.
	/// </summary>
	public static void Load(Dictionary<string , UnityEngine.Object> dataTable)
	{
			foreach(string key in dataTable.Keys)
			{
					// The as cast yields null for any other asset type, which sends the entry to
					// the error branch at the bottom.
					TextAsset textAsset = dataTable[key] as TextAsset;
					if(textAsset != null)
					{
							if(key.Equals("data_monster"))
							{
								// Assignment replaces the static reference, so code still holding
								// the previous list keeps seeing that list.
								dataMonsterTable = new DataMonsterTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_skill"))
							{
								dataSkillTable = new DataSkillTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_evolution"))
							{
								dataEvolutionTable = new DataEvolutionTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_enemy_skill"))
							{
								dataEnemySkillTable = new DataEnemySkillTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_leader_skill"))
							{
								dataLeaderSkillTable = new DataLeaderSkillTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_monster_level"))
							{
								dataMonsterLevelTable = new DataMonsterLevelTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_growth"))
							{
								dataGrowthTable = new DataGrowthTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_special_effect"))
							{
								dataSpecialEffectTable = new DataSpecialEffectTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_special_effect_condition"))
							{
								dataSpecialEffectConditionTable = new DataSpecialEffectConditionTableImporter().Import(textAsset);
							}else
							if(key.Equals("data_bgm"))
							{
								dataBgmTable = new DataBgmTableImporter().Import(textAsset);
							}else
		                    if (key.Equals("data_player_rank"))
		                    {
		                        dataPlayerRankTable = new DataPlayerRankTableImporter().Import(textAsset);
		                    }
                            else
                            {
								Debug.LogError("unknown datatable " + key );
							}
					} else {
								Debug.LogError("unknown datatable " + key );
					}
			}
	}
	/// <summary>
	/// Resets all eleven tables to null; reading any table afterwards needs a fresh Load.
	/// </summary>
	public static void Unload()
	{
				dataMonsterTable = null;
				dataSkillTable = null;
				dataEvolutionTable = null;
				dataEnemySkillTable = null;
				dataLeaderSkillTable = null;
				dataMonsterLevelTable = null;
				dataGrowthTable = null;
				dataSpecialEffectTable = null;
				dataSpecialEffectConditionTable = null;
				dataBgmTable = null;
				dataPlayerRankTable = null;
	}
}
