using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_add_monster リクエストクラス.
	/// </summary>
	public class MessageDebugAddMonsterRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugAddMonsterRequest()
		{
			// All three fields stay 0 in FromObject when their key is absent or not a double.
			this.MonsterId = (int)0;
			this.Exp = (int)0;
			this.SkillLv = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="monsterId">モンスターID</param>
		/// <param name="exp">経験値</param>
		/// <param name="skillLv">モンスター限定スキルのレベル</param>
		public MessageDebugAddMonsterRequest(int monsterId, int exp, int skillLv)
		{
			this.MonsterId = monsterId;
			this.Exp = exp;
			this.SkillLv = skillLv;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug_add_monster";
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
		/// 経験値を取得または設定します.
		/// </summary>
		public int Exp
		{
			get;
			set;
		}

		/// <summary>
		/// モンスター限定スキルのレベルを取得または設定します.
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
		public static MessageDebugAddMonsterRequest FromObject(Hashtable rootObject)
		{
			MessageDebugAddMonsterRequest message = new MessageDebugAddMonsterRequest();
			if (rootObject.ContainsKey("monster_id") == true && rootObject["monster_id"] is double)
				message.MonsterId = (int)(double)rootObject["monster_id"];
			// exp goes from double to int in C#'s default unchecked context. A value beyond
			// int.MaxValue (2147483647) gives an unspecified int, and fractions are cut toward
			// zero.
			if (rootObject.ContainsKey("exp") == true && rootObject["exp"] is double)
				message.Exp = (int)(double)rootObject["exp"];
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
			// These are boxed as int. FromObject reads only double, so this table cannot be fed
			// back to it unchanged.
			rootObject.Add("monster_id", (int)this.MonsterId);
			rootObject.Add("exp", (int)this.Exp);
			rootObject.Add("skill_lv", (int)this.SkillLv);
			return rootObject;
		}
	}
}
