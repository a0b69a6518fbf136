/*
 * Represents the receive_present response: a result code plus four lists, holding gift cards,
 * completed presents, timed-out present ids and thrown resources, exchanged with a Hashtable.
 * FromObject starts from a default instance whose lists are all empty, then appends only entries
 * of the expected shape. Nested tables go through the element types' FromObject methods, and id
 * entries must be doubles. ToObject emits every list, empty or not, so the output always has all
 * five keys.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections.Generic;
    using System.Collections;

	public class MessageReceivePresentResponse : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePresentResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePresentResponse()
		{
			Result = 0;
			GiftCards = new List<MessageGiftCardInfo>();
			GiftCompletePresent = new List<MessagePresentInfo>();
			GiftTimeoutPresentIds = new List<int>();
			ThrowResources = new List<MessageResourceInfo>();
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePresentResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePresentResponse(int result, List<MessageGiftCardInfo> giftCards, List<MessagePresentInfo> giftCompletePresent, List<int> giftTimeoutPresentIds, List<MessageResourceInfo> throwResources )
		{
			// All four lists are stored by reference and none is copied. ToObject needs each of
			// them to be non-null.
			Result = result;
			GiftCards = giftCards;
			GiftCompletePresent = giftCompletePresent;
			GiftTimeoutPresentIds = giftTimeoutPresentIds;
			ThrowResources = throwResources;
		}

		/// <summary>
        /// Gets receive_present.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_present";
			}
		}

		/// <summary>
        /// Gets or sets Result.
        /// </summary>
		public override int Result { get; set; }
		/// <summary>
        /// Gets or sets GiftCards.
        /// </summary>
		public List<MessageGiftCardInfo> GiftCards { get; set; }
		/// <summary>
        /// Gets or sets GiftCompletePresent.
        /// </summary>
		public List<MessagePresentInfo> GiftCompletePresent { get; set; }
		/// <summary>
        /// Gets or sets GiftTimeoutPresentIds.
        /// </summary>
		public List<int> GiftTimeoutPresentIds { get; set; }
		/// <summary>
        /// Gets or sets ThrowResources.
        /// </summary>
		public List<MessageResourceInfo> ThrowResources { get; set; }

		public static MessageReceivePresentResponse FromObject(Hashtable rootObject )
		{

			MessageReceivePresentResponse msg = new MessageReceivePresentResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				msg.Result = (int)(double)rootObject["result"];
			}
			// Each list key is handled the same way. A missing key, or a value that is not an
			// ArrayList, leaves the list empty, and entries that are not Hashtables are dropped.
			// The four lists therefore fail independently of one another.
			if (rootObject.ContainsKey("gift_cards"))
			{
				ArrayList array = rootObject["gift_cards"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.GiftCards.Add(MessageGiftCardInfo.FromObject(hash));
						}
					}
				}
			}
			if (rootObject.ContainsKey("gift_complete_present"))
			{
				ArrayList array = rootObject["gift_complete_present"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.GiftCompletePresent.Add(MessagePresentInfo.FromObject(hash));
						}
					}
				}
			}
			if (rootObject.ContainsKey("gift_timeout_present_ids"))
			{
				ArrayList array = rootObject["gift_timeout_present_ids"] as ArrayList;
				if (array != null)
				{
					foreach (object item in array)
					{
						// Ids arrive as doubles and are truncated to int. Entries of any other
						// type, including boxed ints, are skipped, so [7.0, 8, 9.0] yields [7, 9].
						if (item is double)
							{
								msg.GiftTimeoutPresentIds.Add((int)(double)item);
							}
					}
				}
			}
			if (rootObject.ContainsKey("throw_resources"))
			{
				ArrayList array = rootObject["throw_resources"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.ThrowResources.Add(MessageResourceInfo.FromObject(hash));
						}
					}
				}
			}
			return msg;
		}

		/// <summary>
		/// A new table is built on every call, so the five Add calls never hit a duplicate key.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("result", Result);
			// Each gift card, completed present and resource becomes a nested table through its
			// own ToObject, in list order.
			ArrayList arrayGiftCards = new ArrayList();
			foreach (var giftCard in GiftCards)
			{
				arrayGiftCards.Add(giftCard.ToObject());
			}
			result.Add("gift_cards", arrayGiftCards);
			ArrayList arrayGiftCompletePresent = new ArrayList();
			foreach (var present in GiftCompletePresent)
			{
				arrayGiftCompletePresent.Add(present.ToObject());
			}
			result.Add("gift_complete_present", arrayGiftCompletePresent);
			// The ids are copied into a new ArrayList, so the returned table does not share
			// GiftTimeoutPresentIds. A null list throws ArgumentNullException here.
			result.Add("gift_timeout_present_ids", new ArrayList(GiftTimeoutPresentIds));
			ArrayList arrayThrowResources = new ArrayList();
			foreach (var resource in ThrowResources)
			{
				arrayThrowResources.Add(resource.ToObject());
			}
			result.Add("throw_resources", arrayThrowResources);
			return result;
		}

	}

}
