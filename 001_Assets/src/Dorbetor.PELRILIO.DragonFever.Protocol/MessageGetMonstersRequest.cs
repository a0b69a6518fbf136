/*
 * Represents the get_monsters request, which has no fields. FromObject never reads its argument,
 * and ToObject yields an empty Hashtable.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetMonstersRequest : BaseMessage {
		public MessageGetMonstersRequest() {
		}


		public override string MessageName {
			get {
				return "get_monsters";
			}
		}

		public static MessageGetMonstersRequest FromObject(Hashtable rootObject) {
			MessageGetMonstersRequest result = new MessageGetMonstersRequest();
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			return result;
		}
	}
}
