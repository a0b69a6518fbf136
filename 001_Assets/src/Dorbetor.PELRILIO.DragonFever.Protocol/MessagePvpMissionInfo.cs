/*
 * Converts a pvp mission entry to and from the message layer's Hashtable form. An entry combines
 * three nested records (mission, monster and retry) with two ranks, a friend value, a new flag and
 * win and loss counts. FromObject delegates nested tables to MessageMissionInfo,
 * MessageMonsterInfo and MessageRushInfo, reads the numbers as boxed doubles and turns is_new into
 * a bool. ToObject calls each nested record's ToObject and writes the scalar values back beside
 * them.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePvpMissionInfo.
	/// <summary>
	/// <para>Pvp mission info</para>
	public class MessagePvpMissionInfo : BaseMessage
	{
		public MessagePvpMissionInfo()
			:base()
		{
			// The nested records start as fresh default instances, so they are non-null unless
			// replaced, and FromObject can leave any of them untouched when its key is missing.
			this.MissionInfo = new MessageMissionInfo();
			this.MonsterInfo = new MessageMonsterInfo();
			this.Rank = 0;
			this.EventRank = 0;
			this.Friend = 0;
			this.IsNew = false;
			this.Wins = 0;
			this.Losses = 0;
			this.Retry = new MessageRushInfo();
		}
		
		/// <summary>
		/// No argument is checked; passing null for missionInfo, monsterInfo or retry makes
		/// ToObject throw when it dereferences them.
		/// </summary>
		public MessagePvpMissionInfo(MessageMissionInfo missionInfo, MessageMonsterInfo monsterInfo, int rank, int eventRank, int friend, bool isNew, int wins, int losses, MessageRushInfo retry)
			:base()
		{
			this.MissionInfo = missionInfo;
			this.MonsterInfo = monsterInfo;
			this.Rank = rank;
			this.EventRank = eventRank;
			this.Friend = friend;
			this.IsNew = isNew;
			this.Wins = wins;
			this.Losses = losses;
			this.Retry = retry;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "pvp_mission_info";
			}
		}

		public MessageMissionInfo MissionInfo { get; set; }
		
		public MessageMonsterInfo MonsterInfo { get; set; }
		
		public int Rank { get; set; }
		
		public int EventRank { get; set; }
		
		public int Friend { get; set; }
		
		public bool IsNew { get; set; }
		
		public int Wins { get; set; }
		
		public int Losses { get; set; }
		
		public MessageRushInfo Retry { get; set; }
		
		/// <summary>
		/// Creates MessagePvpMissionInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePvpMissionInfo FromObject(Hashtable rootObject)
		{
			MessagePvpMissionInfo obj = new MessagePvpMissionInfo();
			if (rootObject.ContainsKey("mission_info") && rootObject["mission_info"] is Hashtable)
			{
				obj.MissionInfo = MessageMissionInfo.FromObject(rootObject["mission_info"] as Hashtable);
			}
			
			if (rootObject.ContainsKey("monster_info") && rootObject["monster_info"] is Hashtable)
			{
				obj.MonsterInfo = MessageMonsterInfo.FromObject(rootObject["monster_info"] as Hashtable);
			}
			
			if (rootObject.ContainsKey("rank") && rootObject["rank"] is double)
			{
				obj.Rank = (int)(double)rootObject["rank"];
			}
			
			if (rootObject.ContainsKey("event_rank") && rootObject["event_rank"] is double)
			{
				obj.EventRank = (int)(double)rootObject["event_rank"];
			}
			
			if (rootObject.ContainsKey("friend") && rootObject["friend"] is double)
			{
				obj.Friend = (int)(double)rootObject["friend"];
			}
			
			if (rootObject.ContainsKey("is_new") && rootObject["is_new"] is double)
			{
				// The flag is numeric on input and is compared after truncation, so 1.0 and 1.7
				// both give true while 0, 2 and 0.9 give false.
				obj.IsNew = (int)(double)rootObject["is_new"] == 1;
			}
			
			if (rootObject.ContainsKey("wins") && rootObject["wins"] is double)
			{
				obj.Wins = (int)(double)rootObject["wins"];
			}
			
			if (rootObject.ContainsKey("losses") && rootObject["losses"] is double)
			{
				obj.Losses = (int)(double)rootObject["losses"];
			}
			
			if (rootObject.ContainsKey("retry") && rootObject["retry"] is Hashtable)
			{
				obj.Retry = MessageRushInfo.FromObject(rootObject["retry"] as Hashtable);
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePvpMissionInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("mission_info", this.MissionInfo.ToObject());
			
			rootObject.Add("monster_info", this.MonsterInfo.ToObject());
			
			rootObject.Add("rank", this.Rank);
			
			rootObject.Add("event_rank", this.EventRank);
			
			rootObject.Add("friend", this.Friend);
			
			// is_new goes out as a boxed bool, not as the 0 or 1 number that FromObject reads.
			rootObject.Add("is_new", this.IsNew);
			
			rootObject.Add("wins", this.Wins);
			
			rootObject.Add("losses", this.Losses);
			
			// Retry is serialized through MessageRushInfo.ToObject and placed as a nested table
			// under the retry key.
			rootObject.Add("retry", this.Retry.ToObject());
			
			return rootObject;
		}
	}
}
