/*
 * Converts the hatsutomo candidate response between a Hashtable tree and typed objects. FromObject
 * reads a numeric result and a friends array whose table entries are parsed by
 * MessageFriendInfo.FromObject. ToObject writes both back. The class shares its message name with
 * the request class and its friend entry type with the friend list response.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetHatsutomoCandidateResponse : BaseMessage
    {
        /// <summary>
        /// Friends starts empty, so a reply without a friends key parses to an empty list, not
        /// null.
        /// </summary>
        public MessageGetHatsutomoCandidateResponse()
        {
            this.Result = 0;
            this.Friends = new List<MessageFriendInfo>();
        }

        public MessageGetHatsutomoCandidateResponse(
            int result,
            List<MessageFriendInfo> friends)
        {
            this.Result = result;
            this.Friends = friends;
        }

        public override string MessageName { get { return "get_hatsutomo_candidate"; } }

        public override int Result { get; set; }
        public List<MessageFriendInfo> Friends { get; set; }

        public static MessageGetHatsutomoCandidateResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetHatsutomoCandidateResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                // Result is truncated from a double, and a value given as an integer object rather
                // than a double is ignored.
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("friends"))
            {
                var array1 = rootObject["friends"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.Friends.Add(MessageFriendInfo.FromObject(hash1));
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
            foreach (var item1 in this.Friends)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("friends", array1);
            return hash1;
        }
    }
}
