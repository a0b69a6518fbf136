/*
 * Maps the get_notification_popups response, a result value and a list of MessageNotificationInfo,
 * between a Hashtable and typed form. Parsing keeps only the Hashtable entries of the
 * notifications array and hands each to MessageNotificationInfo.FromObject. ToObject rebuilds the
 * array from each item's ToObject in order.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNotificationPopupsResponse : BaseMessage {
		public MessageGetNotificationPopupsResponse() {
			_Result = 0;
			_Notifications = new List<MessageNotificationInfo> ();
		}

		/// <summary>
		/// The list is kept by reference. ToObject throws if it is null.
		/// </summary>
		public MessageGetNotificationPopupsResponse(int result, List<MessageNotificationInfo> notifications) {
			_Result = result;
			_Notifications = notifications;
		}

		public override string MessageName {
			get {
				return "get_notification_popups";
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

		List<MessageNotificationInfo> _Notifications;
		public List<MessageNotificationInfo> Notifications {
			get {
				return _Notifications;
			}
			set {
				_Notifications = value;
			}
		}

		public static MessageGetNotificationPopupsResponse FromObject(Hashtable rootObject) {
			MessageGetNotificationPopupsResponse result = new MessageGetNotificationPopupsResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("notifications")) {
				// A notifications value that is not an ArrayList is ignored, leaving the empty
				// list. A table, "x", a table yields two notifications.
				ArrayList array = rootObject["notifications"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.Notifications.Add(MessageNotificationInfo.FromObject(item));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes result as a boxed int and always includes notifications, empty when the list is
		/// empty.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			ArrayList array = new ArrayList();
			foreach(MessageNotificationInfo item in Notifications) {
				array.Add(item.ToObject());
			}
			result.Add("notifications", array);
			return result;
		}
	}
}
