/*
 * Converts a present group, made of an id plus lists of resource and monster entries, to and from
 * the Hashtable form used by the message layer. FromObject builds each list element by handing
 * nested tables to MessageResourceInfo.FromObject and MessageMonsterInfo.FromObject. ToObject
 * reverses this by calling each element's ToObject and collecting the results in an ArrayList per
 * key.
 */
using System.Collections;
using System.Collections.Generic;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePresentGroupInfo.
	/// <summary>
	/// <para>Present view info</para>
	public class MessagePresentGroupInfo : BaseMessage
	{
		public MessagePresentGroupInfo()
			:base()
		{
			this.PresentGroupId = 0;
			// Both lists begin empty, which FromObject relies on because it only appends to them.
			this.Items = new List<MessageResourceInfo>();
			this.Monsters = new List<MessageMonsterInfo>();
		}
		
		/// <summary>
		/// The lists are stored as given, not copied, so later changes by the caller show up here;
		/// a null list makes ToObject throw when it enumerates it.
		/// </summary>
		public MessagePresentGroupInfo(int presentGroupId, List<MessageResourceInfo> items, List<MessageMonsterInfo> monsters)
			:base()
		{
			this.PresentGroupId = presentGroupId;
			this.Items = items;
			this.Monsters = monsters;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "present_group_info";
			}
		}

		public int PresentGroupId { get; set; }
		
		public List<MessageResourceInfo> Items { get; set; }
		
		public List<MessageMonsterInfo> Monsters { get; set; }
		
		/// <summary>
		/// Creates MessagePresentGroupInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePresentGroupInfo FromObject(Hashtable rootObject)
		{
			MessagePresentGroupInfo obj = new MessagePresentGroupInfo();
			if (rootObject.ContainsKey("present_group_id") && rootObject["present_group_id"] is double)
			{
				obj.PresentGroupId = (int)(double)rootObject["present_group_id"];
			}
			
			if (rootObject.ContainsKey("items"))
			{
				// A value that is not an ArrayList, including null, is treated as no items and the
				// list stays empty.
				ArrayList array = rootObject["items"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						// Entries that are not Hashtables are skipped, so an array holding a
						// table, a number and a table yields two items, kept in their original
						// order.
						Hashtable child = item as Hashtable;
						if (child != null)
						{
							obj.Items.Add(MessageResourceInfo.FromObject(child));
						}
					}
				}
			}
			
			if (rootObject.ContainsKey("monsters"))
			{
				ArrayList array = rootObject["monsters"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						Hashtable child = item as Hashtable;
						if (child != null)
						{
							obj.Monsters.Add(MessageMonsterInfo.FromObject(child));
						}
					}
				}
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePresentGroupInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("present_group_id", this.PresentGroupId);
			
			// An empty Items list still writes an empty array, so the items key is always present
			// in the output.
			ArrayList itemsArray = new ArrayList();
			foreach (MessageResourceInfo item in this.Items)
			{
				itemsArray.Add(item.ToObject());
			}
			rootObject.Add("items", itemsArray);
			
			ArrayList monstersArray = new ArrayList();
			foreach (MessageMonsterInfo item in this.Monsters)
			{
				monstersArray.Add(item.ToObject());
			}
			rootObject.Add("monsters", monstersArray);
			
			return rootObject;
		}
	}
}
