/*
 * Request for get_present_list with no fields. FromObject ignores its table and returns a new
 * instance, and ToObject always yields an empty Hashtable, so the message name alone identifies
 * the call.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPresentListRequest : BaseMessage
	{
		public MessageGetPresentListRequest()
		{
		}

		public override string MessageName
		{
			get { return "get_present_list"; }
		}

		new public static MessageGetPresentListRequest FromObject(Hashtable rootObject)
		{
			MessageGetPresentListRequest message = new MessageGetPresentListRequest();

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			return rootObject;
		}
	}
}
