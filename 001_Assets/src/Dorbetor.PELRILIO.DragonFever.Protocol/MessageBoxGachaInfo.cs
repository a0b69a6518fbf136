/*
 * Carries the settings of one box gacha under the message name "box_gacha_info" and converts them
 * to and from a Hashtable keyed by snake_case names. FromObject starts from a default instance and
 * copies over only the keys whose values have the expected runtime type, so absent or mistyped
 * entries leave zeros and empty lists in place. Nested monster entries go through
 * MessageGachaMonsterInfo.FromObject on the way in and its ToObject on the way out. ToObject
 * writes all nine keys on every call and copies each list into a fresh ArrayList.
 */
using System.Collections.Generic;
using System.Collections;

// MessageBoxGachaInfo
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// BOX科ガチャ情報取得メッセージ
	//--------------------------------------------------------------
	public class MessageBoxGachaInfo : BaseMessage
	{
		/// <summary>
		/// Lists start empty rather than null, so FromObject can Add to them directly and ToObject
		/// can copy them without a null check.
		/// </summary>
		public MessageBoxGachaInfo()
		{
			GachaId = 0;
			GachaType = 0;
			Price = 0;
			PickupMonsters = new List<int>();
			GachaMonsters = new List<MessageGachaMonsterInfo>();
			MonsterCounts = new List<int>();
			EndAt = 0;
			ExplainList = new List<string>();
			SupplyButtonEnable = 0;
		}
		 
		/// <summary>
		/// The lists are stored as given, not copied, so later changes by the caller show through
		/// the message. None of them may be null if ToObject is to be called, because new
		/// ArrayList(null) throws ArgumentNullException.
		/// </summary>
		public MessageBoxGachaInfo(int gachaId, int gachaType, int price, List<int> pickupMonsters, List<MessageGachaMonsterInfo> gachaMonsters, List<int> monsterCounts, long endAt, List<string> explainList, int supplyButtonEnable)
		{
			GachaId = gachaId;
			GachaType = gachaType;
			Price = price;
			PickupMonsters = pickupMonsters;
			GachaMonsters = gachaMonsters;
			MonsterCounts = monsterCounts;
			EndAt = endAt;
			ExplainList = explainList;
			SupplyButtonEnable = supplyButtonEnable;
		}
		
			
		override public string MessageName { get { return "box_gacha_info"; } }
		
		// ガチャID
		public int GachaId { get; set; }
		// ガチャ種別
		public int GachaType { get; set; }
		// 1回分の金額
		public int Price { get; set; }
		// ピックアップの魔物のID
		public List<int> PickupMonsters { get; set; }
		// モンスター情報
		public List<MessageGachaMonsterInfo> GachaMonsters { get; set; }
		// 魔物個数
		public List<int> MonsterCounts { get; set; }
		// ガチャ終了日時
		public long EndAt { get; set; }
		// ガチャ詳細
		public List<string> ExplainList { get; set; }
		// 補給所ボタンの表示
		public int SupplyButtonEnable { get; set; }

		//--------------------------------------------------------------
		public static MessageBoxGachaInfo FromObject(Hashtable rootObject)
		{
			MessageBoxGachaInfo message = new MessageBoxGachaInfo();
			
			// Numbers are accepted only as double and cast to int by truncation, so 12.9 becomes
			// 12. A missing key or an int-typed value leaves the default 0.
			if (rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double)
			{
				message.GachaId = (int)(double)rootObject["gacha_id"];
			}
			if (rootObject.ContainsKey("gacha_type") && rootObject["gacha_type"] is double)
			{
				message.GachaType = (int)(double)rootObject["gacha_type"];
			}
			if (rootObject.ContainsKey("price") && rootObject["price"] is double)
			{
				message.Price = (int)(double)rootObject["price"];
			}
			if (rootObject.ContainsKey("pickup_monsters"))
			{
				// A non-array value yields null here, and the list stays empty. Inside the array,
				// non-double elements are skipped, so [5, "a", 7] gives PickupMonsters of 5 and 7.
				ArrayList array = rootObject["pickup_monsters"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						if (item is double)
						{
							message.PickupMonsters.Add((int)(double)item);
						}
					}
				}
			}
			if (rootObject.ContainsKey("gacha_monsters"))
			{
				ArrayList array = rootObject["gacha_monsters"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						// Only Hashtable elements are parsed. Any other element is dropped without
						// leaving a gap in GachaMonsters.
						Hashtable hashtable = item as Hashtable;
						if (hashtable != null)
						{
							message.GachaMonsters.Add(MessageGachaMonsterInfo.FromObject(hashtable));
						}
					}
				}
			}
			if (rootObject.ContainsKey("monster_counts"))
			{
				ArrayList array = rootObject["monster_counts"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						if (item is double)
						{
							message.MonsterCounts.Add((int)(double)item);
						}
					}
				}
			}
			if (rootObject.ContainsKey("end_at") && rootObject["end_at"] is double)
			{
				// This value is cast to long instead of int, so whole numbers beyond the int range
				// keep their value.
				message.EndAt = (long)(double)rootObject["end_at"];
			}
			if (rootObject.ContainsKey("explain_list"))
			{
				ArrayList array = rootObject["explain_list"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						if (item is string)
						{
							message.ExplainList.Add((string)item);
						}
					}
				}
			}
			if (rootObject.ContainsKey("supply_button_enable") && rootObject["supply_button_enable"] is double)
			{
				message.SupplyButtonEnable = (int)(double)rootObject["supply_button_enable"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("gacha_id", GachaId);
			rootObject.Add("gacha_type", GachaType);
			rootObject.Add("price", Price);
			// new ArrayList copies the current elements, so the returned table does not follow
			// later edits to PickupMonsters.
			rootObject.Add("pickup_monsters", new ArrayList(PickupMonsters));
			{
				ArrayList array = new ArrayList();
				// Each monster is serialized through its own ToObject. This keeps the nested shape
				// that FromObject reads back as Hashtables.
				foreach (var item in GachaMonsters)
				{
					array.Add(item.ToObject());
				}
				rootObject.Add("gacha_monsters", array);
			}
			rootObject.Add("monster_counts", new ArrayList(MonsterCounts));
			rootObject.Add("end_at", EndAt);
			rootObject.Add("explain_list", new ArrayList(ExplainList));
			rootObject.Add("supply_button_enable", SupplyButtonEnable);

			return rootObject;
		}
	}
}
