/*
 * Carries only the result code returned for "bulk_request_hatsutomo", which is read from and
 * written to the Hashtable key "result".
 */
using System.Collections;

// MessageBulkRequestHatsutomoResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// はつととレスポンス（一括）
	//--------------------------------------------------------------
	public class MessageBulkRequestHatsutomoResponse : BaseMessage
	{
		public MessageBulkRequestHatsutomoResponse()
		{
			Result = 0;
		}
		
		public MessageBulkRequestHatsutomoResponse(int result)
		{
			Result = result;
		}
		
			
		override public string MessageName { get { return "bulk_request_hatsutomo"; } }
		
		override public int Result { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBulkRequestHatsutomoResponse FromObject(Hashtable rootObject)
		{
			MessageBulkRequestHatsutomoResponse message = new MessageBulkRequestHatsutomoResponse();
			
			// A missing or non-double result leaves the constructor default of 0. A double is
			// truncated toward zero, so -2.5 becomes -2.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			// Result is written as a boxed int, not as a double.
			rootObject.Add("result", Result);

			return rootObject;
		}
	}
}
