/*
 * Converts a pvp team layout, made of an area id plus a list of per-monster placements, to and
 * from the Hashtable form used by the message layer. Each list entry is a nested table that
 * MessagePvpTeamMonsterInfo.FromObject reads and its ToObject writes, and list order is kept in
 * both directions.
 */
using System.Collections;
using System.Collections.Generic;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePvpTeamInfo.
	/// <summary>
	/// <para>Pvp team layout info</para>
	public class MessagePvpTeamInfo : BaseMessage
	{
		public MessagePvpTeamInfo()
			:base()
		{
			this.PvpAreaId = 0;
			this.Monsters = new List<MessagePvpTeamMonsterInfo>();
		}
		
		public MessagePvpTeamInfo(int pvpAreaId, List<MessagePvpTeamMonsterInfo> monsters)
			:base()
		{
			this.PvpAreaId = pvpAreaId;
			this.Monsters = monsters;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "pvp_team_info";
			}
		}

		public int PvpAreaId { get; set; }
		
		public List<MessagePvpTeamMonsterInfo> Monsters { get; set; }
		
		/// <summary>
		/// Creates MessagePvpTeamInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePvpTeamInfo FromObject(Hashtable rootObject)
		{
			MessagePvpTeamInfo obj = new MessagePvpTeamInfo();
			if (rootObject.ContainsKey("pvp_area_id") && rootObject["pvp_area_id"] is double)
			{
				obj.PvpAreaId = (int)(double)rootObject["pvp_area_id"];
			}
			
			if (rootObject.ContainsKey("monsters"))
			{
				// A monsters value that is not an ArrayList leaves the list empty, as does an
				// empty array.
				ArrayList array = rootObject["monsters"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						// Non-table entries are dropped, so the result can be shorter than the
						// input array; duplicate placements are not checked for.
						Hashtable child = item as Hashtable;
						if (child != null)
						{
							obj.Monsters.Add(MessagePvpTeamMonsterInfo.FromObject(child));
						}
					}
				}
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePvpTeamInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("pvp_area_id", this.PvpAreaId);
			
			// The array is built from Monsters in list order; a null list passed to the
			// constructor makes this loop throw.
			ArrayList monstersArray = new ArrayList();
			foreach (MessagePvpTeamMonsterInfo item in this.Monsters)
			{
				monstersArray.Add(item.ToObject());
			}
			rootObject.Add("monsters", monstersArray);
			
			return rootObject;
		}
	}
}
