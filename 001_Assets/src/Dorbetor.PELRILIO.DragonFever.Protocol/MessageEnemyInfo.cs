/*
 * Converts one enemy_info entry, a monster's combat numbers, its skill identifiers and a list of
 * rewards, to and from a Hashtable. Seven scalar fields map one-to-one onto snake_case keys. The
 * "dischargies" key nests further: each element is handed to MessageDischargeInfo, which hands its
 * "resources" to MessageResourceInfo, so one enemy becomes a three-level tree of Hashtables and
 * ArrayLists. The parameterless constructor's defaults are what FromObject keeps for any key that
 * is absent or not of the expected type.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// enemy_info メッセージクラス.
	/// </summary>
	public class MessageEnemyInfo : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageEnemyInfo()
		{
			this.MonsterId = (int)0;
			this.Health = (int)0;
			this.Attack = (int)0;
			this.AttackTurn = (int)0;
			this.EnemySkillId = (int)0;
			this.EnemySkillMainEffect = (int)0;
			this.EnemySkillSubEffect = (int)0;
			// The only non-scalar field; it starts as an empty list so FromObject can append to it
			// and ToObject can loop over it.
			this.Dischargies = new List<MessageDischargeInfo>();
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="monsterId">パーティーミッション草原モンスターID</param>
		/// <param name="health">HP</param>
		/// <param name="attack">攻撃力</param>
		/// <param name="attackTurn">攻撃行動ターン</param>
		/// <param name="enemySkillId">スキルID</param>
		/// <param name="enemySkillMainEffect">スキル感内容(メイン)</param>
		/// <param name="enemySkillSubEffect">スキル感内容(サブ)</param>
		/// <param name="dischargies">撃破時報酬</param>
		public MessageEnemyInfo(int monsterId, int health, int attack, int attackTurn, int enemySkillId, int enemySkillMainEffect, int enemySkillSubEffect, List<MessageDischargeInfo> dischargies)
		{
			this.MonsterId = monsterId;
			this.Health = health;
			this.Attack = attack;
			this.AttackTurn = attackTurn;
			this.EnemySkillId = enemySkillId;
			this.EnemySkillMainEffect = enemySkillMainEffect;
			this.EnemySkillSubEffect = enemySkillSubEffect;
			// The list is kept by reference, not copied.
			this.Dischargies = dischargies;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "enemy_info";
			}
		}
		
		/// <summary>
		/// パーティーミッション草原モンスターIDを取得または設定します.
		/// </summary>
		public int MonsterId
		{
			get;
			set;
		}

		/// <summary>
		/// HPを取得または設定します.
		/// </summary>
		public int Health
		{
			get;
			set;
		}

		/// <summary>
		/// 攻撃力を取得または設定します.
		/// </summary>
		public int Attack
		{
			get;
			set;
		}

		/// <summary>
		/// 攻撃行動ターンを取得または設定します.
		/// </summary>
		public int AttackTurn
		{
			get;
			set;
		}

		/// <summary>
		/// スキルIDを取得または設定します.
		/// </summary>
		public int EnemySkillId
		{
			get;
			set;
		}

		/// <summary>
		/// スキル感内容(メイン)を取得または設定します.
		/// </summary>
		public int EnemySkillMainEffect
		{
			get;
			set;
		}

		/// <summary>
		/// スキル感内容(サブ)を取得または設定します.
		/// </summary>
		public int EnemySkillSubEffect
		{
			get;
			set;
		}

		/// <summary>
		/// 撃破時報酬を取得または設定します.
		/// </summary>
		public List<MessageDischargeInfo> Dischargies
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
		public static MessageEnemyInfo FromObject(Hashtable rootObject)
		{
			// Each scalar key is read only when its value is a boxed double, then truncated to
			// int; e.g. health 1500.0 gives 1500, while a missing attack_turn stays 0. The keys
			// are checked independently, so one bad value does not stop the others.
			MessageEnemyInfo message = new MessageEnemyInfo();
			if (rootObject.ContainsKey("monster_id") == true && rootObject["monster_id"] is double)
				message.MonsterId = (int)(double)rootObject["monster_id"];
			if (rootObject.ContainsKey("health") == true && rootObject["health"] is double)
				message.Health = (int)(double)rootObject["health"];
			if (rootObject.ContainsKey("attack") == true && rootObject["attack"] is double)
				message.Attack = (int)(double)rootObject["attack"];
			if (rootObject.ContainsKey("attack_turn") == true && rootObject["attack_turn"] is double)
				message.AttackTurn = (int)(double)rootObject["attack_turn"];
			if (rootObject.ContainsKey("enemy_skill_id") == true && rootObject["enemy_skill_id"] is double)
				message.EnemySkillId = (int)(double)rootObject["enemy_skill_id"];
			if (rootObject.ContainsKey("enemy_skill_main_effect") == true && rootObject["enemy_skill_main_effect"] is double)
				message.EnemySkillMainEffect = (int)(double)rootObject["enemy_skill_main_effect"];
			if (rootObject.ContainsKey("enemy_skill_sub_effect") == true && rootObject["enemy_skill_sub_effect"] is double)
				message.EnemySkillSubEffect = (int)(double)rootObject["enemy_skill_sub_effect"];
			// A "dischargies" value that is not an ArrayList leaves the list empty; Hashtable
			// elements are parsed in order and other elements are skipped, so two valid rewards
			// among three entries give a list of two.
			if (rootObject.ContainsKey("dischargies") == true) {
				ArrayList messageDischargeInfoList = rootObject["dischargies"] as ArrayList;
				if (messageDischargeInfoList != null) {
					foreach (var item in messageDischargeInfoList) {
						Hashtable messageDischargeInfoHashtable = item as Hashtable;
						if (messageDischargeInfoHashtable != null) {
							message.Dischargies.Add(MessageDischargeInfo.FromObject(messageDischargeInfoHashtable));
						}
					}
				}
			}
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
			// Scalars are added as boxed ints, and all eight keys are always written, even when a
			// value is 0 or the list is empty.
			Hashtable rootObject = new Hashtable();
			rootObject.Add("monster_id", (int)this.MonsterId);
			rootObject.Add("health", (int)this.Health);
			rootObject.Add("attack", (int)this.Attack);
			rootObject.Add("attack_turn", (int)this.AttackTurn);
			rootObject.Add("enemy_skill_id", (int)this.EnemySkillId);
			rootObject.Add("enemy_skill_main_effect", (int)this.EnemySkillMainEffect);
			rootObject.Add("enemy_skill_sub_effect", (int)this.EnemySkillSubEffect);
			ArrayList dischargiesList = new ArrayList();
			// Each reward writes out its own nested resources; a null Dischargies list or a null
			// element throws here.
			foreach (var item in this.Dischargies) {
				dischargiesList.Add(item.ToObject());
			}
			rootObject.Add("dischargies", dischargiesList);
			return rootObject;
		}
	}
}
