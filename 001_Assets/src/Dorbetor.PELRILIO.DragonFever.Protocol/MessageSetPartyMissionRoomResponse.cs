/*
 * Parses and builds the server's reply to set_party_mission_room, which carries a result code and
 * a room search type. Each field is read only when it is present as a double; otherwise it stays
 * 0.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// パーティターンマルチ ルームキャンセル・開始
	public class MessageSetPartyMissionRoomResponse : BaseMessage
	{
		public MessageSetPartyMissionRoomResponse()
		{
			Result				  			= 0;
			SearchType						= 0;
		}
		
		public MessageSetPartyMissionRoomResponse( int result, 
											       int searchType )
                                    
		{
			Result				  			= result;
			SearchType						= searchType;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_party_mission_room";
			}
		}
	
		// 結果
		public override int Result { get; set; }
	
		// ルーム検索方法　(0:通常　1:ルームID検索　2：フレンド（超協力)検索)
		public int SearchType { get; set; }

		// データクラスから生成
		public static MessageSetPartyMissionRoomResponse FromObject( Hashtable rootObject )
		{
			MessageSetPartyMissionRoomResponse response = new MessageSetPartyMissionRoomResponse();
			
			if ( rootObject.ContainsKey( "result" ) && rootObject[ "result" ] is double )
			{
				response.Result = (int)(double)rootObject[ "result" ];
			}
			// SearchType is truncated toward zero and not range-checked, so a value outside 0 to 2
			// passes through unchanged.
			if ( rootObject.ContainsKey( "search_type" ) && rootObject[ "search_type" ] is double )
			{
				response.SearchType = (int)(double)rootObject[ "search_type" ];
			}
			
			return response;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// Values go in as boxed int, unlike the double that FromObject expects.
			rootObject.Add( "result", Result );
			rootObject.Add( "search_type", SearchType );
			
			return rootObject;
		}
	}
}
