/*
 * Sends the push-notification flag and device token as set_push_notifications, mapped to is_enable
 * and token. A missing or non-double flag reads as 0, and a missing or non-string token stays the
 * empty string.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// 通知受信設定
	public class MessageSetPushNotificationsRequest : BaseMessage
	{
		public MessageSetPushNotificationsRequest()
		{
			// Token defaults to the empty string, so ToObject writes no null token for a request
			// built this way.
			IsEnable						= 0;
			Token							= string.Empty;
		}
		
		public MessageSetPushNotificationsRequest( int isEnable, 
											       string token)
		{
			IsEnable						= isEnable;
			Token							= token;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_push_notifications";
			}
		}
	
		// プッシュ通知受信フラグ
		public int IsEnable { get; set; }
		
		// デバイストークン
		public string Token { get; set; }

		// データクラスから生成
		public static MessageSetPushNotificationsRequest FromObject( Hashtable rootObject )
		{
			MessageSetPushNotificationsRequest request = new MessageSetPushNotificationsRequest();
			
			if ( rootObject.ContainsKey( "is_enable" ) && rootObject[ "is_enable" ] is double )
			{
				request.IsEnable = (int)(double)rootObject[ "is_enable" ];
			}
			if ( rootObject.ContainsKey( "token" ) && rootObject[ "token" ] is string )
			{
				request.Token = (string)rootObject[ "token" ];
			}
			
			return request;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			rootObject.Add( "is_enable", IsEnable );
			// A null token passed to the constructor is written as a null value.
			rootObject.Add( "token", Token );
			
			return rootObject;
		}
	}
}
