/*
 * Converts the set_friend_greeting_all reply, holding an int Result, an int bonus and a list of
 * long user identifiers, to and from a Hashtable. FromObject fills the scalars from double values
 * and builds the list from the double elements of an ArrayList. When the keys are absent it leaves
 * 0 and an empty list. ToObject writes the same three keys and copies the list into a new
 * ArrayList.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetFriendGreetingAllResponse : BaseMessage
    {
        #region constructor
        
        public MessageSetFriendGreetingAllResponse()
        {
            Result = 0;
            GetBonus = 0;
            UserIdentifiers = new List<long>();
        }
        
        /// <summary>
        /// The list passed in is stored as it is, and passing null makes ToObject throw at new
        /// ArrayList.
        /// </summary>
        public MessageSetFriendGreetingAllResponse(
            int
        result,
            int
        getBonus,
            List<long>
        userIdentifiers)
        {
            Result = result;
            GetBonus = getBonus;
            UserIdentifiers = userIdentifiers;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_friend_greeting_all"; }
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
        public List<long> UserIdentifiers //array
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSetFriendGreetingAllResponse FromObject(Hashtable rootObject)
        {
            var message_set_friend_greeting_all_response = new MessageSetFriendGreetingAllResponse();
            
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                message_set_friend_greeting_all_response.Result =
                    (int)((double)rootObject["result"]);
            }
            // A bonus of 2.5 becomes 2, since the cast truncates toward zero.
            if (rootObject.ContainsKey("get_bonus") && rootObject["get_bonus"] is double)
            {
                message_set_friend_greeting_all_response.GetBonus =
                    (int)((double)rootObject["get_bonus"]);
            }
            // Each double element is truncated to long, so [1.0, 2.0] yields [1, 2]. Identifiers
            // beyond 2^53 are not all exact as doubles, and elements that are not doubles are
            // skipped.
            if (rootObject.ContainsKey("user_identifiers"))
            {
                ArrayList list = rootObject["user_identifiers"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        if (obj_list is double)
                        {
                            message_set_friend_greeting_all_response.UserIdentifiers.Add((long)((double)obj_list));
                        }
                    }
                }
            }
            return message_set_friend_greeting_all_response;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("result", Result);
            rootObject.Add("get_bonus", GetBonus);
            // Elements stay boxed longs in the copy, and a null UserIdentifiers throws here.
            rootObject.Add("user_identifiers", new ArrayList(UserIdentifiers));
            return rootObject;
        }
        #endregion
    }
}
