/*
 * Sends a room ID and a request type for a party-mission room under the name
 * set_party_mission_room. FromObject and ToObject map the two fields to room_id and request_type.
 * Absent or non-double values parse as 0.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// パーティターンマルチ ルームキャンセル・開始
	public class MessageSetPartyMissionRoomRequest : BaseMessage
	{
		public MessageSetPartyMissionRoomRequest()
		{
			RoomId      					= 0;
			RequestType 					= 0;
		}
		
		public MessageSetPartyMissionRoomRequest( int roomId ,
												  int requestType )
		{
			RoomId							= roomId;
			RequestType						= requestType;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_party_mission_room";
			}
		}
	
		// ルームID
		public int RoomId { get; set; }

		// リクエストタイプ
		public int RequestType { get; set; }

		// データクラスから生成
		public static MessageSetPartyMissionRoomRequest FromObject( Hashtable rootObject )
		{
			MessageSetPartyMissionRoomRequest request = new MessageSetPartyMissionRoomRequest();
			
			if ( rootObject.ContainsKey( "room_id" ) && rootObject[ "room_id" ] is double )
			{
				request.RoomId = (int)(double)rootObject[ "room_id" ];
			}
			// RequestType is passed through as an unchecked integer, and this class gives it no
			// meaning.
			if ( rootObject.ContainsKey( "request_type" ) && rootObject[ "request_type" ] is double )
			{
				request.RequestType = (int)(double)rootObject[ "request_type" ];
			}
			
			return request;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// Both fields are always written, as boxed ints.
			rootObject.Add( "room_id", RoomId );
			rootObject.Add( "request_type", RequestType );
			
			return rootObject;
		}
	}
}
