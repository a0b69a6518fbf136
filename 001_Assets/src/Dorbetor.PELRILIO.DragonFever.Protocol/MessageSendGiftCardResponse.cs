/*
 * Converts the send_gift_card reply, which holds five int counters and status values plus two
 * lists of nested entries, friend records and MessageLongInfo entries, to and from a Hashtable.
 * FromObject starts from a default instance and copies each scalar key only when it holds a
 * double, truncating it to int. It rebuilds each list by passing every Hashtable element to the
 * matching class's FromObject. ToObject writes the same seven keys in the other direction and
 * hands list entries to their own ToObject.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSendGiftCardResponse : BaseMessage
    {
        #region constructor
        
        public MessageSendGiftCardResponse()
        {
            Result = 0;
            SendNum = 0;
            CoinNum = 0;
            Friends = new List<MessageFriendInfo>();
            CardSendedIds = new List<MessageLongInfo>();
            Status = 0;
            RestSendNum = 0;
        }
        
        /// <summary>
        /// The two lists are stored by reference. A null list passed here makes ToObject throw when
        /// it loops over it.
        /// </summary>
        public MessageSendGiftCardResponse(
            int
        result,
            int
        sendNum,
            int
        coinNum,
            List<MessageFriendInfo>
        friends,
            List<MessageLongInfo>
        cardSendedIds,
            int
        status,
            int
        restSendNum)
        {
            Result = result;
            SendNum = sendNum;
            CoinNum = coinNum;
            Friends = friends;
            CardSendedIds = cardSendedIds;
            Status = status;
            RestSendNum = restSendNum;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "send_gift_card"; }
        }
        
        public override int Result
        {
            get;
            set;
        }
        
        public int SendNum
        {
            get;
            set;
        }
        public int CoinNum
        {
            get;
            set;
        }
        public List<MessageFriendInfo> Friends //array
        {
            get;
            set;
        }
        public List<MessageLongInfo> CardSendedIds //array
        {
            get;
            set;
        }
        public int Status
        {
            get;
            set;
        }
        public int RestSendNum
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSendGiftCardResponse FromObject(Hashtable rootObject)
        {
            var message_send_gift_card_response = new MessageSendGiftCardResponse();
            
            // Each scalar key is read the same way: ContainsKey guards the lookup, and the is
            // double test rejects strings, nulls and boxed ints. So 5.0 becomes 5 while "5" is
            // ignored and the field stays 0.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                message_send_gift_card_response.Result =
                    (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("send_num") && rootObject["send_num"] is double)
            {
                message_send_gift_card_response.SendNum =
                    (int)((double)rootObject["send_num"]);
            }
            if (rootObject.ContainsKey("coin_num") && rootObject["coin_num"] is double)
            {
                message_send_gift_card_response.CoinNum =
                    (int)((double)rootObject["coin_num"]);
            }
            // friends and card_sended_ids are parsed alike. A missing key, or a value that is not
            // an ArrayList, leaves the empty list from the constructor, and elements that are not
            // Hashtables are dropped.
            if (rootObject.ContainsKey("friends"))
            {
                ArrayList list = rootObject["friends"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        Hashtable obj_message_friend_info = obj_list as Hashtable;
                        if (obj_message_friend_info != null)
                        {
                            message_send_gift_card_response.Friends.Add(MessageFriendInfo.FromObject(obj_message_friend_info));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("card_sended_ids"))
            {
                ArrayList list = rootObject["card_sended_ids"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        Hashtable obj_message_long_info = obj_list as Hashtable;
                        if (obj_message_long_info != null)
                        {
                            message_send_gift_card_response.CardSendedIds.Add(MessageLongInfo.FromObject(obj_message_long_info));
                        }
                    }
                }
            }
            // status and rest_send_num follow the same rule as the counters above: 3.0 becomes 3,
            // and anything that is not a double leaves 0.
            if (rootObject.ContainsKey("status") && rootObject["status"] is double)
            {
                message_send_gift_card_response.Status =
                    (int)((double)rootObject["status"]);
            }
            if (rootObject.ContainsKey("rest_send_num") && rootObject["rest_send_num"] is double)
            {
                message_send_gift_card_response.RestSendNum =
                    (int)((double)rootObject["rest_send_num"]);
            }
            return message_send_gift_card_response;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("result", Result);
            rootObject.Add("send_num", SendNum);
            rootObject.Add("coin_num", CoinNum);
            {
                // The braces scope the children variable, so the same name can be declared again
                // for the second list below.
                var children = new ArrayList();
                foreach (var child in Friends)
                {
                    children.Add(child.ToObject());
                }
                rootObject.Add("friends", children);
            }
            {
                var children = new ArrayList();
                foreach (var child in CardSendedIds)
                {
                    children.Add(child.ToObject());
                }
                rootObject.Add("card_sended_ids", children);
            }
            // Scalars are added as boxed ints, not doubles. Handing this table straight to
            // FromObject would therefore drop them, because FromObject accepts only doubles.
            rootObject.Add("status", Status);
            rootObject.Add("rest_send_num", RestSendNum);
            return rootObject;
        }
        #endregion
    }
}
