/*
 * Converts a present record, made of an id, a detail string and one nested resource and monster
 * entry, to and from the message layer's Hashtable form. Nested tables are delegated to the
 * FromObject and ToObject of MessageResourceInfo and MessageMonsterInfo. This class only decides
 * which key holds which part.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePresentInfo.
	/// <summary>
	/// <para>Present info</para>
	public class MessagePresentInfo : BaseMessage
	{
		public MessagePresentInfo()
			:base()
		{
			this.PresentId = 0;
			// Detail starts empty rather than null, so a payload without a string under detail
			// still serializes an empty string.
			this.Detail = string.Empty;
			this.Item = new MessageResourceInfo();
			this.Monster = new MessageMonsterInfo();
		}
		
		public MessagePresentInfo(int presentId, string detail, MessageResourceInfo item, MessageMonsterInfo monster)
			:base()
		{
			this.PresentId = presentId;
			this.Detail = detail;
			this.Item = item;
			this.Monster = monster;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "present_info";
			}
		}

		public int PresentId { get; set; }
		
		public string Detail { get; set; }
		
		public MessageResourceInfo Item { get; set; }
		
		public MessageMonsterInfo Monster { get; set; }
		
		/// <summary>
		/// Creates MessagePresentInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePresentInfo FromObject(Hashtable rootObject)
		{
			MessagePresentInfo obj = new MessagePresentInfo();
			if (rootObject.ContainsKey("present_id") && rootObject["present_id"] is double)
			{
				obj.PresentId = (int)(double)rootObject["present_id"];
			}
			
			if (rootObject.ContainsKey("detail") && rootObject["detail"] is string)
			{
				obj.Detail = (string)rootObject["detail"];
			}
			
			if (rootObject.ContainsKey("item") && rootObject["item"] is Hashtable)
			{
				// A missing or non-table value under item leaves the default MessageResourceInfo
				// from the constructor in place.
				obj.Item = MessageResourceInfo.FromObject(rootObject["item"] as Hashtable);
			}
			
			if (rootObject.ContainsKey("monster") && rootObject["monster"] is Hashtable)
			{
				obj.Monster = MessageMonsterInfo.FromObject(rootObject["monster"] as Hashtable);
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePresentInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("present_id", this.PresentId);
			
			rootObject.Add("detail", this.Detail);
			
			// Item and Monster must be non-null here, since their ToObject is called directly, and
			// the parameterized constructor accepts null without checking.
			rootObject.Add("item", this.Item.ToObject());
			
			rootObject.Add("monster", this.Monster.ToObject());
			
			return rootObject;
		}
	}
}
