/*
 * Maps the get_party_mission_bonus response between a Hashtable and typed form. It holds a result
 * value, an integer max_floor_point and a list of MessageBonusInfo. Numbers must arrive boxed as
 * double and are truncated to int. Each Hashtable entry of bonuses is parsed by
 * MessageBonusInfo.FromObject, and ToObject writes all three keys back.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetPartyMissionBonusResponse : BaseMessage {
		public MessageGetPartyMissionBonusResponse() {
			_Result = 0;
			_MaxFloorPoint = 0;
			_Bonuses = new List<MessageBonusInfo> ();
		}

		/// <summary>
		/// Stores bonuses by reference. A null list makes ToObject throw.
		/// </summary>
		public MessageGetPartyMissionBonusResponse(int result, int maxFloorPoint, List<MessageBonusInfo> bonuses) {
			_Result = result;
			_MaxFloorPoint = maxFloorPoint;
			_Bonuses = bonuses;
		}

		public override string MessageName {
			get {
				return "get_party_mission_bonus";
			}
		}

		int _Result;
		public override int Result {
			get {
				return _Result;
			}
			set {
				_Result = value;
			}
		}

		int _MaxFloorPoint;
		public int MaxFloorPoint {
			get {
				return _MaxFloorPoint;
			}
			set {
				_MaxFloorPoint = value;
			}
		}

		List<MessageBonusInfo> _Bonuses;
		public List<MessageBonusInfo> Bonuses {
			get {
				return _Bonuses;
			}
			set {
				_Bonuses = value;
			}
		}

		public static MessageGetPartyMissionBonusResponse FromObject(Hashtable rootObject) {
			MessageGetPartyMissionBonusResponse result = new MessageGetPartyMissionBonusResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("max_floor_point")) {
				// A missing or non-double value leaves MaxFloorPoint at 0. A value of 15.6 becomes
				// 15.
				if(rootObject["max_floor_point"] is double) {
					result.MaxFloorPoint = (int)(double)rootObject["max_floor_point"];
				}
			}
			if(rootObject.ContainsKey("bonuses")) {
				// Entries that are not tables are dropped, so a table, 3, a table yields two
				// bonuses in order.
				ArrayList array = rootObject["bonuses"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.Bonuses.Add(MessageBonusInfo.FromObject(item));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each bonus is converted by its own ToObject, so the output nests tables inside an
		/// ArrayList under bonuses.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			result.Add("max_floor_point", MaxFloorPoint);
			ArrayList array = new ArrayList();
			foreach(MessageBonusInfo item in Bonuses) {
				array.Add(item.ToObject());
			}
			result.Add("bonuses", array);
			return result;
		}
	}
}
