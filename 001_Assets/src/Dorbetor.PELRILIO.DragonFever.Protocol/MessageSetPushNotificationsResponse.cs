/*
 * Wraps the single result code returned for set_push_notifications. It reads the code from result
 * only when it is a double and writes it back as a boxed int.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// 通知受信設定
	public class MessageSetPushNotificationsResponse : BaseMessage
	{
		public MessageSetPushNotificationsResponse()
		{
			Result				  			= 0;
		}
		
		public MessageSetPushNotificationsResponse( int result)
		{
			Result				  			= result;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_push_notifications";
			}
		}
	
		// 結果
		public override int Result { get; set; }
	
		// データクラスから生成
		public static MessageSetPushNotificationsResponse FromObject( Hashtable rootObject )
		{
			MessageSetPushNotificationsResponse response = new MessageSetPushNotificationsResponse();
			
			// A missing or mistyped result leaves 0, and a value such as 2.7 truncates to 2.
			if ( rootObject.ContainsKey( "result" ) && rootObject[ "result" ] is double )
			{
				response.Result = (int)(double)rootObject[ "result" ];
			}
			
			return response;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			rootObject.Add( "result", Result );
			
			return rootObject;
		}
	}
}
