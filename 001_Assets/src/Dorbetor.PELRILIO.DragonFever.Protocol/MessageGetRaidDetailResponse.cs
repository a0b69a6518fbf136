/*
 * Carries the server's reply to get_raid_detail: stage, sound and background settings, base
 * amounts, the enemy and its health values, combos, penalty values, material and stock counts, and
 * chance boxes. FromObject builds an instance from a parsed Hashtable keyed by snake_case names.
 * It reads numbers as double and hands each nested record to that record type's own FromObject.
 * ToObject writes every field back under the same keys, turning the enemy into a Hashtable and
 * each list into an ArrayList of child Hashtables.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> レイドバトル情報取得 応答 </summary>

	public class MessageGetRaidDetailResponse : BaseMessage
	{
		/// <summary>
		/// Starts every number at zero and every string as empty, and creates an empty enemy record
		/// and empty lists. FromObject relies on this: it appends list entries straight into these
		/// lists, and any key the input lacks leaves its non-null default in place.
		/// </summary>
		public MessageGetRaidDetailResponse()
		{
			Result = 0;
			Certify = string.Empty;
			BgmId = 0;
			BackgroundImage = string.Empty;
			StageModelId = 0;
			DispositionCoin = 0;
			DispositionSkillBox = 0;
			Enemy = new MessageEnemyInfo();
			EnemyCurrentHealth = 0;
			EnemyMinHealth = 0;
			Combos = new System.Collections.Generic.List<MessageRaidComboInfo>();
			AttackRate = 0;
			EdgeAngle = 0;
			PusherMaterial = 0;
			StockPurpleCoin = 0;
			ChanceBox = new System.Collections.Generic.List<MessageChanceBoxInfo>();
		}

		/// <summary>
		/// Stores each argument as given, so the enemy object and both lists are kept by reference.
		/// Later changes a caller makes to them show up in this message and in what ToObject
		/// writes.
		/// </summary>
		public MessageGetRaidDetailResponse(int result, string certify, int bgmId, string backgroundImage, int stageModelId, int dispositionCoin, int dispositionSkillBox, MessageEnemyInfo enemy, int enemyCurrentHealth, int enemyMinHealth, System.Collections.Generic.List<MessageRaidComboInfo> combos, int attackRate, int edgeAngle, int pusherMaterial, int stockPurpleCoin, System.Collections.Generic.List<MessageChanceBoxInfo> chanceBox)
		{
			Result = result;
			Certify = certify;
			BgmId = bgmId;
			BackgroundImage = backgroundImage;
			StageModelId = stageModelId;
			DispositionCoin = dispositionCoin;
			DispositionSkillBox = dispositionSkillBox;
			Enemy = enemy;
			EnemyCurrentHealth = enemyCurrentHealth;
			EnemyMinHealth = enemyMinHealth;
			Combos = combos;
			AttackRate = attackRate;
			EdgeAngle = edgeAngle;
			PusherMaterial = pusherMaterial;
			StockPurpleCoin = stockPurpleCoin;
			ChanceBox = chanceBox;
		}

		/// <summary>
		/// Fixed name for this call, returned in place of the base class's MessageName.
		/// </summary>
		public override string MessageName => "get_raid_detail";
		public override int Result { get; set; }

		/// <summary> Certify </summary>

		public string Certify { get; set; }

		/// <summary> BGM ID </summary>

		public int BgmId { get; set; }

		/// <summary> 背景画像名 </summary>

		public string BackgroundImage { get; set; }

		/// <summary> ステージモデルID </summary>

		public int StageModelId { get; set; }

		/// <summary> 基礎コイン </summary>

		public int DispositionCoin { get; set; }

		/// <summary> 基礎スキル石 </summary>

		public int DispositionSkillBox { get; set; }

		/// <summary> 敵情報 </summary>

		public MessageEnemyInfo Enemy { get; set; }

		/// <summary> 現在体力 </summary>

		public int EnemyCurrentHealth { get; set; }

		/// <summary> 撃破済み体力 </summary>

		public int EnemyMinHealth { get; set; }

		/// <summary> コンボ </summary>

		public System.Collections.Generic.List<MessageRaidComboInfo> Combos { get; set; }

		/// <summary> 撃破ペナルティ率 </summary>

		public int AttackRate { get; set; }

		/// <summary> 撃破ペナルティ角度 </summary>

		public int EdgeAngle { get; set; }

		/// <summary> 協力リクエストレイド開始時 補充パズル素材 </summary>

		public int PusherMaterial { get; set; }

		/// <summary> 所持紫ドーン数 </summary>

		public int StockPurpleCoin { get; set; }

		/// <summary> チャンスボックス </summary>

		public System.Collections.Generic.List<MessageChanceBoxInfo> ChanceBox { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetRaidDetailResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// Starts from the defaults, so a key that is missing or holds a value of the wrong
			// type leaves its field at zero, an empty string, an empty enemy or an empty list
			// instead of failing. rootObject must not be null, since ContainsKey is called on it.
			var obj = new MessageGetRaidDetailResponse();

			// Numbers are taken only when boxed as double and are cut to int by truncation toward
			// zero, so 12.9 becomes 12 and -3.5 becomes -3. A boxed int or long fails the type
			// test, and the field keeps its default.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			if (rootObject.ContainsKey("certify") && rootObject["certify"] is string)
				obj.Certify = (string)rootObject["certify"];

			if (rootObject.ContainsKey("bgm_id") && rootObject["bgm_id"] is double)
				obj.BgmId = (int)(double)rootObject["bgm_id"];

			if (rootObject.ContainsKey("background_image") && rootObject["background_image"] is string)
				obj.BackgroundImage = (string)rootObject["background_image"];

			if (rootObject.ContainsKey("stage_model_id") && rootObject["stage_model_id"] is double)
				obj.StageModelId = (int)(double)rootObject["stage_model_id"];

			if (rootObject.ContainsKey("disposition_coin") && rootObject["disposition_coin"] is double)
				obj.DispositionCoin = (int)(double)rootObject["disposition_coin"];

			if (rootObject.ContainsKey("disposition_skill_box") && rootObject["disposition_skill_box"] is double)
				obj.DispositionSkillBox = (int)(double)rootObject["disposition_skill_box"];

			// The enemy is parsed only when its value is a nested Hashtable; otherwise the empty
			// MessageEnemyInfo from the constructor stays.
			if (rootObject.ContainsKey("enemy") && rootObject["enemy"] is System.Collections.Hashtable)
				obj.Enemy = MessageEnemyInfo.FromObject(rootObject["enemy"] as System.Collections.Hashtable);

			if (rootObject.ContainsKey("enemy_current_health") && rootObject["enemy_current_health"] is double)
				obj.EnemyCurrentHealth = (int)(double)rootObject["enemy_current_health"];

			if (rootObject.ContainsKey("enemy_min_health") && rootObject["enemy_min_health"] is double)
				obj.EnemyMinHealth = (int)(double)rootObject["enemy_min_health"];

			// Appends to the list the constructor created, and ignores a value that is not an
			// ArrayList. Elements that are not Hashtables are skipped one by one, so an array
			// holding a table, the number 5 and another table yields two combos in their original
			// order.
			if (rootObject.ContainsKey("combos"))
			{
				var list = rootObject["combos"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.Combos.Add(MessageRaidComboInfo.FromObject(child));
					}
				}
			}

			if (rootObject.ContainsKey("attack_rate") && rootObject["attack_rate"] is double)
				obj.AttackRate = (int)(double)rootObject["attack_rate"];

			if (rootObject.ContainsKey("edge_angle") && rootObject["edge_angle"] is double)
				obj.EdgeAngle = (int)(double)rootObject["edge_angle"];

			if (rootObject.ContainsKey("pusher_material") && rootObject["pusher_material"] is double)
				obj.PusherMaterial = (int)(double)rootObject["pusher_material"];

			if (rootObject.ContainsKey("stock_purple_coin") && rootObject["stock_purple_coin"] is double)
				obj.StockPurpleCoin = (int)(double)rootObject["stock_purple_coin"];

			// Read the same way as combos: non-Hashtable entries are dropped and the remaining
			// order is kept.
			if (rootObject.ContainsKey("chance_box"))
			{
				var list = rootObject["chance_box"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.ChanceBox.Add(MessageChanceBoxInfo.FromObject(child));
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			// Writes every field on each call, whatever its value, so the result always holds all
			// sixteen keys. Hashtable.Add throws on a repeated key, which the distinct names here
			// never hit.
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			root.Add("certify", this.Certify);
			root.Add("bgm_id", this.BgmId);
			root.Add("background_image", this.BackgroundImage);
			root.Add("stage_model_id", this.StageModelId);
			root.Add("disposition_coin", this.DispositionCoin);
			root.Add("disposition_skill_box", this.DispositionSkillBox);
			// The enemy is stored as its own Hashtable from MessageEnemyInfo.ToObject, the same
			// shape FromObject reads back.
			root.Add("enemy", this.Enemy.ToObject());
			root.Add("enemy_current_health", this.EnemyCurrentHealth);
			root.Add("enemy_min_health", this.EnemyMinHealth);
			// Each combo becomes a Hashtable in a fresh ArrayList in list order. An empty Combos
			// list still writes an empty array under combos.
			var list2 = new System.Collections.ArrayList();
			foreach (var child in Combos)
			{
				list2.Add(child.ToObject());
			}
			root.Add("combos", list2);
			root.Add("attack_rate", this.AttackRate);
			root.Add("edge_angle", this.EdgeAngle);
			root.Add("pusher_material", this.PusherMaterial);
			root.Add("stock_purple_coin", this.StockPurpleCoin);
			// Chance boxes are written like combos, so chance_box is present even when the list is
			// empty.
			var list6 = new System.Collections.ArrayList();
			foreach (var child in ChanceBox)
			{
				list6.Add(child.ToObject());
			}
			root.Add("chance_box", list6);

			return root;
		}
	}
}
