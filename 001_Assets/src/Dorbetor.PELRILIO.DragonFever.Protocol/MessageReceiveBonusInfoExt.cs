/*
 * Holds one bonus grant, a count plus lists of resources and monsters, as the receive_bonus_info
 * message and moves it to and from a Hashtable. FromObject reads num as a double and fills each
 * list from an ArrayList of nested tables, handing each table to the element type's own
 * FromObject. ToObject reverses this, turning each element into a nested table through its
 * ToObject.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections.Generic;
    using System.Collections;

	public class MessageReceiveBonusInfo : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveBonusInfo"/>
        /// class
        /// .
        /// </summary>
		public MessageReceiveBonusInfo()
		{
			Num = 0;
			GetItems = new List<MessageResourceInfo>();
			GetMonsters = new List<MessageMonsterInfo>();
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveBonusInfo"/>
        /// class
        /// .
        /// </summary>
		public MessageReceiveBonusInfo(int num, List<MessageResourceInfo> getItems, List<MessageMonsterInfo> getMonsters )
		{
			// The lists passed in are stored as given, not copied. ToObject later enumerates them,
			// so they must not be null.
			Num = num;
			GetItems = getItems;
			GetMonsters = getMonsters;
		}

		/// <summary>
        /// Gets receive_bonus_info.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_bonus_info";
			}
		}

		/// <summary>
        /// Gets or sets Num.
        /// </summary>
		public int Num { get; set; }
		/// <summary>
        /// Gets or sets GetItems.
        /// </summary>
		public List<MessageResourceInfo> GetItems { get; set; }
		/// <summary>
        /// Gets or sets GetMonsters.
        /// </summary>
		public List<MessageMonsterInfo> GetMonsters { get; set; }

		public static MessageReceiveBonusInfo FromObject(Hashtable rootObject )
		{

			MessageReceiveBonusInfo msg = new MessageReceiveBonusInfo();

			if (rootObject.ContainsKey("num") && rootObject["num"] is double)
			{
				msg.Num = (int)(double)rootObject["num"];
			}
			// A key that exists but does not hold an ArrayList is ignored, and entries that are
			// not Hashtables are skipped without error, so an array of {table, 5, table} yields
			// two items. Parsed items are appended to the empty list created by the default
			// constructor.
			if (rootObject.ContainsKey("get_items"))
			{
				ArrayList array = rootObject["get_items"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.GetItems.Add(MessageResourceInfo.FromObject(hash));
						}
					}
				}
			}
			if (rootObject.ContainsKey("get_monsters"))
			{
				ArrayList array = rootObject["get_monsters"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.GetMonsters.Add(MessageMonsterInfo.FromObject(hash));
						}
					}
				}
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("num", Num);
			// An empty list still produces an empty ArrayList under its key, so get_items and
			// get_monsters are always present in the output.
			ArrayList arrayGetItems = new ArrayList();
			foreach (var item in GetItems)
			{
				arrayGetItems.Add(item.ToObject());
			}
			result.Add("get_items", arrayGetItems);
			ArrayList arrayGetMonsters = new ArrayList();
			foreach (var monster in GetMonsters)
			{
				arrayGetMonsters.Add(monster.ToObject());
			}
			result.Add("get_monsters", arrayGetMonsters);
			return result;
		}

	}

}
