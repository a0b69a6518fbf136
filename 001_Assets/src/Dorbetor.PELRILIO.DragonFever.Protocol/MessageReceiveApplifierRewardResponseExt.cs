namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	/// <summary>
	/// Response holding a result code and a present group. Present starts as an empty group so that
	/// ToObject can run on a default instance.
	/// </summary>
	public class MessageReceiveApplifierRewardResponse : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveApplifierRewardResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveApplifierRewardResponse()
		{
			Result = 0;
			Present = new MessagePresentGroupInfo();
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveApplifierRewardResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveApplifierRewardResponse(int result, MessagePresentGroupInfo present )
		{
			Result = result;
			Present = present;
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

		/// <summary>
        /// Gets or sets Result.
        /// </summary>
		public override int Result { get; set; }
		/// <summary>
        /// Gets or sets Present.
        /// </summary>
		public MessagePresentGroupInfo Present { get; set; }

		public static MessageReceiveApplifierRewardResponse FromObject(Hashtable rootObject )
		{

			MessageReceiveApplifierRewardResponse msg = new MessageReceiveApplifierRewardResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				msg.Result = (int)(double)rootObject["result"];
			}
			// Only a nested Hashtable is parsed. Any other value leaves Present as the empty group
			// from the constructor.
			if (rootObject.ContainsKey("present") && rootObject["present"] is Hashtable)
			{
				msg.Present = MessagePresentGroupInfo.FromObject(rootObject["present"] as Hashtable);
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("result", Result);
			// Throws NullReferenceException if Present was set to null, for example through the
			// two-argument constructor.
			result.Add("present", Present.ToObject());
			return result;
		}

	}

}
