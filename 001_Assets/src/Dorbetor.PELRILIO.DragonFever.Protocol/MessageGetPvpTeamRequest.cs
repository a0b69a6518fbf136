/*
 * Request for get_pvp_team with no fields: FromObject ignores its table, and ToObject always
 * returns an empty Hashtable.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpTeamRequest : BaseMessage
	{
		public MessageGetPvpTeamRequest()
		{

		}

		public override string MessageName
		{
			get { return "get_pvp_team"; }
		}

		new public static MessageGetPvpTeamRequest FromObject(Hashtable rootObject)
		{
			MessageGetPvpTeamRequest message = new MessageGetPvpTeamRequest();

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			return rootObject;
		}
	}
}
