/*
 * Represents the receive_party_mission_bonus response: a result code, two floor point counters, a
 * search type, a clear count and a list of bonus grants. FromObject fills a default instance from
 * a Hashtable and keeps zero for any scalar that is missing or is not a double. It parses each
 * bonus table through MessageReceiveBonusInfo.FromObject, which in turn parses that bonus's
 * resource and monster lists, so one call walks three levels of nesting. ToObject mirrors that
 * path and produces nested tables and ArrayLists.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections.Generic;
    using System.Collections;

	public class MessageReceivePartyMissionBonusResponse : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePartyMissionBonusResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePartyMissionBonusResponse()
		{
			Result = 0;
			NowFloorPoint = 0;
			GetFloorPoint = 0;
			GetTotalBonuses = new List<MessageReceiveBonusInfo>();
			SearchType = 0;
			ClearNum = 0;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePartyMissionBonusResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePartyMissionBonusResponse(int result, int nowFloorPoint, int getFloorPoint, List<MessageReceiveBonusInfo> getTotalBonuses, int searchType, int clearNum )
		{
			// getTotalBonuses is kept by reference, not copied. ToObject enumerates it, so a null
			// list here makes ToObject throw.
			Result = result;
			NowFloorPoint = nowFloorPoint;
			GetFloorPoint = getFloorPoint;
			GetTotalBonuses = getTotalBonuses;
			SearchType = searchType;
			ClearNum = clearNum;
		}

		/// <summary>
        /// Gets receive_party_mission_bonus.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_party_mission_bonus";
			}
		}

		/// <summary>
        /// Gets or sets Result.
        /// </summary>
		public override int Result { get; set; }
		/// <summary>
        /// Gets or sets NowFloorPoint.
        /// </summary>
		public int NowFloorPoint { get; set; }
		/// <summary>
        /// Gets or sets GetFloorPoint.
        /// </summary>
		public int GetFloorPoint { get; set; }
		/// <summary>
        /// Gets or sets GetTotalBonuses.
        /// </summary>
		public List<MessageReceiveBonusInfo> GetTotalBonuses { get; set; }
		/// <summary>
        /// Gets or sets SearchType.
        /// </summary>
		public int SearchType { get; set; }
		/// <summary>
        /// Gets or sets ClearNum.
        /// </summary>
		public int ClearNum { get; set; }

		public static MessageReceivePartyMissionBonusResponse FromObject(Hashtable rootObject )
		{

			MessageReceivePartyMissionBonusResponse msg = new
			    MessageReceivePartyMissionBonusResponse();

			// rootObject must be non-null because ContainsKey is called on it directly.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				msg.Result = (int)(double)rootObject["result"];
			}
			if (rootObject.ContainsKey("now_floor_point") && rootObject["now_floor_point"] is double)
			{
				// The cast truncates, so both 40.0 and 40.6 give 40.
				msg.NowFloorPoint = (int)(double)rootObject["now_floor_point"];
			}
			if (rootObject.ContainsKey("get_floor_point") && rootObject["get_floor_point"] is double)
			{
				msg.GetFloorPoint = (int)(double)rootObject["get_floor_point"];
			}
			// Entries in get_total_bonuses that are not tables are skipped, so the list can be
			// shorter than the array. A value that is not an ArrayList leaves the list empty.
			if (rootObject.ContainsKey("get_total_bonuses"))
			{
				ArrayList array = rootObject["get_total_bonuses"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.GetTotalBonuses.Add(MessageReceiveBonusInfo.FromObject(hash));
						}
					}
				}
			}
			if (rootObject.ContainsKey("search_type") && rootObject["search_type"] is double)
			{
				msg.SearchType = (int)(double)rootObject["search_type"];
			}
			if (rootObject.ContainsKey("clear_num") && rootObject["clear_num"] is double)
			{
				msg.ClearNum = (int)(double)rootObject["clear_num"];
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("result", Result);
			result.Add("now_floor_point", NowFloorPoint);
			result.Add("get_floor_point", GetFloorPoint);
			// Each bonus becomes its own table with num, get_items and get_monsters keys. An empty
			// list still writes an empty ArrayList.
			ArrayList arrayGetTotalBonuses = new ArrayList();
			foreach (var bonus in GetTotalBonuses)
			{
				arrayGetTotalBonuses.Add(bonus.ToObject());
			}
			result.Add("get_total_bonuses", arrayGetTotalBonuses);
			result.Add("search_type", SearchType);
			result.Add("clear_num", ClearNum);
			return result;
		}

	}

}
