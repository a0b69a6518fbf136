using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePartyRoomInfo.
	/// <summary>
	/// <para>Party room info</para>
	public class MessagePartyRoomInfo : BaseMessage
	{
		public MessagePartyRoomInfo()
			:base()
		{
			this.RoomId = 0;
			// LeaderInfo starts as an empty instance, so ToObject can call through it even when
			// the input had no leader_info.
			this.LeaderInfo = new MessageHelperInfo();
		}
		
		public MessagePartyRoomInfo(int roomId, MessageHelperInfo leaderInfo)
			:base()
		{
			this.RoomId = roomId;
			this.LeaderInfo = leaderInfo;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "party_room_info";
			}
		}

		public int RoomId { get; set; }
		
		public MessageHelperInfo LeaderInfo { get; set; }
		
		/// <summary>
		/// Creates MessagePartyRoomInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePartyRoomInfo FromObject(Hashtable rootObject)
		{
			MessagePartyRoomInfo obj = new MessagePartyRoomInfo();
			if (rootObject.ContainsKey("room_id") && rootObject["room_id"] is double)
			{
				obj.RoomId = (int)(double)rootObject["room_id"];
			}
			
			// Any value that is not a Hashtable, including null, keeps the empty LeaderInfo from
			// the constructor.
			if (rootObject.ContainsKey("leader_info") && rootObject["leader_info"] is Hashtable)
			{
				obj.LeaderInfo = MessageHelperInfo.FromObject(rootObject["leader_info"] as Hashtable);
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePartyRoomInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("room_id", this.RoomId);
			
			// Throws NullReferenceException if LeaderInfo was set to null, for example through the
			// two-argument constructor.
			rootObject.Add("leader_info", this.LeaderInfo.ToObject());
			
			return rootObject;
		}
	}
}
