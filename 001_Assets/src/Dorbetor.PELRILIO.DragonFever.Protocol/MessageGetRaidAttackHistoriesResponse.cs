/*
 * Reply to get_raid_attack_histories holding a result code and attack history entries, each
 * converted by MessageRaidAttackHistoryInfo. FromObject fills the empty list the default
 * constructor creates from an ArrayList holding one Hashtable per entry. ToObject turns the list
 * back into the same shape under attack_histories.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetRaidAttackHistoriesResponse : BaseMessage
	{
		public MessageGetRaidAttackHistoriesResponse()
		{
			Result = 0;
			AttackHistories = new List<MessageRaidAttackHistoryInfo>();
		}

		public MessageGetRaidAttackHistoriesResponse(int result, List<MessageRaidAttackHistoryInfo> attackHistories)
		{
			Result = result;
			AttackHistories = attackHistories;
		}

		public override string MessageName
		{
			get { return "get_raid_attack_histories"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public List<MessageRaidAttackHistoryInfo> AttackHistories { get; set; }	// 遭遇者一覧

		new public static MessageGetRaidAttackHistoriesResponse FromObject(Hashtable rootObject)
		{
			MessageGetRaidAttackHistoriesResponse message = new MessageGetRaidAttackHistoriesResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// 遭遇者一覧
			if (rootObject.ContainsKey("attack_histories"))
			{
				// A value that is not an ArrayList leaves AttackHistories empty. Inside the array,
				// elements that are not Hashtables are passed over, so [ {..}, null, {..} ] gives
				// two entries.
				ArrayList attack_histories = rootObject["attack_histories"] as ArrayList;
				if (attack_histories != null)
				{
					foreach (object subObject in attack_histories)
					{
						Hashtable attack_history = subObject as Hashtable;
						if (attack_history != null)
						{
							message.AttackHistories.Add(
								MessageRaidAttackHistoryInfo.FromObject(attack_history)
							);
						}

					}	// foreach

				}	// if

			}	// if

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// メッセージ結果
			rootObject.Add("result", Result);

			// 遭遇者一覧
			ArrayList attack_histories = new ArrayList();

			// Entries are written in list order. The list must be non-null, which holds after
			// FromObject or the default constructor.
			foreach (MessageRaidAttackHistoryInfo attack_history in AttackHistories)
			{
				attack_histories.Add(attack_history.ToObject());
			}

			rootObject.Add("attack_histories", attack_histories);

			return rootObject;
		}
	}
}
