/*
 * Maps a party map record between typed integer properties and the loosely typed Hashtable form
 * used by the message layer. FromObject reads five numeric keys into a fresh default instance, and
 * ToObject writes the same five keys back. The two methods share only the key names as string
 * literals, so renaming a key means changing both methods together.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePartyMapInfo.
	/// <summary>
	/// <para>Party map info</para>
	public class MessagePartyMapInfo : BaseMessage
	{
		public MessagePartyMapInfo()
			:base()
		{
			this.X = 0;
			this.Y = 0;
			this.No = 0;
			this.Status = 0;
			this.Share = 0;
		}
		
		public MessagePartyMapInfo(int x, int y, int no, int status, int share)
			:base()
		{
			this.X = x;
			this.Y = y;
			this.No = no;
			this.Status = status;
			this.Share = share;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "party_map_info";
			}
		}

		public int X { get; set; }
		
		public int Y { get; set; }
		
		public int No { get; set; }
		
		public int Status { get; set; }
		
		public int Share { get; set; }
		
		/// <summary>
		/// Creates MessagePartyMapInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePartyMapInfo FromObject(Hashtable rootObject)
		{
			// Every field starts at zero here, so a key that is missing, null or holding a
			// non-double value leaves that property at zero rather than failing.
			MessagePartyMapInfo obj = new MessagePartyMapInfo();
			if (rootObject.ContainsKey("x") && rootObject["x"] is double)
			{
				// The value must arrive boxed as double; the double cast unboxes it and the int
				// cast truncates toward zero, so 12.7 becomes 12 and -3.9 becomes -3.
				obj.X = (int)(double)rootObject["x"];
			}
			
			if (rootObject.ContainsKey("y") && rootObject["y"] is double)
			{
				obj.Y = (int)(double)rootObject["y"];
			}
			
			if (rootObject.ContainsKey("no") && rootObject["no"] is double)
			{
				obj.No = (int)(double)rootObject["no"];
			}
			
			if (rootObject.ContainsKey("status") && rootObject["status"] is double)
			{
				obj.Status = (int)(double)rootObject["status"];
			}
			
			if (rootObject.ContainsKey("share") && rootObject["share"] is double)
			{
				obj.Share = (int)(double)rootObject["share"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePartyMapInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			// Each Add uses a distinct constant key, so Hashtable.Add never meets a duplicate
			// here; the properties go in as boxed int values.
			Hashtable rootObject = new Hashtable();
			rootObject.Add("x", this.X);
			
			rootObject.Add("y", this.Y);
			
			rootObject.Add("no", this.No);
			
			rootObject.Add("status", this.Status);
			
			rootObject.Add("share", this.Share);
			
			return rootObject;
		}
	}
}
