/*
 * Reply to get_pvp_test_mission carrying a result code, one mission and one helper, each a nested
 * table converted by MessagePvpMissionInfo or MessageHelperInfo. The default constructor creates
 * empty nested objects, so FromObject can leave either in place when its key is missing. ToObject
 * always writes both keys.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpTestMissionResponse : BaseMessage
	{
		public MessageGetPvpTestMissionResponse()
		{
			Result = 0;
			Mission = new MessagePvpMissionInfo();
			Helper = new MessageHelperInfo();
		}

		public MessageGetPvpTestMissionResponse(int result, MessagePvpMissionInfo mission, MessageHelperInfo helper)
		{
			Result = result;
			Mission = mission;
			Helper = helper;
		}

		public override string MessageName
		{
			get { return "get_pvp_test_mission"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public MessagePvpMissionInfo Mission { get; set; }	// PVPミッション情報

		public MessageHelperInfo Helper { get; set; }	// ヘルパー情報

		new public static MessageGetPvpTestMissionResponse FromObject(Hashtable rootObject)
		{
			MessageGetPvpTestMissionResponse message = new MessageGetPvpTestMissionResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// PVPミッション情報
			if (rootObject.ContainsKey("mission") && rootObject["mission"] is Hashtable)
			{
				// Mission and helper are parsed independently, so a reply with only one of them
				// keeps the default for the other.
				message.Mission = MessagePvpMissionInfo.FromObject(
					rootObject["mission"] as Hashtable
				);
			}

			// ヘルパー情報
			if (rootObject.ContainsKey("helper") && rootObject["helper"] is Hashtable)
			{
				message.Helper = MessageHelperInfo.FromObject(
					rootObject["helper"] as Hashtable
				);
			}

			return message;
		}

		/// <summary>
		/// Mission and Helper must both be non-null, since each is serialised without a check.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// メッセージ結果
			rootObject.Add("result", Result);

			// PVPミッション情報
			rootObject.Add(
				"mission",
				Mission.ToObject()
			);

			// ヘルパー情報
			rootObject.Add(
				"helper",
				Helper.ToObject()
			);

			return rootObject;
		}
	}
}
