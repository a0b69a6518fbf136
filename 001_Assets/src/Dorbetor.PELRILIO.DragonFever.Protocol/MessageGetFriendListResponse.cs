/*
 * Converts the friend list response between a Hashtable and typed properties: a result code, a
 * friend limit, the friends themselves and a separate list of first-friend entries. FromObject
 * reads the numbers when they are doubles and fills each list from the tables in its array,
 * handing each table to MessageFriendInfo or MessageFirstFriendInfo. ToObject writes the same four
 * keys and rebuilds each array from the entries' own ToObject.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFriendListResponse : BaseMessage
    {
        /// <summary>
        /// Both lists start empty, so parsing can append and serializing can loop even when the
        /// source had neither key.
        /// </summary>
        public MessageGetFriendListResponse()
        {
            this.Result = 0;
            this.MaxFriendNum = 0;
            this.Friends = new List<MessageFriendInfo>();
            this.FirstFriendInfos = new List<MessageFirstFriendInfo>();
        }

        /// <summary>
        /// The two lists are stored by reference; a null in either one makes ToObject throw.
        /// </summary>
        public MessageGetFriendListResponse(
            int result,
            int maxFriendNum,
            List<MessageFriendInfo> friends,
            List<MessageFirstFriendInfo> firstFriendInfos)
        {
            this.Result = result;
            this.MaxFriendNum = maxFriendNum;
            this.Friends = friends;
            this.FirstFriendInfos = firstFriendInfos;
        }

        public override string MessageName { get { return "get_friend_list"; } }

        public override int Result { get; set; }
        public int MaxFriendNum { get; set; }
        public List<MessageFriendInfo> Friends { get; set; }
        public List<MessageFirstFriendInfo> FirstFriendInfos { get; set; }

        public static MessageGetFriendListResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFriendListResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("max_friend_num") && rootObject["max_friend_num"] is double)
            {
                // MaxFriendNum is truncated from the double, so 50.0 becomes 50; a missing key
                // leaves it at zero.
                result.MaxFriendNum = (int)((double)rootObject["max_friend_num"]);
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
            // The two arrays are parsed independently, so a malformed friends value does not stop
            // first_friend_infos from being read.
            if (rootObject.ContainsKey("first_friend_infos"))
            {
                var array1 = rootObject["first_friend_infos"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.FirstFriendInfos.Add(MessageFirstFriendInfo.FromObject(hash1));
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
            hash1.Add("max_friend_num", this.MaxFriendNum);
            var array1 = new ArrayList();
            foreach (var item1 in this.Friends)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("friends", array1);
            // Both lists are written even when they are empty, so the output always has both array
            // keys.
            var array2 = new ArrayList();
            foreach (var item2 in this.FirstFriendInfos)
            {
                array2.Add(item2.ToObject());
            }
            hash1.Add("first_friend_infos", array2);
            return hash1;
        }
    }
}
