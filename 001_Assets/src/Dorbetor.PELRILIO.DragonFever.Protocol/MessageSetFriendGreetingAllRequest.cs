/*
 * Converts a set_friend_greeting_all request, which holds one int message id, to and from a
 * Hashtable under the key message_id.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetFriendGreetingAllRequest : BaseMessage
    {
        #region constructor
        
        public MessageSetFriendGreetingAllRequest()
        {
            MessageId = 0;
        }
        
        public MessageSetFriendGreetingAllRequest(
            int
        messageId)
        {
            MessageId = messageId;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_friend_greeting_all"; }
        }
        
        public int MessageId
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSetFriendGreetingAllRequest FromObject(Hashtable rootObject)
        {
            var message_set_friend_greeting_all_request = new MessageSetFriendGreetingAllRequest();
            
            // The id is taken only when the value is a double, then truncated. So 4.0 gives 4, and
            // a missing or string value leaves 0.
            if (rootObject.ContainsKey("message_id") && rootObject["message_id"] is double)
            {
                message_set_friend_greeting_all_request.MessageId =
                    (int)((double)rootObject["message_id"]);
            }
            return message_set_friend_greeting_all_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            // The id is written as a boxed int, which FromObject would not accept if this table
            // were passed back to it directly.
            rootObject.Add("message_id", MessageId);
            return rootObject;
        }
        #endregion
    }
}
