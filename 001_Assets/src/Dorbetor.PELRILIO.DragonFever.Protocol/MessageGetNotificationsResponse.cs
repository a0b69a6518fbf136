/*
 * Maps the get_notifications response, a result value and a list of MessageNotificationHeaderInfo,
 * between a Hashtable and typed form. Each Hashtable entry of the notifications array is parsed by
 * MessageNotificationHeaderInfo.FromObject. ToObject emits each item's ToObject in the same order
 * under the same key.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNotificationsResponse : BaseMessage {
		/// <summary>
		/// The empty list lets FromObject add entries without a null check, and it stays empty when
		/// the key is absent.
		/// </summary>
		public MessageGetNotificationsResponse() {
			_Result = 0;
			_Notifications = new List<MessageNotificationHeaderInfo> ();
		}

		public MessageGetNotificationsResponse(int result, List<MessageNotificationHeaderInfo> notifications) {
			_Result = result;
			_Notifications = notifications;
		}

		public override string MessageName {
			get {
				return "get_notifications";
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

		List<MessageNotificationHeaderInfo> _Notifications;
		public List<MessageNotificationHeaderInfo> Notifications {
			get {
				return _Notifications;
			}
			set {
				_Notifications = value;
			}
		}

		public static MessageGetNotificationsResponse FromObject(Hashtable rootObject) {
			MessageGetNotificationsResponse result = new MessageGetNotificationsResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("notifications")) {
				// Values that are not arrays and entries that are not tables are skipped silently
				// rather than raising an error.
				ArrayList array = rootObject["notifications"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.Notifications.Add(MessageNotificationHeaderInfo.FromObject(item));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Enumerates Notifications, so it throws if a caller set that list to null.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			ArrayList array = new ArrayList();
			foreach(MessageNotificationHeaderInfo item in Notifications) {
				array.Add(item.ToObject());
			}
			result.Add("notifications", array);
			return result;
		}
	}
}
