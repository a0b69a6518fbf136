/*
 * Has no fields and is identified only by the message name "bulk_accept_friends". FromObject
 * therefore ignores its input and returns a new instance, and ToObject returns a new empty
 * Hashtable on each call.
 */
using System.Collections;

// MessageBulkAcceptFriendsRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 仲間申請全承認リクエスト
	//--------------------------------------------------------------
	public class MessageBulkAcceptFriendsRequest : BaseMessage
	{
		public MessageBulkAcceptFriendsRequest()
		{
		}
		
			
		override public string MessageName { get { return "bulk_accept_friends"; } }
		
		//--------------------------------------------------------------
		public static MessageBulkAcceptFriendsRequest FromObject(Hashtable rootObject)
		{
			MessageBulkAcceptFriendsRequest message = new MessageBulkAcceptFriendsRequest();
			
			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			
			return rootObject;
		}
	}
}
