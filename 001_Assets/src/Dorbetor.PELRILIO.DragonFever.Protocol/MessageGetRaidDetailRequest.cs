/*
 * Request for get_raid_detail carrying the boss id, attack type, helper identifier, purple coin
 * count, leader and a list of formation ids. FromObject reads each scalar only when it is present
 * as a double, casting the helper identifier and leader to long and the rest to int, and keeps
 * only the double entries in formations. ToObject writes the same six keys and copies the
 * formations list into a new ArrayList.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetRaidDetailRequest : BaseMessage
	{
		public MessageGetRaidDetailRequest()
		{
			BossId = 0;
			AttackType = 0;
			HelperIdentifier = 0;
			StockPurpleCoin = 0;
			Leader = 0;
			Formations = new List<long>();
		}

		/// <summary>
		/// Formations keeps the caller's list, not a copy, so later changes to that list show up in
		/// this message until ToObject copies it.
		/// </summary>
		public MessageGetRaidDetailRequest(
			int bossId,
			int attackType,
			long helperIdentifier,
			int stockPurpleCoin,
			long leader,
			List<long> formations
		)
		{
			BossId = bossId;
			AttackType = attackType;
			HelperIdentifier = helperIdentifier;
			StockPurpleCoin = stockPurpleCoin;
			Leader = leader;
			Formations = formations;
		}

		public override string MessageName
		{
			get { return "get_raid_detail"; }
		}

		public int BossId { get; set; }	// ボスID

		public int AttackType { get; set; }	// 攻撃タイプ

		public long HelperIdentifier { get; set; }	// ヘルパー識別名

		public int StockPurpleCoin { get; set; }	// 使用紫コイン数

		public long Leader { get; set; }	// リーダー

		public List<long> Formations { get; set; }	// 編成

		new public static MessageGetRaidDetailRequest FromObject(Hashtable rootObject)
		{
			MessageGetRaidDetailRequest message = new MessageGetRaidDetailRequest();

			// ボスID
			if (rootObject.ContainsKey("boss_id") && rootObject["boss_id"] is double)
			{
				message.BossId = (int)(double)rootObject["boss_id"];
			}	// if

			// 攻撃タイプ
			if (rootObject.ContainsKey("attack_type") && rootObject["attack_type"] is double)
			{
				message.AttackType = (int)(double)rootObject["attack_type"];
			}	// if

			// ヘルパー識別名
			if (rootObject.ContainsKey("helper_identifier") && rootObject["helper_identifier"] is double)
			{
				// HelperIdentifier and Leader go through long, so values above the int range
				// survive; for example, 3000000000.0 becomes 3000000000. A double holds integers
				// exactly only up to 2^53.
				message.HelperIdentifier = (long)(double)rootObject["helper_identifier"];
			}	// if

			// 使用紫コイン数
			if (rootObject.ContainsKey("stock_purple_coin") && rootObject["stock_purple_coin"] is double)
			{
				message.StockPurpleCoin = (int)(double)rootObject["stock_purple_coin"];
			}	// if

			// リーダー
			if (rootObject.ContainsKey("leader") && rootObject["leader"] is double)
			{
				message.Leader = (long)(double)rootObject["leader"];
			}	// if

			// 編成
			if (rootObject.ContainsKey("formations"))
			{
				ArrayList formations = rootObject["formations"] as ArrayList;
				if (formations != null)
				{
					foreach (object subObject in formations)
					{
						// Non-numeric elements are skipped, so [1.0, "x", 2.0] gives Formations 1
						// and 2.
						if (subObject is double)
						{
							message.Formations.Add(
								(long)(double)subObject
							);
						}

					}	// foreach

				}	// if

			}	// if

			return message;
		}

		/// <summary>
		/// The ArrayList constructor copies the elements of Formations, so later edits to the list
		/// do not change the returned table. Formations must be non-null.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// ボスID
			rootObject.Add("boss_id", BossId);

			// 攻撃タイプ
			rootObject.Add("attack_type", AttackType);

			// ヘルパー識別名
			rootObject.Add("helper_identifier", HelperIdentifier);

			// 使用紫コイン数
			rootObject.Add("stock_purple_coin", StockPurpleCoin);

			// リーダー
			rootObject.Add("leader", Leader);

			// 編成
			rootObject.Add("formations", new ArrayList(Formations));

			return rootObject;
		}
	}
}
