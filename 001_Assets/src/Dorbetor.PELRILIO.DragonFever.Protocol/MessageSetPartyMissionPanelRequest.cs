/*
 * Asks the server to open a party-mission panel, carrying the panel number and a share flag. It
 * converts both between properties and a Hashtable keyed panel_no and share. Missing or non-double
 * values read as 0.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// パパーティターンマルチ ぱネル解放
	public class MessageSetPartyMissionPanelRequest : BaseMessage
	{
		public MessageSetPartyMissionPanelRequest()
		{
			PanelNo			= 0;
			Share			= 0;
		}
		
		public MessageSetPartyMissionPanelRequest( int panelNo ,
												   int share )
		{
			PanelNo			= panelNo;
			Share			= share;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_party_mission_panel";
			}
		}
	
		// パネル番号
		public int PanelNo { get; set; }

		// シェアフラグ (0時シェアなし　1:シェアあり)
		public int Share { get; set; }

		// データクラスから生成
		public static MessageSetPartyMissionPanelRequest FromObject( Hashtable rootObject )
		{
			MessageSetPartyMissionPanelRequest request = new MessageSetPartyMissionPanelRequest();
			
			if ( rootObject.ContainsKey( "panel_no" ) && rootObject[ "panel_no" ] is double )
			{
				request.PanelNo = (int)(double)rootObject[ "panel_no" ];
			}
			// Share is taken as is; nothing restricts it to 0 or 1.
			if ( rootObject.ContainsKey( "share" ) && rootObject[ "share" ] is double )
			{
				request.Share = (int)(double)rootObject[ "share" ];
			}
			
			return request;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// Both values are boxed as int, not the double that FromObject requires.
			rootObject.Add( "panel_no", PanelNo );
			rootObject.Add( "share", Share );
			
			return rootObject;
		}
	}
}
