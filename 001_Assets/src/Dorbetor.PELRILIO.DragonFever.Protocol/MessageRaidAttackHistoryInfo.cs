/*
 * Converts one raid attack history entry between typed properties and the Hashtable form used by
 * the message layer. An entry holds a name, attack point and combo counts, a GetPurpleCoin value
 * and an AttackedAt value. FromObject copies each key into a default instance only when its value
 * has the expected boxed type. ToObject writes all five keys back.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessageRaidAttackHistoryInfo.
	/// <summary>
	/// <para>Raid attack history info</para>
	public class MessageRaidAttackHistoryInfo : BaseMessage
	{
		public MessageRaidAttackHistoryInfo()
			:base()
		{
			this.Name = string.Empty;
			this.AttackPoint = 0;
			this.AttackCombo = 0;
			this.GetPurpleCoin = 0;
			// AttackedAt is a long, so its zero default carries the L suffix to match.
			this.AttackedAt = 0L;
		}
		
		public MessageRaidAttackHistoryInfo(string name, int attackPoint, int attackCombo, int getPurpleCoin, long attackedAt)
			:base()
		{
			this.Name = name;
			this.AttackPoint = attackPoint;
			this.AttackCombo = attackCombo;
			this.GetPurpleCoin = getPurpleCoin;
			this.AttackedAt = attackedAt;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "raid_attack_history_info";
			}
		}

		public string Name { get; set; }
		
		public int AttackPoint { get; set; }
		
		public int AttackCombo { get; set; }
		
		public int GetPurpleCoin { get; set; }
		
		public long AttackedAt { get; set; }
		
		/// <summary>
		/// Creates MessageRaidAttackHistoryInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessageRaidAttackHistoryInfo FromObject(Hashtable rootObject)
		{
			MessageRaidAttackHistoryInfo obj = new MessageRaidAttackHistoryInfo();
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				obj.Name = (string)rootObject["name"];
			}
			
			if (rootObject.ContainsKey("attack_point") && rootObject["attack_point"] is double)
			{
				obj.AttackPoint = (int)(double)rootObject["attack_point"];
			}
			
			if (rootObject.ContainsKey("attack_combo") && rootObject["attack_combo"] is double)
			{
				obj.AttackCombo = (int)(double)rootObject["attack_combo"];
			}
			
			if (rootObject.ContainsKey("get_purple_coin") && rootObject["get_purple_coin"] is double)
			{
				// As with the other counts, fractions are truncated toward zero, so 10.6 gives 10.
				obj.GetPurpleCoin = (int)(double)rootObject["get_purple_coin"];
			}
			
			if (rootObject.ContainsKey("attacked_at") && rootObject["attacked_at"] is double)
			{
				// The long cast keeps values beyond the int range; a double holds integers exactly
				// only up to 2^53, so larger values arrive already rounded.
				obj.AttackedAt = (long)(double)rootObject["attacked_at"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessageRaidAttackHistoryInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("name", this.Name);
			
			rootObject.Add("attack_point", this.AttackPoint);
			
			rootObject.Add("attack_combo", this.AttackCombo);
			
			rootObject.Add("get_purple_coin", this.GetPurpleCoin);
			
			// AttackedAt is written as a boxed long, and the other numbers as boxed int.
			rootObject.Add("attacked_at", this.AttackedAt);
			
			return rootObject;
		}
	}
}
