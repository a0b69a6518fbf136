/*
 * Carries four integer settings for a raid attack type as the raid_attack_type_info message and
 * converts it to and from a Hashtable keyed by snake_case names. FromObject starts from a
 * zero-filled instance and overwrites a property only when its key is present and holds a boxed
 * double. ToObject writes all four properties back under the same keys as boxed ints.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	public class MessageRaidAttackTypeInfo : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidAttackTypeInfo"/>
        /// class
        /// .
        /// </summary>
		public MessageRaidAttackTypeInfo()
		{
			AttackType = 0;
			UseActionResourceType = 0;
			UseActionResourceNum = 0;
			TimeLimit = 0;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidAttackTypeInfo"/>
        /// class
        /// .
        /// </summary>
        public MessageRaidAttackTypeInfo(int attackType, int useActionResourceType, int useActionResourceNum, int timeLimit )
		{
			AttackType = attackType;
			UseActionResourceType = useActionResourceType;
			UseActionResourceNum = useActionResourceNum;
			TimeLimit = timeLimit;
		}

		/// <summary>
        /// Gets raid_attack_type_info.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "raid_attack_type_info";
			}
		}

		/// <summary>
        /// Gets or sets AttackType.
        /// </summary>
		public int AttackType { get; set; }
		/// <summary>
        /// Gets or sets UseActionResourceType.
        /// </summary>
		public int UseActionResourceType { get; set; }
		/// <summary>
        /// Gets or sets UseActionResourceNum.
        /// </summary>
		public int UseActionResourceNum { get; set; }
		/// <summary>
        /// Gets or sets TimeLimit.
        /// </summary>
		public int TimeLimit { get; set; }

		/// <summary>
		/// ContainsKey is called on rootObject first, so a null table throws
		/// NullReferenceException. A key that is missing or holds another type, such as the string
		/// "5" or a boxed int, leaves that property at 0.
		/// </summary>
		public static MessageRaidAttackTypeInfo FromObject(Hashtable rootObject )
		{

			MessageRaidAttackTypeInfo msg = new MessageRaidAttackTypeInfo();

			if (rootObject.ContainsKey("attack_type") && rootObject["attack_type"] is double)
			{
				// The double-to-int cast truncates toward zero, so 12.9 becomes 12 and -1.5
				// becomes -1.
				msg.AttackType = (int)(double)rootObject["attack_type"];
			}
			if (rootObject.ContainsKey("use_action_resource_type") && rootObject["use_action_resource_type"] is double)
			{
				msg.UseActionResourceType = (int)(double)rootObject["use_action_resource_type"];
			}
			if (rootObject.ContainsKey("use_action_resource_num") && rootObject["use_action_resource_num"] is double)
			{
				msg.UseActionResourceNum = (int)(double)rootObject["use_action_resource_num"];
			}
			if (rootObject.ContainsKey("time_limit") && rootObject["time_limit"] is double)
			{
				msg.TimeLimit = (int)(double)rootObject["time_limit"];
			}
			return msg;
		}

		/// <summary>
		/// Each call builds a new table, so Add never meets a duplicate key. No value is converted
		/// to double on the way out.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("attack_type", AttackType);
			result.Add("use_action_resource_type", UseActionResourceType);
			result.Add("use_action_resource_num", UseActionResourceNum);
			result.Add("time_limit", TimeLimit);
			return result;
		}

	}

}
