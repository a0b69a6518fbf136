/*
 * Parses CSV text assets into typed row lists. AbstractTableImporter splits the text into lines on
 * '\n' and each line on ',', and each subclass maps one line's fields by position onto a row
 * constructor. Commas always split, even inside quotes, and double quotes are stripped from string
 * fields afterwards. A parse failure on any line is logged and the whole import returns null
 * instead of a partial list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// テーブルデータのCSVデータをインポートするクラスの基底クラス
/// </summary>
public abstract class AbstractTableImporter<T>
{
	private static char[] ROW_DELIMITERS = { '\n' };
	private static char[] COLUMN_DELIMITERS = { ',' };

	public List<T> Import(TextAsset textAsset)
	{
		// Every non-empty line is treated as data, with no header skipping. With CRLF endings each
		// line keeps a trailing '\r', which int.Parse accepts as whitespace but a last string
		// field would keep.
		string[] rows = textAsset.text.Split(ROW_DELIMITERS);

		try {
			List<T> dataRows = new List<T>();
			foreach (string row in rows) {
				// Skips blank lines, including the empty piece after a trailing newline.
				if (string.IsNullOrEmpty(row)) {
					continue;
				}
				string[] words = row.Split(COLUMN_DELIMITERS);
				dataRows.Add(CreateDataRow(words));
			}
			return dataRows;

		} catch (Exception e) {
			// Callers get null here and have to check for it.
			Debug.LogError(e.ToString());
		}

		return null;
	}

	/// <summary>
	/// Gets one line's fields. A short line or non-numeric text throws, which aborts the whole
	/// import.
	/// </summary>
	protected abstract T CreateDataRow(string[] words);
}

/// <summary>
/// DataBgm.csvをインポートするクラス
/// </summary>
public class DataBgmTableImporter : AbstractTableImporter<DataBgmRow>
{
	protected override DataBgmRow CreateDataRow(string[] words)
	{
		// Three columns: an id, then two strings with their quotes removed.
		return new DataBgmRow(
			int.Parse(words[0]),
			words[1].Replace("\"", string.Empty),
			words[2].Replace("\"", string.Empty)
		);
	}
}

/// <summary>
/// DataEnemySkill.csvをインポートするクラス
/// </summary>
public class DataEnemySkillTableImporter : AbstractTableImporter<DataEnemySkillRow>
{
	protected override DataEnemySkillRow CreateDataRow(string[] words)
	{
		return new DataEnemySkillRow(
			int.Parse(words[0]),					// ID
			words[1].Replace("\"", string.Empty),	// name_ja
			words[2].Replace("\"", string.Empty),	// leader_skill_icon
			int.Parse(words[3]),					// interval
			int.Parse(words[4])						// leader_skill_priority
		);
	}
}

/// <summary>
/// DataEvolution.csvをインポートするクラス
/// </summary>
public class DataEvolutionTableImporter : AbstractTableImporter<DataEvolutionRow>
{
	protected override DataEvolutionRow CreateDataRow(string[] words)
	{
		// Needs 21 columns: base monster, needed level, coin count, then nine pairs of monster id
		// and count.
		return new DataEvolutionRow(
			int.Parse(words[0]),	// base_monster_id
			int.Parse(words[1]),	// need_level
			int.Parse(words[2]),	// needs_gold_coin_num

			int.Parse(words[3]),	// monster_1_id
			int.Parse(words[4]),	// num_1
			
			int.Parse(words[5]),	// monster_2_id
			int.Parse(words[6]),	// num_2
			
			int.Parse(words[7]),	// monster_3_id
			int.Parse(words[8]),	// num_3
			
			int.Parse(words[9]),	// monster_4_id
			int.Parse(words[10]),	// num_4
			
			int.Parse(words[11]),	// monster_5_id
			int.Parse(words[12]),	// num_5
			
			int.Parse(words[13]),	// monster_6_id
			int.Parse(words[14]),	// num_6
			
			int.Parse(words[15]),	// monster_7_id
			int.Parse(words[16]),	// num_7
			
			int.Parse(words[17]),	// monster_8_id
			int.Parse(words[18]),	// num_8
			
			int.Parse(words[19]),	// monster_9_id
			int.Parse(words[20])	// num_9
		);
	}
}

/// <summary>
/// DataGrowth.csvをインポートするクラス
/// </summary>
public class DataGrowthTableImporter : AbstractTableImporter<DataGrowthRow>
{
	protected override DataGrowthRow CreateDataRow(string[] words)
	{
		// Five integer columns; it shares its first three with the monster level layout but ends
		// in grow_num.
		return new DataGrowthRow(
			int.Parse(words[0]),	// target_rarity
			int.Parse(words[1]),	// grow_type
			int.Parse(words[2]),	// level
			int.Parse(words[3]),	// full_exp
			int.Parse(words[4])		// grow_num
		);
	}
}

/// <summary>
/// DataLeaderSkill.csvをインポートするクラス
/// </summary>
public class DataLeaderSkillTableImporter : AbstractTableImporter<DataLeaderSkillRow>
{
	protected override DataLeaderSkillRow CreateDataRow(string[] words)
	{
		return new DataLeaderSkillRow(
			int.Parse(words[0]),					// ID
			words[1].Replace("\"", string.Empty),	// name
			words[2].Replace("\"", string.Empty),	// hud_icon
			words[3].Replace("\"", string.Empty),	// description
			int.Parse(words[4])						// priority
		);
	}
}

/// <summary>
/// DataMonsterLevel.csvをインポートするクラス
/// </summary>
public class DataMonsterLevelTableImporter : AbstractTableImporter<DataMonsterLevelRow>
{
	protected override DataMonsterLevelRow CreateDataRow(string[] words)
	{
		// Same five-column order as growth, except the last column is add_exp.
		return new DataMonsterLevelRow(
			int.Parse(words[0]),	// target_rarity
			int.Parse(words[1]),	// grow_type
			int.Parse(words[2]),	// level
			int.Parse(words[3]),	// full_exp
			int.Parse(words[4])		// add_exp
		);
	}
}
