/*
 * Reply to get_pvp_missions carrying a result code and mission entries, each handled by
 * MessagePvpMissionInfo. Both directions use the same keys, result and missions, and missions is
 * written even when it is empty.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpMissionsResponse : BaseMessage
	{
		public MessageGetPvpMissionsResponse()
		{
			Result = 0;
			Missions = new List<MessagePvpMissionInfo>();
		}

		public MessageGetPvpMissionsResponse(int result, List<MessagePvpMissionInfo> missions)
		{
			Result = result;
			Missions = missions;
		}

		public override string MessageName
		{
			get { return "get_pvp_missions"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public List<MessagePvpMissionInfo> Missions { get; set; }	// PVPミッション情報

		/// <summary>
		/// A missing result leaves 0 from the default constructor, and a missing missions key
		/// leaves an empty list, not null.
		/// </summary>
		new public static MessageGetPvpMissionsResponse FromObject(Hashtable rootObject)
		{
			MessageGetPvpMissionsResponse message = new MessageGetPvpMissionsResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// PVPミッション情報
			if (rootObject.ContainsKey("missions"))
			{
				// The as cast turns a value of the wrong type into null, so for example a string
				// under missions is ignored instead of throwing.
				ArrayList missions = rootObject["missions"] as ArrayList;
				if (missions != null)
				{
					foreach (object subObject in missions)
					{
						Hashtable mission = subObject as Hashtable;
						if (mission != null)
						{
							message.Missions.Add(
								MessagePvpMissionInfo.FromObject(mission)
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

			// PVPミッション情報
			ArrayList missions = new ArrayList();

			// Missions is walked as the caller set it, so a null list passed to the two-argument
			// constructor must be replaced before this runs.
			foreach (MessagePvpMissionInfo mission in Missions)
			{
				missions.Add(
					mission.ToObject()
				);
			}

			rootObject.Add("missions", missions);

			return rootObject;
		}
	}
}
