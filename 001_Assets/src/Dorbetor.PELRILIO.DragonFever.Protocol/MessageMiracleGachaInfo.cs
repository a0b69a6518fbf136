/*
 * Converts a gacha description between typed properties and a Hashtable: scalar fields, a nested
 * present group, two integer lists and a list of monster entries. FromObject begins from the
 * parameterless constructor's zeros and empty objects. It overwrites each part only when the key
 * holds the expected type: double for numbers, Hashtable for the gift, ArrayList for lists. Nested
 * parts go to MessagePresentGroupInfo.FromObject and MessageMiracleGachaMonsterInfo.FromObject,
 * and ToObject calls each nested ToObject in turn, so the same keys appear in both directions.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMiracleGachaInfo : BaseMessage
	{
		public MessageMiracleGachaInfo()
		{
			this.GachaId = 0;
			this.GachaType = 0;
			this.Price = 0;
			this.Gift = new MessagePresentGroupInfo();
			this.PickupMonsters = new List<int>();
			this.GachaMonsters = new List<MessageMiracleGachaMonsterInfo>();
			this.MonsterCounts = new List<int>();
			this.EndAt = 0L;
			this.UsedFlagTwitter = 0;
			this.UsedFlagFacebook = 0;
		}

		/// <summary>
		/// Keeps the passed objects by reference. Gift and the three lists must be non-null before
		/// ToObject, which dereferences each of them.
		/// </summary>
		public MessageMiracleGachaInfo(int gachaId, int gachaType, int price, MessagePresentGroupInfo gift, List<int> pickupMonsters, List<MessageMiracleGachaMonsterInfo> gachaMonsters, List<int> monsterCounts, long endAt, int usedFlagTwitter, int usedFlagFacebook)
		{
			this.GachaId = gachaId;
			this.GachaType = gachaType;
			this.Price = price;
			this.Gift = gift;
			this.PickupMonsters = pickupMonsters;
			this.GachaMonsters = gachaMonsters;
			this.MonsterCounts = monsterCounts;
			this.EndAt = endAt;
			this.UsedFlagTwitter = usedFlagTwitter;
			this.UsedFlagFacebook = usedFlagFacebook;
		}

		public override string MessageName
		{
			get { return "miracle_gacha_info"; }
		}

		public int GachaId { get; set; }

		public int GachaType { get; set; }

		public int Price { get; set; }

		public MessagePresentGroupInfo Gift { get; set; }

		public List<int> PickupMonsters { get; set; }

		public List<MessageMiracleGachaMonsterInfo> GachaMonsters { get; set; }

		public List<int> MonsterCounts { get; set; }

		public long EndAt { get; set; }

		public int UsedFlagTwitter { get; set; }

		public int UsedFlagFacebook { get; set; }

		public static MessageMiracleGachaInfo FromObject(Hashtable rootObject)
		{
			MessageMiracleGachaInfo ret = new MessageMiracleGachaInfo();
			if (rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double) {
				ret.GachaId = (int)((double)rootObject["gacha_id"]);
			}
			if (rootObject.ContainsKey("gacha_type") && rootObject["gacha_type"] is double) {
				ret.GachaType = (int)((double)rootObject["gacha_type"]);
			}
			if (rootObject.ContainsKey("price") && rootObject["price"] is double) {
				ret.Price = (int)((double)rootObject["price"]);
			}
			// If "gift" is missing or not a Hashtable, Gift stays the empty
			// MessagePresentGroupInfo from the constructor rather than null.
			if (rootObject.ContainsKey("gift") && rootObject["gift"] is Hashtable) {
				ret.Gift = MessagePresentGroupInfo.FromObject(rootObject["gift"] as Hashtable);
			}
			if (rootObject.ContainsKey("pickup_monsters")) {
				ArrayList pickupMonstersArray = rootObject["pickup_monsters"] as ArrayList;
				if (pickupMonstersArray != null) {
					// Only double items become ints and others are skipped, so [3.0, null, 8.0]
					// gives [3, 8] and positions can shift.
					foreach (object val in pickupMonstersArray) {
						if(val is double) {
							ret.PickupMonsters.Add((int)((double)val));
						}
					}
				}
			}
			if (rootObject.ContainsKey("gacha_monsters")) {
				ArrayList gachaMonstersArray = rootObject["gacha_monsters"] as ArrayList;
				if (gachaMonstersArray != null) {
					// Non-Hashtable entries are dropped, so the count of GachaMonsters can be
					// lower than the array length.
					foreach (object obj in gachaMonstersArray) {
						Hashtable _gachaMonsters = obj as Hashtable;
						if (_gachaMonsters != null) {
							ret.GachaMonsters.Add(MessageMiracleGachaMonsterInfo.FromObject(_gachaMonsters));
						}
					}
				}
			}
			if (rootObject.ContainsKey("monster_counts")) {
				ArrayList monsterCountsArray = rootObject["monster_counts"] as ArrayList;
				if (monsterCountsArray != null) {
					// This list uses the same filtering as pickup_monsters. Nothing here ties its
					// length to GachaMonsters or PickupMonsters.
					foreach (object val in monsterCountsArray) {
						if(val is double) {
							ret.MonsterCounts.Add((int)((double)val));
						}
					}
				}
			}
			// end_at is cast to long, unlike the int fields, so values beyond int range are kept.
			if (rootObject.ContainsKey("end_at") && rootObject["end_at"] is double) {
				ret.EndAt = (long)((double)rootObject["end_at"]);
			}
			if (rootObject.ContainsKey("used_flag_twitter") && rootObject["used_flag_twitter"] is double) {
				ret.UsedFlagTwitter = (int)((double)rootObject["used_flag_twitter"]);
			}
			if (rootObject.ContainsKey("used_flag_facebook") && rootObject["used_flag_facebook"] is double) {
				ret.UsedFlagFacebook = (int)((double)rootObject["used_flag_facebook"]);
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("gacha_id", this.GachaId);
			ret.Add("gacha_type", this.GachaType);
			ret.Add("price", this.Price);
			// Gift is serialized as its own nested Hashtable, the shape FromObject expects under
			// "gift".
			ret.Add("gift", this.Gift.ToObject());
			// The ArrayList copies the ints at this moment, so later edits to PickupMonsters do
			// not change the returned table.
			ret.Add("pickup_monsters", new ArrayList(this.PickupMonsters));
			ArrayList GachaMonstersary = new ArrayList();
			foreach (MessageMiracleGachaMonsterInfo val in this.GachaMonsters) {
				GachaMonstersary.Add(val.ToObject());
			}
			ret.Add("gacha_monsters", GachaMonstersary);
			ret.Add("monster_counts", new ArrayList(this.MonsterCounts));
			ret.Add("end_at", this.EndAt);
			ret.Add("used_flag_twitter", this.UsedFlagTwitter);
			ret.Add("used_flag_facebook", this.UsedFlagFacebook);
			return ret;
		}
	}
}
