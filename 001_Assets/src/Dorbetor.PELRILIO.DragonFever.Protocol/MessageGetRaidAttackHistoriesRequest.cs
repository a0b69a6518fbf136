/*
 * Request for get_raid_attack_histories that identifies one boss by id under boss_id. FromObject
 * accepts the id only as a double, truncates it to int and keeps 0 when it is absent; ToObject
 * writes it back as an int.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetRaidAttackHistoriesRequest : BaseMessage
	{
		public MessageGetRaidAttackHistoriesRequest()
		{
			BossId = 0;
		}

		public MessageGetRaidAttackHistoriesRequest(int bossId)
		{
			BossId = bossId;
		}

		public override string MessageName
		{
			get { return "get_raid_attack_histories"; }
		}

		public int BossId { get; set; }	// ボスID

		new public static MessageGetRaidAttackHistoriesRequest FromObject(Hashtable rootObject)
		{
			MessageGetRaidAttackHistoriesRequest message = new MessageGetRaidAttackHistoriesRequest();

			// ボスID
			if (rootObject.ContainsKey("boss_id") && rootObject["boss_id"] is double)
			{
				// A value such as 42.0 becomes 42.
				message.BossId = (int)(double)rootObject["boss_id"];
			}	// if

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// ボスID
			rootObject.Add("boss_id", BossId);

			return rootObject;
		}
	}
}
