/*
 * Represents the receive_applifier_reward message, which has no fields of its own. FromObject
 * never reads the table it is given, so even null is accepted, and returns a new empty instance.
 * ToObject returns a new empty Hashtable on each call.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using Dorbetor.PELRILIO.DragonFever.Protocol;
    using System.Collections;

	public class MessageReceiveApplifierReward : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveApplifierReward"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveApplifierReward()
		{
		}

		/// <summary>
        /// Gets receive_applifier_reward.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_applifier_reward";
			}
		}


		public static MessageReceiveApplifierReward FromObject(Hashtable rootObject )
		{

			MessageReceiveApplifierReward msg = new MessageReceiveApplifierReward();
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();
			return result;
		}

	}

}
