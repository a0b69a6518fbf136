/*
 * Describes the friend greeting messages request, which sends no fields: ToObject yields an empty
 * table, and FromObject returns a new instance without reading its argument.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFriendGreetingMessagesRequest : BaseMessage
    {
        public MessageGetFriendGreetingMessagesRequest()
        {
        }

        public override string MessageName { get { return "get_friend_greeting_messages"; } }

        public static MessageGetFriendGreetingMessagesRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFriendGreetingMessagesRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
