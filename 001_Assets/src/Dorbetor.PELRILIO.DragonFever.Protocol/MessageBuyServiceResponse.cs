/*
 * Carries only the result code for "buy_service", converted to and from the Hashtable key
 * "result".
 */
using System.Collections;

// MessageBuyServiceResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// サービス購入レスポンス
	//--------------------------------------------------------------
	public class MessageBuyServiceResponse : BaseMessage
	{
		public MessageBuyServiceResponse()
		{
			Result = 0;
		}
		
		public MessageBuyServiceResponse(int result)
		{
			Result = result;
		}
		
			
		override public string MessageName { get { return "buy_service"; } }
		
		/// <summary>
		/// This overrides the base member, so callers that hold a BaseMessage see this code.
		/// </summary>
		override public int Result { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyServiceResponse FromObject(Hashtable rootObject)
		{
			MessageBuyServiceResponse message = new MessageBuyServiceResponse();
			
			// A missing key, or a result stored as an int rather than a double, leaves 0.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			rootObject.Add("result", Result);

			return rootObject;
		}
	}
}
