/*
 * Maps the friend greeting messages response between a Hashtable and typed objects. FromObject
 * takes a numeric result and turns each table in the messages array into a
 * MessageFriendGreetingMessage. ToObject writes the result and converts every message back through
 * its own ToObject. Missing keys or wrong types leave the defaults.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFriendGreetingMessagesResponse : BaseMessage
    {
        /// <summary>
        /// The messages list starts empty, so a response without a messages key still gives callers
        /// a list they can loop over.
        /// </summary>
        public MessageGetFriendGreetingMessagesResponse()
        {
            this.Result = 0;
            this.Messages = new List<MessageFriendGreetingMessage>();
        }

        public MessageGetFriendGreetingMessagesResponse(
            int result,
            List<MessageFriendGreetingMessage> messages)
        {
            this.Result = result;
            this.Messages = messages;
        }

        public override string MessageName { get { return "get_friend_greeting_messages"; } }

        public override int Result { get; set; }
        public List<MessageFriendGreetingMessage> Messages { get; set; }

        public static MessageGetFriendGreetingMessagesResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFriendGreetingMessagesResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("messages"))
            {
                // A messages value that is not an ArrayList, such as a single table, is ignored,
                // and the list stays empty.
                var array1 = rootObject["messages"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.Messages.Add(MessageFriendGreetingMessage.FromObject(hash1));
                        }
                    }
                }
            }
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            hash1.Add("result", this.Result);
            var array1 = new ArrayList();
            // Entries are written in list order, which matches the order in which FromObject read
            // them.
            foreach (var item1 in this.Messages)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("messages", array1);
            return hash1;
        }
    }
}
