/*
 * Carries a user identifier, a name, a count and a nested present group, and converts them to and
 * from a Hashtable keyed by snake_case names. FromObject overwrites a default only for keys
 * present with the expected type, handing the nested table to MessagePresentGroupInfo.FromObject,
 * and ToObject writes each field back, nesting the present group's own table.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageFirstFriendInfo : BaseMessage
    {
        public MessageFirstFriendInfo()
        {
            UserIdentifier = 0;
            Name = string.Empty;
            Count = 0;
            // A non-null default lets ToObject call PresentGroupInfo.ToObject without checking.
            PresentGroupInfo = new MessagePresentGroupInfo();
        }
        public MessageFirstFriendInfo(long userIdentifier, string name, int count, MessagePresentGroupInfo presentGroupInfo)
        {
            UserIdentifier = userIdentifier;
            Name = name;
            Count = count;
            PresentGroupInfo = presentGroupInfo;
        }
        public override string MessageName
        {
            get { return "first_friend_info"; }
        }
        public long UserIdentifier
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
        public int Count
        {
            get; set;
        }
        public MessagePresentGroupInfo PresentGroupInfo
        {
            get; set;
        }
        public static MessageFirstFriendInfo FromObject(Hashtable rootObject)
        {
            var msg = new MessageFirstFriendInfo();
            if (rootObject.ContainsKey("user_identifier"))
            {
                if (rootObject["user_identifier"] is double)
                {
                    // The truncating cast to long can only be as exact as the double it came from,
                    // which holds whole numbers exactly only up to 2^53.
                    msg.UserIdentifier = (long)((double)rootObject["user_identifier"]);
                }
            }
            if (rootObject.ContainsKey("name"))
            {
                if (rootObject["name"] is string)
                {
                    // A null or non-string name fails the test, so after FromObject Name is
                    // string.Empty rather than null.
                    msg.Name = (string)rootObject["name"];
                }
            }
            if (rootObject.ContainsKey("count"))
            {
                if (rootObject["count"] is double)
                {
                    msg.Count = (int)((double)rootObject["count"]);
                }
            }
            if (rootObject.ContainsKey("present_group_info"))
            {
                if (rootObject["present_group_info"] is Hashtable)
                {
                    msg.PresentGroupInfo = MessagePresentGroupInfo.FromObject(rootObject["present_group_info"] as Hashtable);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("user_identifier", UserIdentifier);
            rootObject.Add("name", Name);
            rootObject.Add("count", Count);
            // Throws a NullReferenceException if PresentGroupInfo was set to null, which the
            // four-argument constructor allows.
            rootObject.Add("present_group_info", PresentGroupInfo.ToObject());
            return rootObject;
        }
    }
}
