/*
 * Converts a set_friend_greeting request, holding a long user identifier and an int message id, to
 * and from a Hashtable. FromObject copies each value when it is present as a double, truncating
 * it. ToObject writes both back under the same keys.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetFriendGreetingRequest : BaseMessage
    {
        #region constructor
        
        public MessageSetFriendGreetingRequest()
        {
            UserIdentifier = 0l;
            MessageId = 0;
        }
        
        public MessageSetFriendGreetingRequest(
            long
        userIdentifier,
            int
        messageId)
        {
            UserIdentifier = userIdentifier;
            MessageId = messageId;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_friend_greeting"; }
        }
        
        public long UserIdentifier
        {
            get;
            set;
        }
        public int MessageId
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSetFriendGreetingRequest FromObject(Hashtable rootObject)
        {
            var message_set_friend_greeting_request = new MessageSetFriendGreetingRequest();
            
            // A missing or non-double identifier leaves 0 from the constructor. 987654321.0
            // becomes 987654321, and identifiers above 2^53 may not be exact in a double.
            if (rootObject.ContainsKey("user_identifier") && rootObject["user_identifier"] is double)
            {
                message_set_friend_greeting_request.UserIdentifier =
                    (long)((double)rootObject["user_identifier"]);
            }
            if (rootObject.ContainsKey("message_id") && rootObject["message_id"] is double)
            {
                message_set_friend_greeting_request.MessageId =
                    (int)((double)rootObject["message_id"]);
            }
            return message_set_friend_greeting_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            // Both values are boxed as long and int rather than double. Passing this table
            // straight to FromObject would therefore leave both fields at 0.
            rootObject.Add("user_identifier", UserIdentifier);
            rootObject.Add("message_id", MessageId);
            return rootObject;
        }
        #endregion
    }
}
