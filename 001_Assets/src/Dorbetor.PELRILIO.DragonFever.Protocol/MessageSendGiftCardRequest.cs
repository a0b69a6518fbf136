/*
 * Converts a send_gift_card request, holding an int gift event id and a list of nested
 * MessageLongInfo entries, to and from a Hashtable. FromObject maps each nested Hashtable through
 * MessageLongInfo.FromObject, and ToObject turns each entry back with its own ToObject, so
 * MessageLongInfo decides the shape of each entry. Missing or mistyped keys leave the defaults of
 * 0 and an empty list.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSendGiftCardRequest : BaseMessage
    {
        #region constructor
        
        public MessageSendGiftCardRequest()
        {
            GiftEventId = 0;
            UserIds = new List<MessageLongInfo>();
        }
        
        /// <summary>
        /// Stores the given list itself. If it is null, ToObject fails when it enumerates UserIds.
        /// </summary>
        public MessageSendGiftCardRequest(
            int
        giftEventId,
            List<MessageLongInfo>
        userIds)
        {
            GiftEventId = giftEventId;
            UserIds = userIds;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "send_gift_card"; }
        }
        
        public int GiftEventId
        {
            get;
            set;
        }
        public List<MessageLongInfo> UserIds //array
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSendGiftCardRequest FromObject(Hashtable rootObject)
        {
            var message_send_gift_card_request = new MessageSendGiftCardRequest();
            
            if (rootObject.ContainsKey("gift_event_id") && rootObject["gift_event_id"] is double)
            {
                message_send_gift_card_request.GiftEventId =
                    (int)((double)rootObject["gift_event_id"]);
            }
            // Only elements that are Hashtables are converted, and a number or string in user_ids
            // is skipped. The result can therefore hold fewer entries than the source array.
            if (rootObject.ContainsKey("user_ids"))
            {
                ArrayList list = rootObject["user_ids"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        Hashtable obj_message_long_info = obj_list as Hashtable;
                        if (obj_message_long_info != null)
                        {
                            message_send_gift_card_request.UserIds.Add(MessageLongInfo.FromObject(obj_message_long_info));
                        }
                    }
                }
            }
            return message_send_gift_card_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("gift_event_id", GiftEventId);
            {
                // Each entry becomes its own Hashtable, giving an array of tables rather than
                // plain numbers, which is the shape FromObject reads back.
                var children = new ArrayList();
                foreach (var child in UserIds)
                {
                    children.Add(child.ToObject());
                }
                rootObject.Add("user_ids", children);
            }
            return rootObject;
        }
        #endregion
    }
}
