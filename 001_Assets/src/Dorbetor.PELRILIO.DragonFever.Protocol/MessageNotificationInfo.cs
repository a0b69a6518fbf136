/*
 * Maps the "notification_info" protocol message between a loosely typed Hashtable and twelve typed
 * properties. FromObject starts from an instance holding the default constructor's zero and empty
 * values, then copies in each key that is present and has the expected boxed type. ToObject goes
 * the other way and always writes all twelve keys. The parameterized constructor fills the same
 * properties directly when building a message in code.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessageNotificationInfo.
	/// <summary>
	/// <para>Notification info</para>
	public class MessageNotificationInfo : BaseMessage
	{
		/// <summary>一回表示したことを記録する値</summary>
		public enum IsDisp
		{
			Disp = 1,
		}

		/// <summary>外部共有の使用済みフラグ (UsedFlagTwitter / UsedFlagFacebook)</summary>
		public enum ExternalSharingTarget
		{
			UseFlagTwitter = 1,
			UseFlagFacebook = 1,
		}

		/// <summary>
		/// Sets every numeric property to 0 and every string to empty rather than null, so a
		/// message read with missing keys still has usable values.
		/// </summary>
		public MessageNotificationInfo()
			:base()
		{
			this.Id = 0;
			this.Status = 0;
			this.Title = string.Empty;
			this.Body = string.Empty;
			this.IsOutside = 0;
			this.OutsideBody = string.Empty;
			this.StartAt = 0;
			this.UsedFlagTwitter = 0;
			this.UsedFlagFacebook = 0;
			this.LinkBody = string.Empty;
			this.Url = string.Empty;
			this.Frequency = 0;
		}
		
		/// <summary>
		/// Stores the arguments exactly as given, in the same order as the properties, with no
		/// validation; a null string argument stays null.
		/// </summary>
		public MessageNotificationInfo(int id, int status, string title, string body, int isOutside, string outsideBody, int startAt, int usedFlagTwitter, int usedFlagFacebook, string linkBody, string url, int frequency)
			:base()
		{
			this.Id = id;
			this.Status = status;
			this.Title = title;
			this.Body = body;
			this.IsOutside = isOutside;
			this.OutsideBody = outsideBody;
			this.StartAt = startAt;
			this.UsedFlagTwitter = usedFlagTwitter;
			this.UsedFlagFacebook = usedFlagFacebook;
			this.LinkBody = linkBody;
			this.Url = url;
			this.Frequency = frequency;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				// A fixed key that is the same for every instance, separate from the payload that
				// ToObject produces.
				return "notification_info";
			}
		}

		public int Id { get; set; }
		
		public int Status { get; set; }
		
		public string Title { get; set; }
		
		public string Body { get; set; }
		
		public int IsOutside { get; set; }
		
		public string OutsideBody { get; set; }
		
		public int StartAt { get; set; }
		
		public int UsedFlagTwitter { get; set; }
		
		public int UsedFlagFacebook { get; set; }
		
		public string LinkBody { get; set; }
		
		public string Url { get; set; }
		
		public int Frequency { get; set; }
		
		/// <summary>
		/// Creates MessageNotificationInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessageNotificationInfo FromObject(Hashtable rootObject)
		{
			// Any key that is absent or holds the wrong type leaves this default untouched, so
			// partial input never throws; only a null rootObject does.
			MessageNotificationInfo obj = new MessageNotificationInfo();
			// Numbers are accepted only when boxed as double; a boxed int or long fails this test
			// and is skipped. The double is truncated to int, e.g. 7.9 gives 7.
			if (rootObject.ContainsKey("id") && rootObject["id"] is double)
			{
				obj.Id = (int)(double)rootObject["id"];
			}
			
			if (rootObject.ContainsKey("status") && rootObject["status"] is double)
			{
				obj.Status = (int)(double)rootObject["status"];
			}
			
			// A null value fails the string test, so Title keeps its empty default instead of
			// becoming null.
			if (rootObject.ContainsKey("title") && rootObject["title"] is string)
			{
				obj.Title = (string)rootObject["title"];
			}
			
			if (rootObject.ContainsKey("body") && rootObject["body"] is string)
			{
				obj.Body = (string)rootObject["body"];
			}
			
			if (rootObject.ContainsKey("is_outside") && rootObject["is_outside"] is double)
			{
				obj.IsOutside = (int)(double)rootObject["is_outside"];
			}
			
			if (rootObject.ContainsKey("outside_body") && rootObject["outside_body"] is string)
			{
				obj.OutsideBody = (string)rootObject["outside_body"];
			}
			
			if (rootObject.ContainsKey("start_at") && rootObject["start_at"] is double)
			{
				obj.StartAt = (int)(double)rootObject["start_at"];
			}
			
			if (rootObject.ContainsKey("used_flag_twitter") && rootObject["used_flag_twitter"] is double)
			{
				obj.UsedFlagTwitter = (int)(double)rootObject["used_flag_twitter"];
			}
			
			if (rootObject.ContainsKey("used_flag_facebook") && rootObject["used_flag_facebook"] is double)
			{
				obj.UsedFlagFacebook = (int)(double)rootObject["used_flag_facebook"];
			}
			
			if (rootObject.ContainsKey("link_body") && rootObject["link_body"] is string)
			{
				obj.LinkBody = (string)rootObject["link_body"];
			}
			
			if (rootObject.ContainsKey("url") && rootObject["url"] is string)
			{
				obj.Url = (string)rootObject["url"];
			}
			
			if (rootObject.ContainsKey("frequency") && rootObject["frequency"] is double)
			{
				obj.Frequency = (int)(double)rootObject["frequency"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessageNotificationInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			// Numeric values go in as boxed ints, which FromObject would not accept, so a table
			// read back with FromObject must first be turned into doubles by whatever serializes
			// it. Add throws on a repeated key, so each of the twelve keys here must stay
			// distinct.
			Hashtable rootObject = new Hashtable();
			rootObject.Add("id", this.Id);
			
			rootObject.Add("status", this.Status);
			
			rootObject.Add("title", this.Title);
			
			rootObject.Add("body", this.Body);
			
			rootObject.Add("is_outside", this.IsOutside);
			
			rootObject.Add("outside_body", this.OutsideBody);
			
			rootObject.Add("start_at", this.StartAt);
			
			rootObject.Add("used_flag_twitter", this.UsedFlagTwitter);
			
			rootObject.Add("used_flag_facebook", this.UsedFlagFacebook);
			
			// Strings are written as they stand, so a null set through the constructor or a setter
			// is stored as null.
			rootObject.Add("link_body", this.LinkBody);
			
			rootObject.Add("url", this.Url);
			
			rootObject.Add("frequency", this.Frequency);
			
			return rootObject;
		}
	}
}
