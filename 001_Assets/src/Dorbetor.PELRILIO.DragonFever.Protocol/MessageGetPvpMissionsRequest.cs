/*
 * Request for get_pvp_missions with no fields: FromObject ignores its table, and ToObject always
 * returns an empty Hashtable.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpMissionsRequest : BaseMessage
	{
		public MessageGetPvpMissionsRequest()
		{

		}

		public override string MessageName
		{
			get { return "get_pvp_missions"; }
		}

		new public static MessageGetPvpMissionsRequest FromObject(Hashtable rootObject)
		{
			MessageGetPvpMissionsRequest message = new MessageGetPvpMissionsRequest();

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			return rootObject;
		}
	}
}
