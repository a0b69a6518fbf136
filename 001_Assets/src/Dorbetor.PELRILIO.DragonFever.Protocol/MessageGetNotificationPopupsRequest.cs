/*
 * Represents the get_notification_popups request, which has no fields. FromObject returns a fresh
 * instance without reading the table, and ToObject gives an empty Hashtable.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNotificationPopupsRequest : BaseMessage {
		public MessageGetNotificationPopupsRequest() {
		}


		public override string MessageName {
			get {
				return "get_notification_popups";
			}
		}

		public static MessageGetNotificationPopupsRequest FromObject(Hashtable rootObject) {
			MessageGetNotificationPopupsRequest result = new MessageGetNotificationPopupsRequest();
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			return result;
		}
	}
}
