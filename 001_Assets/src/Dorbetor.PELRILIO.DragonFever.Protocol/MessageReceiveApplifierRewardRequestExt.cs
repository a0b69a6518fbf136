namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	/// <summary>
	/// Request carrying one reward key. Three classes share the name "receive_applifier_reward", so
	/// the name alone does not tell them apart.
	/// </summary>
	public class MessageReceiveApplifierRewardRequest : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveApplifierRewardRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveApplifierRewardRequest()
		{
			RewardKey = string.Empty;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveApplifierRewardRequest"
        /// />
        /// class
        /// .
        /// </summary>
        public MessageReceiveApplifierRewardRequest(string rewardKey )
		{
			RewardKey = rewardKey;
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
        /// Gets or sets RewardKey.
        /// </summary>
		public string RewardKey { get; set; }

		public static MessageReceiveApplifierRewardRequest FromObject(Hashtable rootObject )
		{

			MessageReceiveApplifierRewardRequest msg = new MessageReceiveApplifierRewardRequest();

			// A missing or non-string reward_key leaves RewardKey as string.Empty, never null.
			if (rootObject.ContainsKey("reward_key") && rootObject["reward_key"] is string)
			{
				msg.RewardKey = (string)rootObject["reward_key"];
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			// The key is always written, even when RewardKey is empty or null.
			result.Add("reward_key", RewardKey);
			return result;
		}

	}

}
