/*
 * Represents the get_party_mission_bonus request, which has no fields. FromObject never reads its
 * argument, and ToObject always returns an empty Hashtable.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetPartyMissionBonusRequest : BaseMessage {
		public MessageGetPartyMissionBonusRequest() {
		}


		public override string MessageName {
			get {
				return "get_party_mission_bonus";
			}
		}

		public static MessageGetPartyMissionBonusRequest FromObject(Hashtable rootObject) {
			MessageGetPartyMissionBonusRequest result = new MessageGetPartyMissionBonusRequest();
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			return result;
		}
	}
}
