/*
 * Converts the set_friend_greeting reply, holding an int Result and an int bonus, to and from a
 * Hashtable under the keys result and get_bonus. FromObject leaves either field at 0 when its key
 * is missing or not a double.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetFriendGreetingResponse : BaseMessage
    {
        #region constructor
        
        public MessageSetFriendGreetingResponse()
        {
            Result = 0;
            GetBonus = 0;
        }
        
        public MessageSetFriendGreetingResponse(
            int
        result,
            int
        getBonus)
        {
            Result = result;
            GetBonus = getBonus;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_friend_greeting"; }
        }
        
        public override int Result
        {
            get;
            set;
        }
        
        public int GetBonus
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSetFriendGreetingResponse FromObject(Hashtable rootObject)
        {
            var message_set_friend_greeting_response = new MessageSetFriendGreetingResponse();
            
            // Values are truncated when cast, so a result of 1.0 gives 1 and -0.5 gives 0.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                message_set_friend_greeting_response.Result =
                    (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("get_bonus") && rootObject["get_bonus"] is double)
            {
                message_set_friend_greeting_response.GetBonus =
                    (int)((double)rootObject["get_bonus"]);
            }
            return message_set_friend_greeting_response;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            // The table holds boxed ints, while FromObject accepts only doubles. The two methods
            // therefore do not round-trip unless the values are converted in between.
            rootObject.Add("result", Result);
            rootObject.Add("get_bonus", GetBonus);
            return rootObject;
        }
        #endregion
    }
}
