using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// chance_box_info メッセージクラス.
	/// </summary>
	public class MessageChanceBoxInfo : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageChanceBoxInfo()
		{
			// A missing or non-numeric monster_id or skill_lv stays at this 0, so after FromObject
			// a 0 can mean the key was absent or that 0 was sent.
			this.MonsterId = (int)0;
			this.SkillLv = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="monsterId">モンスターID</param>
		/// <param name="skillLv">モンスター限定スキルLv</param>
		public MessageChanceBoxInfo(int monsterId, int skillLv)
		{
			this.MonsterId = monsterId;
			this.SkillLv = skillLv;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "chance_box_info";
			}
		}
		
		/// <summary>
		/// モンスターIDを取得または設定します.
		/// </summary>
		public int MonsterId
		{
			get;
			set;
		}

		/// <summary>
		/// モンスター限定スキルLvを取得または設定します.
		/// </summary>
		public int SkillLv
		{
			get;
			set;
		}

		/// <summary>
		/// オブジェクトからのメッセージ生成.
		/// </summary>
		/// <returns>
		/// メッセージ
		/// </returns>
		/// <param name="rootObject">Dictionary構造</param>
		public static MessageChanceBoxInfo FromObject(Hashtable rootObject)
		{
			MessageChanceBoxInfo message = new MessageChanceBoxInfo();
			// Only a boxed double is read, truncated toward zero, e.g. 4.9 becomes 4.
			if (rootObject.ContainsKey("monster_id") == true && rootObject["monster_id"] is double)
				message.MonsterId = (int)(double)rootObject["monster_id"];
			if (rootObject.ContainsKey("skill_lv") == true && rootObject["skill_lv"] is double)
				message.SkillLv = (int)(double)rootObject["skill_lv"];
			return message;
		}

		/// <summary>
		/// オブジェクトに変換.
		/// </summary>
		/// <returns>
		/// Dictionary構造
		/// </returns>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			// These are written as boxed int while FromObject reads only double, so this table is
			// not valid input to FromObject as it stands.
			rootObject.Add("monster_id", (int)this.MonsterId);
			rootObject.Add("skill_lv", (int)this.SkillLv);
			return rootObject;
		}
	}
}
