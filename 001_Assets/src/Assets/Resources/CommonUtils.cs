/*
 * Formatting and lookup helpers for display text. Item and monster names come from data-table
 * rows, and item names are message keys resolved through StaticMessage. Price and quantity strings
 * join a culture-formatted number with a pluralized item name. The Try variants return false and a
 * null name when a row is missing, and the Get variants turn that into an empty string.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonUtils {

	public static string NewLine() {
		return NewLine (1);
	}

	public static string NewLine(int num) {
		string newLines = string.Empty;
		// A num of zero or less returns an empty string.
		for (int i = 0; i < num; ++i) {
			newLines += "\n";
		}
		return newLines;
	}

	// 日付を表示用に整形する
	public static string FormatDate(DateTime date)
	{
		return date.ToString("M/d/yy HH:mm:ss");
	}

	// 数値を表示用に整形する
	public static string FormatNumber(int num)
	{
		// n0 adds group separators and no decimals in the current culture, so 1234567 becomes
		// "1,234,567" under US English.
		return string.Format("{0:n0}", num);
	}

    // 貨幣 (整形済み) を作る
    public static string FormatPrice(int qty, int resType)
    {
        DataItemRow itemRow = DataTableUtility.GetItemRow(resType);
        if (itemRow != null) {
	        return FormatPrice (qty, itemRow.name);    	
        }
        return string.Empty;
    }

    // 貨幣 (整形済み) を作る
    public static string FormatPrice(int qty, string coins) 
    {
		return string.Format ("{0:n0} {1}", qty, Pluralize (coins, qty));    
    }

	public static string FormatRank(int number) {
		// Zero and negatives skip the ordinal lookup and print as plain digits.
		if (number <= 0) {
			return number.ToString ();
		}
		string rankStaticMsgKey;
		// Numbers ending in 11, 12 or 13 take the generic suffix before the last digit is checked.
		// For example, 112 % 100 = 12 gives NTH, while 122 falls through and 122 % 10 = 2 gives
		// 2ND.
		switch (number % 100) {
		case 11: case 12: case 13:
			rankStaticMsgKey = "$_RANK_NTH";
			break;
		default:
			rankStaticMsgKey = null;
			break;
		}
		if (rankStaticMsgKey == null) {
			switch (number % 10) {
			case 1:
				rankStaticMsgKey = "$_RANK_1ST";
				break;
			case 2:
				rankStaticMsgKey = "$_RANK_2ND";
				break;
			case 3:
				rankStaticMsgKey = "$_RANK_3RD";
				break;
			default:
				rankStaticMsgKey = "$_RANK_NTH";
				break;
			}
		}
		// The ordinal message is a format string that receives the separator-formatted number.
		return string.Format (StaticMessage.GetMessage (rankStaticMsgKey), FormatNumber (number));
	}

    // アイテム名を単複変換してくれる
    public static string Pluralize(int resType, int qty) 
    {
        DataItemRow itemRow = DataTableUtility.GetItemRow(resType);
        if (itemRow != null) {
	        return Pluralize (itemRow.name, qty);
        }
        return string.Empty;
    }

    // アイテム名を単複変換してくれる
    public static string Pluralize(string key, int qty) 
    {
        // Only an upper-case trailing S counts, and TrimEnd strips every trailing S. Quantity 1
        // turns "COINS" into "COIN", and any other quantity, including 0, turns "COIN" into
        // "COINS". The adjusted key, not the displayed text, is then looked up.
        bool endsWithS = key.EndsWith("S");
        if (qty == 1)
        {
            if (endsWithS)
            {
                key = key.TrimEnd(new char[] { 'S' });
            }
        }
        else
        {
            if (!endsWithS)
            {
                key += "S";
            }
        }

        return StaticMessage.GetMessage(key);
    }

    // 数量と名称を整形
    public static string FormatQtyAndName(int qty, string name)
    {
        return FormatPrice(qty, name);
    }

    // プレゼントグループを表示する名称を取得
    public static bool TryGetPresentViewName(MessagePresentGroupInfo presentGroupInfo, out string name)
    {
		// アイテムの場合
		if (0 < presentGroupInfo.Items.Count) {
			// Items take priority over monsters, and only the first entry is named; a group with
			// neither gives false.
			MessageResourceInfo item = presentGroupInfo.Items [0];
			name = FormatPrice(item.Num, item.ResType);
			return true;
		}
		// モンスターの場合
		else if (0 < presentGroupInfo.Monsters.Count) {
			MessageMonsterInfo monster = presentGroupInfo.Monsters [0];
			return TryGetMonsterName(monster.MonsterId, out name);
		}

		// 予期せぬ場合：未実装のプレゼント
		name = null;
		return false;
    }

    public static List<string> TryGetCampaignItemsViewName(MessagePresentGroupInfo presentGroupInfo)
    {
        var list = new List<string>();
        if (0 < presentGroupInfo.Items.Count)
        {
            foreach (var item in presentGroupInfo.Items)
            {
                string name;
                // Items without a data row are skipped. The looked-up name is not used, because
                // FormatPrice builds the quantity-and-name text. Items are listed before monsters.
                if (TryGetItemName(item.ResType, out name))
                {
                    var s = FormatPrice(item.Num, item.ResType);
                    list.Add(s);
                }
            }
        }
        if (0 < presentGroupInfo.Monsters.Count)
        {
            foreach (var monster in presentGroupInfo.Monsters)
            {
                string name;
                if (TryGetMonsterName(monster.MonsterId, out name))
                {
                    list.Add(name);
                }
            }
        }
        return list;
    }

	// プレゼントグループを表示する名称を取得
	public static bool TryGetItemOrMonsterName(MessagePresentGroupInfo presentGroupInfo, out string name)
	{
		int resourceType = 0;
		int monsterId = 0;

		// アイテムの場合
		if (0 < presentGroupInfo.Items.Count) {
			resourceType = presentGroupInfo.Items [0].ResType;
		}
		// モンスターの場合
		else if (0 < presentGroupInfo.Monsters.Count) {
			monsterId = presentGroupInfo.Monsters [0].MonsterId;
		}

		// A group with neither items nor monsters passes zeros, which takes the item path with
		// resource type 0.
		return TryGetItemOrMonsterName (resourceType, monsterId, out name);
	}

	public static bool TryGetItemOrMonsterName(int resourceType, int monsterId, out string name) {
		// A monster id below 1 means no monster. For example, (5, 0) looks up item 5, while (5, 3)
		// ignores the resource type and looks up monster 3.
		if (monsterId < 1) {
			return TryGetItemName (resourceType, out name);
		} else {
			return TryGetMonsterName (monsterId, out name);
		}
	}

	public static string GetItemOrMonsterName(int resourceType, int monsterId) {
		string name;
		if (TryGetItemOrMonsterName (resourceType, monsterId, out name)) {
			return name;
		}
		return string.Empty;
	}

	// アイテム名を取得
	public static bool TryGetItemName(int resourceType, out string name) {

		DataItemRow itemRow = DataTableUtility.GetItemRow(resourceType);
		if (itemRow != null) {
			name = StaticMessage.GetMessage(itemRow.name);
			return true;
		}
			
		// 予期せぬ場合
		name = null;
		return false;
	}

	public static string GetItemName(int resourceType) {
		string name;
		if (TryGetItemName (resourceType, out name)) {
			return name;
		}
		return string.Empty;
	}

	// モンスター名を取得
	public static bool TryGetMonsterName(int monsterId, out string name) {
		DataMonsterRow monsterRow = DataTableUtility.GetMonsterData(monsterId);
		if (monsterRow != null) {
			name = MonsterViewName.Name (monsterRow);
			return true;
		}

		// 予期せぬ場合
		name = null;
		return false;
	}

	public static string GetMonsterName(int monsterId) {
		string name;
		if (TryGetMonsterName (monsterId, out name)) {
			return name;
		}
		return string.Empty;
	}

	public static bool IsUnitMai(int resourceType)
	{
		// Returns true only for the resource type codes listed here; every other value, including
		// 0, gives false.
		switch (resourceType) {
		case 100:
		case 101:
		case 102:
		case 103:
		case 104:
		case 106:
		case 110:
		case 111:
		case 203:
		case 205:
		case 206:
		case 501:
		case 502:
		case 400:
			return true;
		}
		return false;
	}
}
