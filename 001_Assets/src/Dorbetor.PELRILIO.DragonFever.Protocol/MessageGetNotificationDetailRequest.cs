/*
 * Carries the id of one notification under the get_notification_detail name, serialised as the
 * single key id.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNotificationDetailRequest : BaseMessage {
		public MessageGetNotificationDetailRequest() {
			_Id = 0;
		}

		public MessageGetNotificationDetailRequest(int id) {
			_Id = id;
		}

		public override string MessageName {
			get {
				return "get_notification_detail";
			}
		}

		int _Id;
		public int Id {
			get {
				return _Id;
			}
			set {
				_Id = value;
			}
		}

		public static MessageGetNotificationDetailRequest FromObject(Hashtable rootObject) {
			MessageGetNotificationDetailRequest result = new MessageGetNotificationDetailRequest();
			// A missing key or a value not boxed as double leaves Id at 0. A double is truncated,
			// so 7.9 gives 7.
			if(rootObject.ContainsKey("id")) {
				if(rootObject["id"] is double) {
					result.Id = (int)(double)rootObject["id"];
				}
			}
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			// Id is written as a boxed int.
			result.Add("id", Id);
			return result;
		}
	}
}
