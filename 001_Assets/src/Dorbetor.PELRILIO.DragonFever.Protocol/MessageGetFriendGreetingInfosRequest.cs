/*
 * Describes the friend greeting info request, which has no fields: ToObject returns an empty
 * table, and FromObject never reads the table it is given.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFriendGreetingInfosRequest : BaseMessage
    {
        public MessageGetFriendGreetingInfosRequest()
        {
        }

        public override string MessageName { get { return "get_friend_greeting_infos"; } }

        public static MessageGetFriendGreetingInfosRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFriendGreetingInfosRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
