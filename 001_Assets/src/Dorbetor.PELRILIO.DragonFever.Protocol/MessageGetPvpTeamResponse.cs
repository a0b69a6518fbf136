/*
 * Reply to get_pvp_team holding a result code and one team object, converted by
 * MessagePvpTeamInfo. Unlike the list replies, team is a single nested table, not an array.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpTeamResponse : BaseMessage
	{
		public MessageGetPvpTeamResponse()
		{
			Result = 0;
			Team = new MessagePvpTeamInfo();
		}

		public MessageGetPvpTeamResponse(int result, MessagePvpTeamInfo team)
		{
			Result = result;
			Team = team;
		}

		public override string MessageName
		{
			get { return "get_pvp_team"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public MessagePvpTeamInfo Team { get; set; }	// PVPチーム情報

		new public static MessageGetPvpTeamResponse FromObject(Hashtable rootObject)
		{
			MessageGetPvpTeamResponse message = new MessageGetPvpTeamResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// PVPチーム情報
			if (rootObject.ContainsKey("team") && rootObject["team"] is Hashtable)
			{
				// The is Hashtable check guarantees the as cast is non-null. If team is absent or
				// of another type, the empty MessagePvpTeamInfo from the constructor stays.
				message.Team = MessagePvpTeamInfo.FromObject(
					rootObject["team"] as Hashtable
				);
			}

			return message;
		}

		/// <summary>
		/// Team must be set, because its ToObject result is nested under team without a check.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// メッセージ結果
			rootObject.Add("result", Result);

			// PVPチーム情報
			rootObject.Add(
				"team",
				Team.ToObject()
			);

			return rootObject;
		}
	}
}
