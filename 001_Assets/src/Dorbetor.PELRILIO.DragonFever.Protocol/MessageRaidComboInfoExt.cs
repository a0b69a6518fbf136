namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	/// <summary>
	/// Combo info message with two int fields and a Name that starts as string.Empty rather than
	/// null.
	/// </summary>
	public class MessageRaidComboInfo : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidComboInfo"/>
        /// class
        /// .
        /// </summary>
		public MessageRaidComboInfo()
		{
			ComboCount = 0;
			Attack = 0;
			Name = string.Empty;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidComboInfo"/>
        /// class
        /// .
        /// </summary>
        public MessageRaidComboInfo(int comboCount, int attack, string name )
		{
			ComboCount = comboCount;
			Attack = attack;
			Name = name;
		}

		/// <summary>
        /// Gets raid_combo_info.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "raid_combo_info";
			}
		}

		/// <summary>
        /// Gets or sets ComboCount.
        /// </summary>
		public int ComboCount { get; set; }
		/// <summary>
        /// Gets or sets Attack.
        /// </summary>
		public int Attack { get; set; }
		/// <summary>
        /// Gets or sets Name.
        /// </summary>
		public string Name { get; set; }

		public static MessageRaidComboInfo FromObject(Hashtable rootObject )
		{

			MessageRaidComboInfo msg = new MessageRaidComboInfo();

			if (rootObject.ContainsKey("combo_count") && rootObject["combo_count"] is double)
			{
				msg.ComboCount = (int)(double)rootObject["combo_count"];
			}
			if (rootObject.ContainsKey("attack") && rootObject["attack"] is double)
			{
				msg.Attack = (int)(double)rootObject["attack"];
			}
			// Only a string value replaces Name, so a missing or null "name" keeps string.Empty.
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				msg.Name = (string)rootObject["name"];
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("combo_count", ComboCount);
			result.Add("attack", Attack);
			// Name is written as it is. If the three-argument constructor received null, the table
			// holds null under "name".
			result.Add("name", Name);
			return result;
		}

	}

}
