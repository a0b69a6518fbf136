/*
 * Sends a PvP team under the name set_pvp_team, nesting the team's own Hashtable under the team
 * key.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// PVPチーム
	public class MessageSetPvpTeamRequest : BaseMessage
	{
		public MessageSetPvpTeamRequest()
		{
			Team							= new MessagePvpTeamInfo();
		}
		
		public MessageSetPvpTeamRequest( MessagePvpTeamInfo team)
		{
			Team							= team;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_pvp_team";
			}
		}
	
		// チームデータ
		public MessagePvpTeamInfo Team { get; set; }
		
		// データクラスから生成
		public static MessageSetPvpTeamRequest FromObject( Hashtable rootObject )
		{
			MessageSetPvpTeamRequest request = new MessageSetPvpTeamRequest();
			
			// Only a Hashtable value is accepted; otherwise Team keeps the fresh instance created
			// by the constructor.
			if ( rootObject.ContainsKey( "team" ) && rootObject[ "team" ] is Hashtable )
			{
				request.Team = MessagePvpTeamInfo.FromObject( rootObject[ "team" ] as Hashtable );
			}
			
			return request;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// Team must not be null here or this call throws NullReferenceException, and the
			// constructor that takes a team does not check for null.
			rootObject.Add( "team", Team.ToObject() );
			
			return rootObject;
		}
	}
}
