/*
 * Request for get_pvp_test_mission with no fields: FromObject ignores its table, and ToObject
 * always returns an empty Hashtable.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpTestMissionRequest : BaseMessage
	{
		public MessageGetPvpTestMissionRequest()
		{

		}

		public override string MessageName
		{
			get { return "get_pvp_test_mission"; }
		}

		new public static MessageGetPvpTestMissionRequest FromObject(Hashtable rootObject)
		{
			MessageGetPvpTestMissionRequest message = new MessageGetPvpTestMissionRequest();

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			return rootObject;
		}
	}
}
