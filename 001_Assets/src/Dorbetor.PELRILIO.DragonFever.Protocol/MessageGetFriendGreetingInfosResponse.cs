/*
 * Converts the friend greeting info response between a Hashtable tree and typed objects.
 * FromObject reads a numeric result and an array of nested tables, and each table is parsed by
 * MessageFriendGreetingInfo.FromObject. ToObject rebuilds the array from each entry's own
 * ToObject. Absent or mistyped values leave the defaults in place.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFriendGreetingInfosResponse : BaseMessage
    {
        public MessageGetFriendGreetingInfosResponse()
        {
            this.Result = 0;
            this.Infos = new List<MessageFriendGreetingInfo>();
        }

        /// <summary>
        /// Holds the passed list itself; a null list makes ToObject fail when it loops.
        /// </summary>
        public MessageGetFriendGreetingInfosResponse(
            int result,
            List<MessageFriendGreetingInfo> infos)
        {
            this.Result = result;
            this.Infos = infos;
        }

        public override string MessageName { get { return "get_friend_greeting_infos"; } }

        public override int Result { get; set; }
        public List<MessageFriendGreetingInfo> Infos { get; set; }

        public static MessageGetFriendGreetingInfosResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFriendGreetingInfosResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("infos"))
            {
                var array1 = rootObject["infos"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        // Entries that are not tables are skipped, so an array of three items with
                        // one number among them yields two infos.
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.Infos.Add(MessageFriendGreetingInfo.FromObject(hash1));
                        }
                    }
                }
            }
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            // The result is written as an int, not as the double that FromObject expects.
            hash1.Add("result", this.Result);
            var array1 = new ArrayList();
            foreach (var item1 in this.Infos)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("infos", array1);
            return hash1;
        }
    }
}
