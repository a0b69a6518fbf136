/*
 * Maps the get_notification_detail response between a Hashtable and typed form. It holds a result
 * value, five text fields (title, body, outside_body, link_body and url) and three further integer
 * fields. FromObject starts from zeros and empty strings and overwrites a field only when its key
 * holds a value of the expected type. ToObject writes all nine keys back.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNotificationDetailResponse : BaseMessage {
		/// <summary>
		/// Empty strings rather than null give a parsed message non-null text for any key that was
		/// left out or sent with a value that is not a string.
		/// </summary>
		public MessageGetNotificationDetailResponse() {
			_Result = 0;
			_Title = string.Empty;
			_Body = string.Empty;
			_IsOutside = 0;
			_OutsideBody = string.Empty;
			_UsedFlagTwitter = 0;
			_UsedFlagFacebook = 0;
			_LinkBody = string.Empty;
			_Url = string.Empty;
		}

		/// <summary>
		/// Arguments are stored as given, so null strings are kept and later written by ToObject as
		/// null values.
		/// </summary>
		public MessageGetNotificationDetailResponse(int result, string title, string body, int isOutside, string outsideBody, int usedFlagTwitter, int usedFlagFacebook, string linkBody, string url) {
			_Result = result;
			_Title = title;
			_Body = body;
			_IsOutside = isOutside;
			_OutsideBody = outsideBody;
			_UsedFlagTwitter = usedFlagTwitter;
			_UsedFlagFacebook = usedFlagFacebook;
			_LinkBody = linkBody;
			_Url = url;
		}

		public override string MessageName {
			get {
				return "get_notification_detail";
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

		string _Title;
		public string Title {
			get {
				return _Title;
			}
			set {
				_Title = value;
			}
		}

		string _Body;
		public string Body {
			get {
				return _Body;
			}
			set {
				_Body = value;
			}
		}

		int _IsOutside;
		public int IsOutside {
			get {
				return _IsOutside;
			}
			set {
				_IsOutside = value;
			}
		}

		string _OutsideBody;
		public string OutsideBody {
			get {
				return _OutsideBody;
			}
			set {
				_OutsideBody = value;
			}
		}

		int _UsedFlagTwitter;
		public int UsedFlagTwitter {
			get {
				return _UsedFlagTwitter;
			}
			set {
				_UsedFlagTwitter = value;
			}
		}

		int _UsedFlagFacebook;
		public int UsedFlagFacebook {
			get {
				return _UsedFlagFacebook;
			}
			set {
				_UsedFlagFacebook = value;
			}
		}

		string _LinkBody;
		public string LinkBody {
			get {
				return _LinkBody;
			}
			set {
				_LinkBody = value;
			}
		}

		string _Url;
		public string Url {
			get {
				return _Url;
			}
			set {
				_Url = value;
			}
		}

		public static MessageGetNotificationDetailResponse FromObject(Hashtable rootObject) {
			MessageGetNotificationDetailResponse result = new MessageGetNotificationDetailResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			// A value that is not a string, such as a number, leaves Title as the empty string
			// instead of being converted to text.
			if(rootObject.ContainsKey("title")) {
				if(rootObject["title"] is string) {
					result.Title = (string)rootObject["title"];
				}
			}
			if(rootObject.ContainsKey("body")) {
				if(rootObject["body"] is string) {
					result.Body = (string)rootObject["body"];
				}
			}
			// Truncated like the other numbers. A boxed bool fails the is-check and leaves
			// IsOutside at 0.
			if(rootObject.ContainsKey("is_outside")) {
				if(rootObject["is_outside"] is double) {
					result.IsOutside = (int)(double)rootObject["is_outside"];
				}
			}
			if(rootObject.ContainsKey("outside_body")) {
				if(rootObject["outside_body"] is string) {
					result.OutsideBody = (string)rootObject["outside_body"];
				}
			}
			// Both used_flag keys follow the same rule: only a boxed double counts, and it is
			// truncated to int.
			if(rootObject.ContainsKey("used_flag_twitter")) {
				if(rootObject["used_flag_twitter"] is double) {
					result.UsedFlagTwitter = (int)(double)rootObject["used_flag_twitter"];
				}
			}
			if(rootObject.ContainsKey("used_flag_facebook")) {
				if(rootObject["used_flag_facebook"] is double) {
					result.UsedFlagFacebook = (int)(double)rootObject["used_flag_facebook"];
				}
			}
			if(rootObject.ContainsKey("link_body")) {
				if(rootObject["link_body"] is string) {
					result.LinkBody = (string)rootObject["link_body"];
				}
			}
			if(rootObject.ContainsKey("url")) {
				if(rootObject["url"] is string) {
					result.Url = (string)rootObject["url"];
				}
			}
			return result;
		}

		/// <summary>
		/// Hashtable.Add throws on a repeated key, so each key must appear once here. Null strings
		/// are accepted as values.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			result.Add("title", Title);
			result.Add("body", Body);
			result.Add("is_outside", IsOutside);
			result.Add("outside_body", OutsideBody);
			result.Add("used_flag_twitter", UsedFlagTwitter);
			result.Add("used_flag_facebook", UsedFlagFacebook);
			result.Add("link_body", LinkBody);
			result.Add("url", Url);
			return result;
		}
	}
}
