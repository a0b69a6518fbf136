/*
 * Request for get_pvp_areas with no fields: FromObject ignores its table, and ToObject always
 * returns an empty Hashtable.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpAreasRequest : BaseMessage
	{
		public MessageGetPvpAreasRequest()
		{

		}

		public override string MessageName
		{
			get { return "get_pvp_areas"; }
		}

		new public static MessageGetPvpAreasRequest FromObject(Hashtable rootObject)
		{
			MessageGetPvpAreasRequest message = new MessageGetPvpAreasRequest();

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			return rootObject;
		}
	}
}
