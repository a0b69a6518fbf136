/*
 * Represents the get_monster_collections request, which carries no fields. FromObject ignores its
 * table, even a null one, and ToObject returns an empty Hashtable.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetMonsterCollectionsRequest : BaseMessage {
		public MessageGetMonsterCollectionsRequest() {
		}


		public override string MessageName {
			get {
				return "get_monster_collections";
			}
		}

		public static MessageGetMonsterCollectionsRequest FromObject(Hashtable rootObject) {
			MessageGetMonsterCollectionsRequest result = new MessageGetMonsterCollectionsRequest();
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			return result;
		}
	}
}
