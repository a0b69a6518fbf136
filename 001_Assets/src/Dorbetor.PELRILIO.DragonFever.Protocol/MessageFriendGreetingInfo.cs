/*
 * Converts two friend greeting payloads to and from Hashtables: one holding an id, a sender
 * described by MessageFriendInfo, text, an unread value and a creation time, and a smaller one
 * holding only an id and text. Each FromObject starts from a default instance and replaces a field
 * only when its key holds a value of the expected type, handing the nested friend table to
 * MessageFriendInfo.FromObject. Each ToObject writes the fields under the same keys, so the key
 * strings in both methods must be kept in step.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageFriendGreetingInfo : BaseMessage
    {
        public MessageFriendGreetingInfo()
        {
            FriendGreetingId = 0;
            // An empty MessageFriendInfo rather than null keeps the Friend.ToObject call in
            // ToObject from throwing.
            Friend = new MessageFriendInfo();
            Message = string.Empty;
            Unread = 0;
            CreatedAt = 0;
        }
        /// <summary>
        /// Stores friend by reference; passing null makes ToObject throw when it nests the friend's
        /// table.
        /// </summary>
        public MessageFriendGreetingInfo(int friendGreetingId, MessageFriendInfo friend, string message, int unread, int createdAt)
        {
            FriendGreetingId = friendGreetingId;
            Friend = friend;
            Message = message;
            Unread = unread;
            CreatedAt = createdAt;
        }
        public override string MessageName
        {
            get { return "friend_greeting_info"; }
        }
        /// <summary>
        /// フレンドから来たメッセージのID
        /// </summary>
        public int FriendGreetingId
        {
            get; set;
        }
        public MessageFriendInfo Friend
        {
            get; set;
        }
        /// <summary>
        /// メッセージ内容
        /// </summary>
        public string Message
        {
            get; set;
        }
        /// <summary>
        /// メッセージが読まれたかどうか
        /// </summary>
        public int Unread
        {
            get; set;
        }
        /// <summary>
        /// 生成時間
        /// </summary>
        public int CreatedAt
        {
            get; set;
        }
        public static MessageFriendGreetingInfo FromObject(Hashtable rootObject)
        {
            var msg = new MessageFriendGreetingInfo();
            if (rootObject.ContainsKey("friend_greeting_id"))
            {
                if (rootObject["friend_greeting_id"] is double)
                {
                    msg.FriendGreetingId = (int)((double)rootObject["friend_greeting_id"]);
                }
            }
            if (rootObject.ContainsKey("friend"))
            {
                if (rootObject["friend"] is Hashtable)
                {
                    // A friend value that isn't a Hashtable keeps the constructor's empty
                    // MessageFriendInfo.
                    msg.Friend = MessageFriendInfo.FromObject(rootObject["friend"] as Hashtable);
                }
            }
            if (rootObject.ContainsKey("message"))
            {
                if (rootObject["message"] is string)
                {
                    msg.Message = (string)rootObject["message"];
                }
            }
            if (rootObject.ContainsKey("unread"))
            {
                if (rootObject["unread"] is double)
                {
                    // Kept as the raw integer with no mapping to a bool, so any number sent, not
                    // just 0 or 1, survives the read.
                    msg.Unread = (int)((double)rootObject["unread"]);
                }
            }
            if (rootObject.ContainsKey("created_at"))
            {
                if (rootObject["created_at"] is double)
                {
                    // Truncated toward zero like the other numbers, so 12345.6 becomes 12345.
                    msg.CreatedAt = (int)((double)rootObject["created_at"]);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("friend_greeting_id", FriendGreetingId);
            // Nests the friend's own table, which in turn carries its monster, members and
            // formations.
            rootObject.Add("friend", Friend.ToObject());
            rootObject.Add("message", Message);
            rootObject.Add("unread", Unread);
            // Numbers go in as int, not double, so this table passed straight to FromObject would
            // restore only the string fields.
            rootObject.Add("created_at", CreatedAt);
            return rootObject;
        }
    }
    public class MessageFriendGreetingMessage : BaseMessage
    {
        public MessageFriendGreetingMessage()
        {
            // Id 0 and empty text are also what FromObject leaves when the keys are missing.
            Id = 0;
            Message = string.Empty;
        }
        public MessageFriendGreetingMessage(int id, string message)
        {
            Id = id;
            Message = message;
        }
        public override string MessageName
        {
            get { return "friend_greeting_message"; }
        }
        /// <summary>
        /// メッセージのID
        /// </summary>
        public int Id
        {
            get; set;
        }
        /// <summary>
        /// メッセージ内容
        /// </summary>
        public string Message
        {
            get; set;
        }
        /// <summary>
        /// Only the id and message keys are read; any other keys in the table are ignored.
        /// </summary>
        public static MessageFriendGreetingMessage FromObject(Hashtable rootObject)
        {
            var msg = new MessageFriendGreetingMessage();
            if (rootObject.ContainsKey("id"))
            {
                if (rootObject["id"] is double)
                {
                    msg.Id = (int)((double)rootObject["id"]);
                }
            }
            if (rootObject.ContainsKey("message"))
            {
                if (rootObject["message"] is string)
                {
                    msg.Message = (string)rootObject["message"];
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("id", Id);
            // Message is added as is, so a null set through the constructor or setter becomes a
            // null value under the message key.
            rootObject.Add("message", Message);
            return rootObject;
        }
    }
}
