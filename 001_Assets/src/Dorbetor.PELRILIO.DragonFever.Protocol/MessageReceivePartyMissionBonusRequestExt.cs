/*
 * Represents the receive_party_mission_bonus request, which carries no fields. FromObject returns
 * a new instance without reading rootObject, and ToObject returns a new empty Hashtable, so the
 * message name is its only content. The response type that follows uses the same name.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	public class MessageReceivePartyMissionBonusRequest : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePartyMissionBonusRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePartyMissionBonusRequest()
		{
		}

		/// <summary>
        /// Gets receive_party_mission_bonus.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_party_mission_bonus";
			}
		}


		public static MessageReceivePartyMissionBonusRequest FromObject(Hashtable rootObject )
		{

			MessageReceivePartyMissionBonusRequest msg = new
			    MessageReceivePartyMissionBonusRequest();
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();
			return result;
		}

	}

}
