/*
 * Represents the get_notifications request, which has no fields. FromObject ignores its table, so
 * even null is accepted, and ToObject returns an empty Hashtable.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNotificationsRequest : BaseMessage {
		public MessageGetNotificationsRequest() {
		}


		public override string MessageName {
			get {
				return "get_notifications";
			}
		}

		public static MessageGetNotificationsRequest FromObject(Hashtable rootObject) {
			MessageGetNotificationsRequest result = new MessageGetNotificationsRequest();
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			return result;
		}
	}
}
