/*
 * Turns the loaded data tables into static dictionaries and answers lookups for monsters, skills,
 * evolution, levels, growth, items, tips, lessons, BGM and player ranks, while the synthesis
 * getters scan their row arrays directly. CreateDictionary has to run before any getter, since
 * every dictionary starts out null. Most getters return null, 0 or 1 for a missing key instead of
 * throwing. Some tables throw from Dictionary.Add on a duplicate key, while others log or quietly
 * skip it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DataTableUtility
{
	/// <summary>
	/// Keyed by row id; every monster row lands here.
	/// </summary>
	private static Dictionary<int, DataMonsterRow> monsterDictionary;
	/// <summary>
	/// Keyed by book_id, holding only rows whose book_id is above 0.
	/// </summary>
	private static Dictionary<int, DataMonsterRow> monsterBookIdDictionary;
	private static Dictionary<int, DataEvolutionRow> evolutionDictionary;
	private static Dictionary<int, DataSkillRow> skillDictionary;
	private static Dictionary<int, DataEnemySkillRow> enemySkillDictionary;
	private static Dictionary<int, DataLeaderSkillRow> leaderSkillDictionary;

	/// <summary>
	/// The last row of dataPlayerRankTable, which GetPlayerRankData treats as the highest rank by
	/// comparing against its id.
	/// </summary>
	public static DataPlayerRankRow MaxPlayerRank { get; private set; }
	/// <summary>
	/// Level rows grouped by rarity in table order, so Find returns the first match and FindLast
	/// the last.
	/// </summary>
	private static Dictionary<int, List<DataMonsterLevelRow>> monsterLevelDictionary;
	private static Dictionary<int, List<DataGrowthRow>> growthDictionary;
	public static Dictionary<int, MasterMonsterInfo> masterMonsterInfoList { get; private set; }
	private static Dictionary<int, DataItemRow> itemDictionary;
	private static Dictionary<int, DataTipRow> tipsDictionary;
	private static Dictionary<int, DataLessonRow> lessonDictionary;
	private static Dictionary<int, DataBgmRow> bgmDictionary;
	/// <summary>
	/// Label per effect_type, where the first row for each type wins.
	/// </summary>
	private static Dictionary<int, string> specialEffect;
	private static Dictionary<int, string> specialEffectCondition;
	private static Dictionary<int, DataPlayerRankRow> playerRankDictionary;

	public static void CreateDictionary()
	{
		// データベースの作成
		monsterDictionary = new Dictionary<int, DataMonsterRow>();
		monsterBookIdDictionary = new Dictionary<int, DataMonsterRow>();
		// A duplicate id or book_id makes Add throw and stops the rest of the build, leaving later
		// dictionaries null.
		foreach (DataMonsterRow row in DynamicDataTable.dataMonsterTable) {
			monsterDictionary.Add(row.id, row);
			if (row.book_id > 0) {
				monsterBookIdDictionary.Add(row.book_id, row);
			}
		}

		evolutionDictionary = new Dictionary<int, DataEvolutionRow>();
		foreach (DataEvolutionRow row in DynamicDataTable.dataEvolutionTable) {
			// The first row per base monster is kept; later rows for the same monster are logged
			// and skipped.
			if (evolutionDictionary.ContainsKey(row.base_monster_id)) {
				Debug.Log(string.Format("evolutionDictionary => monsterId[{0}] is already exists.", row.base_monster_id));
				continue;
			}
			evolutionDictionary.Add(row.base_monster_id, row);
		}

		skillDictionary = new Dictionary<int, DataSkillRow>();
		foreach (DataSkillRow row in DynamicDataTable.dataSkillTable) {
			// Skill ids have to be unique here, because Add throws on a repeat.
			skillDictionary.Add(row.id, row);
		}

		enemySkillDictionary = new Dictionary<int, DataEnemySkillRow>();
		foreach (DataEnemySkillRow row in DynamicDataTable.dataEnemySkillTable) {
			if (enemySkillDictionary.ContainsKey(row.id)) {
				Debug.Log(string.Format("enemySkillDictionary => skillId[{0}] is already exists.", row.id));
				continue;
			}
			enemySkillDictionary.Add(row.id, row);
		}
		
		leaderSkillDictionary = new Dictionary<int, DataLeaderSkillRow>();
		foreach (DataLeaderSkillRow row in DynamicDataTable.dataLeaderSkillTable) {
			if (leaderSkillDictionary.ContainsKey(row.id)) {
				Debug.Log(string.Format("leaderSkillDictionary => leaderSkillId[{0}] is already exists.", row.id));
				continue;
			}
			leaderSkillDictionary.Add(row.id, row);
		}
		
		specialEffect = new Dictionary<int, string>();
		foreach (var row in DynamicDataTable.dataSpecialEffectTable) {
			if (!specialEffect.ContainsKey(row.effect_type)) {
				specialEffect.Add(row.effect_type, row.label);
			}
		}
		
		specialEffectCondition = new Dictionary<int, string>();
		foreach (var row in DynamicDataTable.dataSpecialEffectConditionTable) {
			if (!specialEffectCondition.ContainsKey(row.condition_type)) {
				specialEffectCondition.Add(row.condition_type, row.label);
			}
		}

		// 図鑑ランキングで使うためのデータ構造を作成(全モンスター分
		masterMonsterInfoList = new Dictionary<int, MasterMonsterInfo>();
		// Must follow the skill build because GetSkillData reads skillDictionary. The skill passed
		// in is null when skill_id is 0 or unknown.
		foreach (DataMonsterRow row in monsterDictionary.Values) {
			DataSkillRow skill = DataTableUtility.GetSkillData(row.skill_id);
			masterMonsterInfoList.Add(row.id, new MasterMonsterInfo(row, skill));
		}

		monsterLevelDictionary = new Dictionary<int, List<DataMonsterLevelRow>>();
		foreach (DataMonsterLevelRow row in DynamicDataTable.dataMonsterLevelTable) {
			// Appends to the rarity's list, creating the list on the first row of that rarity.
			if (monsterLevelDictionary.ContainsKey(row.targer_rarity)) {
				monsterLevelDictionary[row.targer_rarity].Add(row);
			} else {
				monsterLevelDictionary.Add(row.targer_rarity, new List<DataMonsterLevelRow>());
				monsterLevelDictionary[row.targer_rarity].Add(row);
			}
		}

		growthDictionary = new Dictionary<int, List<DataGrowthRow>>();
		foreach (DataGrowthRow row in DynamicDataTable.dataGrowthTable) {
			if (growthDictionary.ContainsKey(row.target_rarity)) {
				growthDictionary[row.target_rarity].Add(row);
			} else {
				growthDictionary.Add(row.target_rarity, new List<DataGrowthRow>());
				growthDictionary[row.target_rarity].Add(row);
			}
		}
		
		bgmDictionary = new Dictionary<int, DataBgmRow>();
		foreach(DataBgmRow row in DynamicDataTable.dataBgmTable) {
			if(!bgmDictionary.ContainsKey(row.id)) {
				bgmDictionary.Add(row.id, row);
			}
		}
		
		itemDictionary = new Dictionary<int, DataItemRow> ();
		// Item and tip rows come from tables whose CreateTable calls are made in
		// OnApplicationBegin, not OnGameBegin.
		foreach (DataItemRow row in DataItemTable.Data) {
			itemDictionary.Add (row.item_type, row);
		}

		tipsDictionary = new Dictionary<int, DataTipRow> ();
		foreach (DataTipRow row in DataTipTable.Data) {
			tipsDictionary.Add (row.tips_id, row);
		}

		lessonDictionary = new Dictionary<int, DataLessonRow> ();
		// Unlike the other tables, the lesson rows are taken straight from CreateTable's return
		// value.
		foreach (DataLessonRow row in DataLessonTable.CreateTable()) {
			lessonDictionary.Add (row.id, row);
		}

		playerRankDictionary = new Dictionary<int, DataPlayerRankRow>();
		foreach (DataPlayerRankRow row in DynamicDataTable.dataPlayerRankTable) {
			playerRankDictionary.Add(row.id, row);
		}
		// Assumes the rank table is ordered by rank; an empty table makes the index -1 and throws.
		MaxPlayerRank = DynamicDataTable.dataPlayerRankTable[DynamicDataTable.dataPlayerRankTable.Count - 1];
	}

	public static int GetMaxLevel(int rarity, int growtype)
	{
		// Returns the level of the last row matching the grow type, e.g. rows at levels 1 to 30
		// for rarity 3 and grow type 2 give 30. A missing rarity or grow type gives 1.
		if (monsterLevelDictionary.ContainsKey(rarity)) {
			 var row = monsterLevelDictionary[rarity].FindLast((DataMonsterLevelRow obj) => {
				return obj.grow_type == growtype;
			});
			return row != null ? row.level : 1;
		}

		return 1;
	}

	public static float GetGrowthPoint(MonsterInfo info)
	{
		// grow_num is a percentage, so 120 becomes 1.2; a missing row gives 1.
		if (growthDictionary.ContainsKey(info.Rarity)) {
			var row = growthDictionary[info.Rarity].Find((DataGrowthRow obj) => {
				return obj.level == info.Level && obj.grow_type == info.GrowType;
			});
			return row != null ? row.grow_num * 0.01f : 1f; 
		}

		return 1f;
	}

	public static int GetExp(int level, MonsterInfo info)
	{
		// Needs an exact level and grow type match, otherwise 0.
		if (monsterLevelDictionary.ContainsKey(info.Rarity)) {
			var row = monsterLevelDictionary[info.Rarity].Find((DataMonsterLevelRow obj) => {
				return obj.level == level && obj.grow_type == info.GrowType;
			});
			return row != null ? row.add_exp : 0;
		}
		
		return 0;
	}

	public static int GetExp(int level, int rarity, int growType)
	{
		if (monsterLevelDictionary.ContainsKey(rarity)) {
			var row = monsterLevelDictionary[rarity].Find((DataMonsterLevelRow obj) => {
				return obj.level == level && obj.grow_type == growType;
			});
			return row != null ? row.add_exp : 0;
		}
		
		return 0;
	}
	
	public static int GetExp(int rank, PlayerParameter param)
	{
		// Returns next_exp of that rank, or 0 above the highest rank.
		DataPlayerRankRow rankRow = GetPlayerRankData(rank);
		return rankRow != null ? rankRow.next_exp : 0;
	}

	public static DataMonsterRow GetMonsterData(int monsterId)
	{
		if (monsterDictionary.ContainsKey(monsterId)) {
			return monsterDictionary[monsterId];
		}
		return null;
	}

	public static DataMonsterRow GetMonsterDataByBookId(int bookId)
	{
		if (monsterBookIdDictionary.ContainsKey(bookId)) {
			return monsterBookIdDictionary[bookId];
		}
		return null;
	}

	public static DataSkillRow GetSkillData(int skill_id)
	{
		if ((skill_id > 0) && (skillDictionary.ContainsKey(skill_id))) {
			return skillDictionary[skill_id];
		}
		return null;
	}

	public static DataPlayerRankRow GetPlayerRankData(int rank)
	{
		// At or below the top rank's id it indexes directly, so a rank with no row, such as 0,
		// throws KeyNotFoundException; above it the result is null.
		return rank <= DataTableUtility.MaxPlayerRank.id ? playerRankDictionary[rank] : null;
	} 

	public static DataEvolutionRow GetEvolutionData(int base_monster_id)
	{
		if (evolutionDictionary.ContainsKey(base_monster_id)) {
			return evolutionDictionary[base_monster_id];
		}
		return null;
	}

	public static bool ExistsEvolutionData(int monster_id)
	{
		return evolutionDictionary.ContainsKey(monster_id);
	}

	public static int GetEvolveGoldCoin(int rarity)
	{
		// First row for the rarity wins; a missing rarity costs 0 coins.
		DataSynthesisTransCoinRow row = System.Array.Find(DataSynthesisTransCoinTable.Data, (DataSynthesisTransCoinRow obj) => { return obj.rarity == rarity; });
		return row != null ? row.use_coin_num : 0;
	}

	public static float GetSynthesisRarity(int rarity)
	{
		DataSynthesisRarityRow row = System.Array.Find(DataSynthesisRarityTable.Data, (DataSynthesisRarityRow obj) => { return obj.rarity == rarity; });
		// Percent to factor, e.g. 150 gives 1.5. A missing row gives 0, which zeroes the product
		// in CalcSynthesisExp.
		return row != null ? row.exp_rate * 0.01f : 0f;
	}

	public static float GetSynthesisKind(int type)
	{
		DataSynthesisKindRow row = System.Array.Find(DataSynthesisKindTable.Data, (DataSynthesisKindRow obj) => { return obj.kind_type == type; });
		return row != null ? row.rate * 0.01f : 0f;
	}
	
	public static float GetSynthesisProperty(int type)
	{
		DataSynthesisPropertyRow row = System.Array.Find(DataSynthesisPropertyTable.Data, (DataSynthesisPropertyRow obj) => { return obj.property_type == type; });
		return row != null ? row.exp_rate * 0.01f : 0f;
	}

	public static float GetSynthesisLevel(int level)
	{
		DataSynthesisLevelRow row = System.Array.Find(DataSynthesisLevelTable.Data, (DataSynthesisLevelRow obj) => { return obj.material_level == level; });
		return row != null ? row.rate * 0.01f : 0f;
	}

	public static int CalcSynthesisExp(MonsterInfo target, MonsterInfo material)
	{
		// Type 1 means same attribute (or same monster for kindType), and 2 means different.
		var propetyType = target.Attribute == material.Attribute ? 1 : 2;
		var kindType = target.Id == material.Id ? 1 : 2;

		float baseNumber = 30f;
		float kindRate = GetSynthesisKind(kindType);
		float levelRate = GetSynthesisLevel(material.Level);
		float propertyRate = GetSynthesisProperty(propetyType);
		float repeatRate = 1.0f;
		float synthesisCount = material.Compsit;
		float RarityRate = GetSynthesisRarity(material.Rarity);
		// Example: kind 1.5, the other rates 1.0, Compsit 2 give 30 × 1.5 × 2 = 90. The added 0.01
		// makes an exact .5 round up, where RoundToInt would go to the even number.
		return Mathf.RoundToInt(baseNumber * kindRate * RarityRate * levelRate * propertyRate * repeatRate * synthesisCount + 0.01f);
	}

	public static DataItemRow GetItemRow (int res_type)
	{
		if (itemDictionary.ContainsKey (res_type)) {
			return itemDictionary [res_type];
		}
		return null;
	} 

	public static DataStaffcreditRow[] GetStaffMonster (int showIndex)
	{
		return System.Array.FindAll (DataStaffcreditTable.Data, (DataStaffcreditRow obj) => { return obj.show_index == showIndex; });
	}

	public static DataEnemySkillRow GetEnemySkillData(int enemy_skill_id)
	{
		// Ids of 0 or below mean no skill.
		if ((enemy_skill_id > 0) && (enemySkillDictionary.ContainsKey(enemy_skill_id))) {
			return enemySkillDictionary[enemy_skill_id];
		}
		return null;
	}
	
	public static DataLeaderSkillRow GetLeaderSkillData(int leader_skill_id)
	{
		if ((leader_skill_id > 0) && (leaderSkillDictionary.ContainsKey(leader_skill_id))) {
			return leaderSkillDictionary[leader_skill_id];
		}
		return null;
	}
	
	public static string GetSpecialEffectLabel(int effect_type)
	{
		if (specialEffect.ContainsKey(effect_type)) {
			return specialEffect[effect_type];
		}
		return null;
	}
	
	public static string GetSpecialEffectConditionLabel(int condition_type)
	{
		if (specialEffectCondition.ContainsKey(condition_type)) {
			return specialEffectCondition[condition_type];
		}
		return null;
	}
	
	//　属性、種族、レアで絞り込んだ図鑑IDの一覧を返す 0以下の条件は絞り込まない
	public static List<int> GetBookIdList(int attribute, int species, int rarity)
	{
		// Ids follow monsterDictionary's enumeration order and are not sorted here; only rows with
		// book_id exactly 0 are left out.
		var resultIds = new List<int>();
		foreach (DataMonsterRow row in monsterDictionary.Values) {
			if(row.book_id == 0)
			{
					continue;
			}
			//属性チェック
			if ( attribute > 0 && attribute != row.attribute) {
					continue;
			}

			//種族チェック
			if ( species > 0 && species != row.assortment) {
					continue;
			}
			
			//レアチェック
			if ( rarity > 0 && rarity != row.rarity ) {
					continue;
			}

			resultIds.Add(row.book_id);
		}
		
		return resultIds;
	}

	public static DataTipRow GetTipsRow (int tips_id)
	{
		if (tipsDictionary.ContainsKey (tips_id)) {
			return tipsDictionary [tips_id];
		}
		return null;
	}

	public static DataLessonRow GetLessonRow(int id)
	{
		if(lessonDictionary.ContainsKey(id)) {
			return lessonDictionary[id];
		}
		return null;
	}

	public static DataBgmRow GetBgmRow(int id)
	{
		if (bgmDictionary.ContainsKey(id)) {
			return bgmDictionary[id];
		}
		return null;
	}
}
