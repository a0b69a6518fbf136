/*
 * Converts the gift info response between a Hashtable tree and typed properties: a result code, an
 * event id, two strings, two numbers and four lists of nested entries. FromObject copies each
 * scalar only when it has the expected type, double for numbers and string for text. It then fills
 * each list from the tables in its array through that entry type's FromObject. ToObject writes
 * every key back, building one ArrayList per list from the entries' own ToObject results. Any key
 * that is missing or mistyped leaves the constructor's default.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetGiftInfoResponse : BaseMessage
    {
        /// <summary>
        /// Strings start empty rather than null and all lists start empty, so a sparse input still
        /// gives callers values they can use without null checks.
        /// </summary>
        public MessageGetGiftInfoResponse()
        {
            this.Result = 0;
            this.EventId = 0;
            this.Name = string.Empty;
            this.Explain = string.Empty;
            this.CoinNum = 0;
            this.CompleteMonsterId = 0;
            this.Friends = new List<MessageFriendInfo>();
            this.CardSendedIds = new List<MessageLongInfo>();
            this.GiftCards = new List<MessageGiftCardInfo>();
            this.GiftCoinItems = new List<MessageGiftCoinItemInfo>();
        }

        /// <summary>
        /// All ten values are assigned as passed: strings may be null, lists are stored by
        /// reference, and a null list makes ToObject throw.
        /// </summary>
        public MessageGetGiftInfoResponse(
            int result,
            int eventId,
            string name,
            string explain,
            int coinNum,
            int completeMonsterId,
            List<MessageFriendInfo> friends,
            List<MessageLongInfo> cardSendedIds,
            List<MessageGiftCardInfo> giftCards,
            List<MessageGiftCoinItemInfo> giftCoinItems)
        {
            this.Result = result;
            this.EventId = eventId;
            this.Name = name;
            this.Explain = explain;
            this.CoinNum = coinNum;
            this.CompleteMonsterId = completeMonsterId;
            this.Friends = friends;
            this.CardSendedIds = cardSendedIds;
            this.GiftCards = giftCards;
            this.GiftCoinItems = giftCoinItems;
        }

        public override string MessageName { get { return "get_gift_info"; } }

        public override int Result { get; set; }
        public int EventId { get; set; }
        public string Name { get; set; }
        public string Explain { get; set; }
        public int CoinNum { get; set; }
        public int CompleteMonsterId { get; set; }
        public List<MessageFriendInfo> Friends { get; set; }
        public List<MessageLongInfo> CardSendedIds { get; set; }
        public List<MessageGiftCardInfo> GiftCards { get; set; }
        public List<MessageGiftCoinItemInfo> GiftCoinItems { get; set; }

        public static MessageGetGiftInfoResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetGiftInfoResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            // event_id is read only when it is a double; 7.9 becomes 7 because the cast truncates.
            if (rootObject.ContainsKey("event_id") && rootObject["event_id"] is double)
            {
                result.EventId = (int)((double)rootObject["event_id"]);
            }
            // Only a real string is accepted, so a number under name, such as 12, is ignored and
            // Name stays empty.
            if (rootObject.ContainsKey("name") && rootObject["name"] is string)
            {
                result.Name = (string)rootObject["name"];
            }
            if (rootObject.ContainsKey("explain") && rootObject["explain"] is string)
            {
                result.Explain = (string)rootObject["explain"];
            }
            if (rootObject.ContainsKey("coin_num") && rootObject["coin_num"] is double)
            {
                result.CoinNum = (int)((double)rootObject["coin_num"]);
            }
            if (rootObject.ContainsKey("complete_monster_id") && rootObject["complete_monster_id"] is double)
            {
                // Truncated from a double like the other numeric fields, so 1001.0 becomes 1001.
                result.CompleteMonsterId = (int)((double)rootObject["complete_monster_id"]);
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
            // card_sended_ids holds tables rather than bare numbers, and each is parsed through
            // MessageLongInfo.FromObject; a plain numeric element fails the table check and is
            // skipped.
            if (rootObject.ContainsKey("card_sended_ids"))
            {
                var array1 = rootObject["card_sended_ids"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.CardSendedIds.Add(MessageLongInfo.FromObject(hash1));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("gift_cards"))
            {
                var array1 = rootObject["gift_cards"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.GiftCards.Add(MessageGiftCardInfo.FromObject(hash1));
                        }
                    }
                }
            }
            // Each of the four arrays is parsed on its own, so one bad array does not affect the
            // others.
            if (rootObject.ContainsKey("gift_coin_items"))
            {
                var array1 = rootObject["gift_coin_items"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.GiftCoinItems.Add(MessageGiftCoinItemInfo.FromObject(hash1));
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
            hash1.Add("event_id", this.EventId);
            // Name and Explain are written exactly as they are, including null if a caller set
            // them that way.
            hash1.Add("name", this.Name);
            hash1.Add("explain", this.Explain);
            hash1.Add("coin_num", this.CoinNum);
            hash1.Add("complete_monster_id", this.CompleteMonsterId);
            // Each array is rebuilt in the same order as its list, with every element replaced by
            // the result of its ToObject.
            var array1 = new ArrayList();
            foreach (var item1 in this.Friends)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("friends", array1);
            var array2 = new ArrayList();
            foreach (var item2 in this.CardSendedIds)
            {
                array2.Add(item2.ToObject());
            }
            hash1.Add("card_sended_ids", array2);
            var array3 = new ArrayList();
            foreach (var item3 in this.GiftCards)
            {
                array3.Add(item3.ToObject());
            }
            hash1.Add("gift_cards", array3);
            var array4 = new ArrayList();
            foreach (var item4 in this.GiftCoinItems)
            {
                array4.Add(item4.ToObject());
            }
            // Every list key is written even when its list is empty, so readers of this table can
            // rely on all ten keys being present.
            hash1.Add("gift_coin_items", array4);
            return hash1;
        }
    }
}
