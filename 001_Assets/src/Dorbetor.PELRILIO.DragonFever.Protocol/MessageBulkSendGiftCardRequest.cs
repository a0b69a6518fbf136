/*
 * Has no fields and is identified only by the message name "bulk_send_gift_card". FromObject
 * discards its input, and ToObject returns a new empty Hashtable on each call.
 */
using System.Collections;

// MessageBulkSendGiftCardRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// プレゼント全受け取りリクエスト
	//--------------------------------------------------------------
	public class MessageBulkSendGiftCardRequest : BaseMessage
	{
		public MessageBulkSendGiftCardRequest()
		{
		}
		
			
		override public string MessageName { get { return "bulk_send_gift_card"; } }
		
		//--------------------------------------------------------------
		public static MessageBulkSendGiftCardRequest FromObject(Hashtable rootObject)
		{
			MessageBulkSendGiftCardRequest message = new MessageBulkSendGiftCardRequest();
			
			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			
			return rootObject;
		}
	}
}
