/*
 * Sends a single service id for "buy_service" under the key "service_id".
 */
using System.Collections;

// MessageBuyServiceRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// サービス購入リクエスト
	//--------------------------------------------------------------
	public class MessageBuyServiceRequest : BaseMessage
	{
		public MessageBuyServiceRequest()
		{
			ServiceId = 0;
		}
		
		public MessageBuyServiceRequest(int serviceId)
		{
			ServiceId = serviceId;
		}
		
			
		override public string MessageName { get { return "buy_service"; } }
		
		public int ServiceId { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyServiceRequest FromObject(Hashtable rootObject)
		{
			MessageBuyServiceRequest message = new MessageBuyServiceRequest();
			
			// The id is read only from a double and truncated, so 4.0 gives 4. Otherwise it stays
			// 0.
			if (rootObject.ContainsKey("service_id") && rootObject["service_id"] is double)
			{
				message.ServiceId = (int)(double)rootObject["service_id"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			// The id is written as a boxed int, whether or not it was ever set.
			rootObject.Add("service_id", ServiceId);

			return rootObject;
		}
	}
}
