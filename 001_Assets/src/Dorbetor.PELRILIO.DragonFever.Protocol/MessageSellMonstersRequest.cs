/*
 * Converts a sell_monsters request, holding a list of monster ids and an int total price, to and
 * from a Hashtable of boxed values. FromObject builds a default instance and fills only the keys
 * whose values have the expected shape, so missing or mistyped entries keep the constructor
 * defaults. FromObject hides the base version with new, so which one runs depends on the type
 * named in the call. ToObject writes the same two keys back.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSellMonstersRequest : BaseMessage
    {
        #region constructor
        
        public MessageSellMonstersRequest()
        {
            SellMonsterIds = new List<long>();
            TotalPrice = 0;
        }
        
        /// <summary>
        /// Keeps the passed list reference as it is, so later changes by the caller show up in the
        /// message. A null list makes ToObject throw at new ArrayList.
        /// </summary>
        public MessageSellMonstersRequest(
            List<long> sellMonsterIds,
            int
        totalPrice)
        {
            SellMonsterIds = sellMonsterIds;
            TotalPrice = totalPrice;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "sell_monsters"; }
        }
        
        public List<long> SellMonsterIds //array
        {
            get;
            set;
        }
        public int TotalPrice
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSellMonstersRequest FromObject(Hashtable rootObject)
        {
            var message_sell_monsters_request = new MessageSellMonstersRequest();
            
            // Numbers arrive as double, so each id is truncated to long: 42.0 becomes 42. Elements
            // of any other type are skipped without error, and ids are exact only up to 2^53.
            if (rootObject.ContainsKey("sell_monster_ids"))
            {
                ArrayList list = rootObject["sell_monster_ids"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        if (obj_list is double)
                        {
                            message_sell_monsters_request.SellMonsterIds.Add((long)((double)obj_list));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("total_price") && rootObject["total_price"] is double)
            {
                message_sell_monsters_request.TotalPrice =
                    (int)((double)rootObject["total_price"]);
            }
            return message_sell_monsters_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            // Copies the ids into a new ArrayList of boxed longs, so the table does not share the
            // property's list.
            rootObject.Add("sell_monster_ids", new ArrayList(SellMonsterIds));
            rootObject.Add("total_price", TotalPrice);
            return rootObject;
        }
        #endregion
    }
}
