using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePvpTeamMonsterInfo.
	/// <summary>
	/// <para>Pvp team layout monster info</para>
	public class MessagePvpTeamMonsterInfo : BaseMessage
	{
		public MessagePvpTeamMonsterInfo()
			:base()
		{
			this.Round = 0;
			this.Position = 0;
			this.MonsterId = 0L;
		}
		
		public MessagePvpTeamMonsterInfo(int round, int position, long monsterId)
			:base()
		{
			this.Round = round;
			this.Position = position;
			this.MonsterId = monsterId;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "pvp_team_monster_info";
			}
		}

		public int Round { get; set; }
		
		public int Position { get; set; }
		
		public long MonsterId { get; set; }
		
		/// <summary>
		/// Creates MessagePvpTeamMonsterInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePvpTeamMonsterInfo FromObject(Hashtable rootObject)
		{
			MessagePvpTeamMonsterInfo obj = new MessagePvpTeamMonsterInfo();
			if (rootObject.ContainsKey("round") && rootObject["round"] is double)
			{
				obj.Round = (int)(double)rootObject["round"];
			}
			
			if (rootObject.ContainsKey("position") && rootObject["position"] is double)
			{
				obj.Position = (int)(double)rootObject["position"];
			}
			
			// MonsterId is parsed through a double, which holds whole numbers exactly only up to
			// 2^53 (9,007,199,254,740,992). Larger ids arrive already rounded, so 2^53 + 1 reads
			// back as 2^53.
			if (rootObject.ContainsKey("monster_id") && rootObject["monster_id"] is double)
			{
				obj.MonsterId = (long)(double)rootObject["monster_id"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePvpTeamMonsterInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("round", this.Round);
			
			rootObject.Add("position", this.Position);
			
			// Written as a long, while FromObject reads only doubles, so this table is not read
			// back as it stands.
			rootObject.Add("monster_id", this.MonsterId);
			
			return rootObject;
		}
	}
}
