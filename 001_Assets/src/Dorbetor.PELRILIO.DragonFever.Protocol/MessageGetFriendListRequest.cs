/*
 * Describes the friend list request, which carries no data: ToObject returns an empty table, and
 * FromObject creates an instance without looking at the table.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFriendListRequest : BaseMessage
    {
        public MessageGetFriendListRequest()
        {
        }

        public override string MessageName { get { return "get_friend_list"; } }

        public static MessageGetFriendListRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFriendListRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
