/*
 * Cycles a summon screen billboard through featured monsters, with two display entries per
 * monster: one showing its skill and one showing its leader skill. A small state machine drives
 * the animation. Its states move the image through the outer component, and Idle picks the
 * following state from the entry that comes next. Setup loads textures in a coroutine, builds the
 * entries and then starts the cycle. The arrow handlers jump between monsters and set a flag that
 * changes how a later monster appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// 狙われ演出
/// </summary>
public class SummonBillboard : MonoBehaviour
{
	/// <summary>
	/// ステート
	/// </summary>
	public class State
	{
		public const int Idle = 0;
		public const int CutinRight = 1;
		public const int CutinLeft = 2;
		public const int ZoomIn = 4;
		public const int ZoomOut = 5;
		public const int Nowloading = 6;
		public const int NoAnim = 7;
	}

	/// <summary>
	/// 準備
	/// </summary>
	class Idle : TinyFsmState
	{
		public override void Update(float deltaTime)
		{
			// After two seconds on an entry, GetNextState advances the index and returns the
			// transition for the entry that is now current.
			if (ElapsedSeconds > 2.0f)
			{
				var billboard = Context as SummonBillboard;
				SetActivity(billboard.GetNextState());
			}
		}
	}

	/// <summary>
	/// デーモンの登場
	/// </summary>
	class Cutin : TinyFsmState
	{
		private const float speed = 30.0f;
		private float local_x = 0;
		private float dx;

		/// <summary>
		/// dx is the side sign: 1 starts the image at x = 800 and -1 at x = -800, and both slide to
		/// the centre.
		/// </summary>
		public Cutin(float dx)
		{
			this.dx = dx;
		}

		public override void Enter()
		{
			var billboard = Context as SummonBillboard;
			local_x = 800;
			billboard.SetImagePos(local_x, 0);
			billboard.SetImageScale(0.85f);
			// The new entry's texture and text are applied here, so the cut-in already shows the
			// monster the index points at.
			billboard.UpdatePickupInfo();
		}

		public override void Update(float deltaTime)
		{
			// Eases toward zero. With deltaTime 1/60, Exp(-0.5) is about 0.607, so each frame
			// covers about 24% of the remaining distance, taking 800 to about 605. The snap below
			// ends the slide once the position is within 0.01.
			local_x += (0 - local_x) * (0.85f - Mathf.Exp(-speed * deltaTime));
			if (Mathf.Abs(local_x) < 0.01f) { local_x = 0; }
			var billboard = Context as SummonBillboard;
			billboard.SetImagePos(dx*local_x, 0);
			if (local_x <= 0.0f)
			{
				SetActivity(State.Idle);
			}
		}
	}

	/// <summary>
	/// デーモンの拡大
	/// </summary>
	class ZoomIn : TinyFsmState
	{
		private const float target = 0.85f;
		private const float speed = 30.0f;
		private float scale = 0;

		public override void Enter()
		{
			var billboard = Context as SummonBillboard;
			scale = 0;
			billboard.SetImagePos(0, 0);
			billboard.SetImageScale(scale);
			billboard.UpdatePickupInfo();
		}

		public override void Update(float deltaTime)
		{
			// Uses the same easing as the cut-in, growing from 0 toward 0.85. The snap to target
			// is what lets the scale >= target test pass.
			scale += (target - scale) * (target - Mathf.Exp(-speed * deltaTime));
			if (Mathf.Abs(target - scale) < 0.01f) { scale = target; }
			var billboard = Context as SummonBillboard;
			billboard.SetImageScale(scale);
			if (scale >= target)
			{
				SetActivity(State.Idle);
			}
		}
	}

	/// <summary>
	/// デーモンの縮小
	/// </summary>
	class ZoomOut : TinyFsmState
	{
		private const float target = 0.0f;
		private const float speed = 30.0f;
		private float scale = 0.85f;

		public override void Enter()
		{
			var billboard = Context as SummonBillboard;
			scale = 0.85f;
			billboard.SetImagePos(0, 0);
			billboard.SetImageScale(scale);
		}

		public override void Update(float deltaTime)
		{
			// Shrinks the image that is still showing. Only the following ZoomIn calls
			// UpdatePickupInfo, so the swap to the new entry happens at zero scale.
			scale += (0 - scale) * (0.85f - Mathf.Exp(-speed * deltaTime));
			if (Mathf.Abs(0 - scale) < 0.01f) { scale = 0; }
			var billboard = Context as SummonBillboard;
			billboard.SetImageScale(scale);
			// Reaching zero hands over to ZoomIn, so a zoom-out is followed by the new entry
			// growing in.
			if (scale <= target)
			{
				SetActivity(State.ZoomIn);
			}
		}
	}

	/// <summary>
	/// Now Loading
	/// </summary>
	class NowLoading : TinyFsmState
	{
		public override void Enter()
		{
			var billboard = Context as SummonBillboard;
			// Lifts the image and hides the stats while textures load. SetupInternal leaves this
			// state only once the entries are ready.
			billboard.SetImagePos(0, 132);
			billboard.SetImageScale(0.85f);
			billboard.HideStats(true);
		}
	}


	/// <summary>
	/// アニメーション無しの表示
	/// </summary>
	class NoAnim : TinyFsmState
	{
		public override void Enter()
		{
			var billboard = Context as SummonBillboard;
			billboard.SetImagePos(0, 0);
			billboard.SetImageScale(0.85f);
			// Swaps the text and image in place without motion, then waits 1.5 seconds before the
			// usual Idle.
			billboard.UpdatePickupInfo();
		}

		public override void Update(float deltaTime)
		{
			if (ElapsedSeconds > 1.5f)
			{
				SetActivity(State.Idle);
			}
		}
	}


	public SimpleSprite image;        // 対象
	public SpriteText monsterName;    // 名前
	public SpriteText skillName;      // スキル
	public SpriteText maxHitpoints;   // 最大HP
	public SpriteText maxHitpointsLabel; // 最大HP文字
	public SpriteText maxAttack;      // 最大攻撃力
	public SpriteText maxAttackLabel; // 最大攻撃力文字
	public SimSprite rarity; // レアリティ
	public SimSprite attribute; // 属性

	/// <summary>
	/// Holds the ids from the last finished Setup. Release uses them, together with their evolved
	/// forms, to free textures.
	/// </summary>
	private List<int> monsterIds = null;

	Vector3 localPos = new Vector3(0, 0, -0.1f);
	Vector3 localScl = Vector3.one;

	// 狙われモンスターを順々に表示する
	// base, evolution が存在する場合、skillとleaderskill の順で表示する
	class PickupInfo
	{
		public Texture2D tex2d;
		public DataMonsterRow row;
		public int next;
		public bool is_base_monster;
		public bool is_leaderskill_visible;
		public PickupInfo(Texture2D texture2d, DataMonsterRow row, int next, bool base_monster, bool leaderskill_visible)
		{
			this.tex2d = texture2d;
			this.row = row;
			this.next = next;
			this.is_base_monster = base_monster;
			this.is_leaderskill_visible = leaderskill_visible;
		}
	};
	/// <summary>
	/// Entries in display order, built in pairs per monster: even indices show the skill and odd
	/// indices the leader skill. Each entry's next is the state used when the cycle moves onto it.
	/// </summary>
	List<PickupInfo> pickupInfos = new List<PickupInfo>();

	TinyFsmController fsm;

	int currentIndex = 0;

	/// <summary>
	/// Set by the arrows and cleared in GetNextState, where it changes the transition after a
	/// leader-skill entry.
	/// </summary>
	bool manualAdvance = false; // 矢印操作で先送りした場合に設定

	Material materialImage;

	/// <summary>
	/// 処理中かどうか
	/// </summary>
	public bool IsBusy { get; private set; }

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		image.Hide(true);

		var shader = Shader.Find("Sprite/Vertex Colored, Fast");
		materialImage = new Material(shader);
		fsm = new TinyFsmController(this);
		fsm.Add(State.Idle, () => { return new Idle(); });
		// Both cut-in states share one class and differ only in the side sign.
		fsm.Add(State.CutinRight, () => { return new Cutin(1); });
		fsm.Add(State.CutinLeft, () => { return new Cutin(-1); });
		fsm.Add(State.ZoomIn, () => { return new ZoomIn(); });
		fsm.Add(State.ZoomOut, () => { return new ZoomOut(); });
		fsm.Add(State.Nowloading, () => { return new NowLoading(); });
		fsm.Add(State.NoAnim, () => { return new NoAnim(); });
		fsm.SetActivity(State.Nowloading);
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		if (fsm != null)
			fsm.Update();
	}

	/// <summary>
	/// 矢印左 タップイベント
	/// </summary>
	public void OnLeftArrow()
	{
		manualAdvance = true;
		// From a leader-skill entry, one extra step first reaches the same monster's skill entry,
		// and two more land on the previous monster's skill entry. With four entries, index 3 goes
		// to 2 and then 0, while index 0 wraps to 3 and then 2.
		if (pickupInfos[currentIndex].is_leaderskill_visible)
		{
			StepLeft();
		}
		StepLeft(); StepLeft(); // 3つずつ進む
		fsm.SetActivity(State.CutinLeft);
	}

	/// <summary>
	/// 矢印右 タップイベント
	/// </summary>
	public void OnRightArrow()
	{
		manualAdvance = true;
		// From a skill entry, the first step reaches its leader-skill entry and the second moves
		// on to the next monster's skill entry, for example 0 to 1 to 2.
		StepRight();
		if (pickupInfos[currentIndex].is_leaderskill_visible)
		{
			StepRight();
		}
		fsm.SetActivity(State.CutinRight);
	}

	/// <summary>
	/// 左へ
	/// </summary>
	void StepLeft()
	{
		currentIndex--;
		if (currentIndex < 0) { currentIndex = pickupInfos.Count - 1; }
	}

	/// <summary>
	/// 右へ
	/// </summary>
	void StepRight()
	{
		currentIndex++;
		if (currentIndex >= pickupInfos.Count) { currentIndex = 0; }
	}

	/// <summary>
	/// 設定
	/// </summary>
	/// <param name="ids">モンスターのIDリスト</param>
	public void Setup(List<int> ids)
	{
		// Null or empty lists are ignored, and the current display stays as it is.
		if (ids != null && ids.Count > 0)
			StartCoroutine(SetupInternal(ids));
	}

	/// <summary>
	/// 解放
	/// </summary>
	public void Release()
	{
		Release(true);
	}
	/// <summary>
	/// The private form lets SetupInternal free the previous monsters' textures without touching
	/// the material's texture, which it has already cleared.
	/// </summary>
	private void Release(bool mainTextureToo)
	{
		if (mainTextureToo)
			materialImage.mainTexture = null;

		if (monsterIds != null && monsterIds.Count > 0)
		{
			var ids = GetCompleteMonsterIdList(monsterIds); // 進化完全体も合わせて解放する
			TextureManager.Instance.Release(ids);
			monsterIds = null;
		}
	}

	/// <summary>
	/// 設定・コルーチン
	/// </summary>
	/// <param name="ids">モンスターのIDリスト</param>
	private IEnumerator SetupInternal(List<int> ids)
	{
		// Waits for any earlier run to finish, so overlapping Setup calls run one after another.
		while (IsBusy)
			yield return null;

		IsBusy = true;

		fsm.SetActivity(State.Nowloading);
		materialImage.mainTexture = null; // ここでテクスチャを解放してNowloadingを表示する
		manualAdvance = false;
		currentIndex = 0;
		pickupInfos.Clear();
		var completeMonsterIds = GetCompleteMonsterIdList(ids); // 完全体を合成したリストを作る
		// The previous ids are freed only after this load completes, because monsterIds still
		// holds them until the assignment below.
		yield return StartCoroutine(TextureManager.Instance.Load(null, completeMonsterIds)); // ここでダウンロードされないとテクスチャが解放されてしまう
		Release(false);

		monsterIds = ids;
		// Without an asset cache the component stays in the loading state with no entries.
		if (false == SetupPickupInfo())
		{
			IsBusy = false;
			yield break;
		}
		SetImagePos(0, 0);
		UpdatePickupInfo();
		fsm.SetActivity(State.Idle);

		IsBusy = false;
	}

	/// <summary>
	/// Pickup情報を作成する
	/// </summary>
	bool SetupPickupInfo()
	{
		// キャッシュマネージャ
		AssetCacheManager _assetCacheManager = FindObjectOfType(typeof(AssetCacheManager)) as AssetCacheManager;
		if (_assetCacheManager == null) return false;

		foreach (var id in monsterIds)
		{
			var row = DataTableUtility.GetMonsterData(id);
			if (row != null)
			{
				Texture2D texture = _assetCacheManager.Load<Texture2D>(row.image);
				var evo_row = DataTableUtility.GetEvolutionData(row.id);
				if (evo_row != null)
				{
					DataMonsterRow row2 = DataTableUtility.GetMonsterData(evo_row.evolution_monster_id);
					Texture2D texture2 = _assetCacheManager.Load<Texture2D>(row2.image);
					// A monster with an evolution shows its own skill first, then the evolved
					// form's leader skill, which is reached by a zoom.
					pickupInfos.Add((new PickupInfo(texture, row, State.CutinRight, true, false))); // 1枚目はスキル表示 img001.png
					pickupInfos.Add((new PickupInfo(texture2, row2, State.ZoomOut, false, true))); // 2枚目はリーダースキル表示 img002.png
				}
				else
				{
					// Without an evolution, both entries use the same monster and texture, and the
					// leader-skill entry swaps in without animation.
					pickupInfos.Add((new PickupInfo(texture, row, State.CutinRight, false, false))); // 1枚目はスキル表示 img001.png
					pickupInfos.Add((new PickupInfo(texture, row, State.NoAnim, false, true))); // 2枚目はリーダースキル表示 img002.png
				}
			}
		}

		// 表示が2枚以下の場合は次の状態を差し替える
		int len = pickupInfos.Count;
		// With a single monster, wrapping from entry 1 back to entry 0 would otherwise cut the
		// same monster in again. Entry 0 instead zooms back to the base form or switches in place.
		// Only the even index is changed.
		if (len <= 2)
		{
			for (int i = 0; i < len; i++)
			{
				if ((i % 2) == 0)
				{
					if (pickupInfos[i].is_base_monster)
					{
						pickupInfos[i].next = State.ZoomOut;
					}
					else
					{
						pickupInfos[i].next = State.NoAnim;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 表示する情報を更新する
	/// </summary>
	void UpdatePickupInfo()
	{
		if (pickupInfos.Count <= 0) { return; }

		// モンスター画像の呼び出し
		Texture2D texture = pickupInfos[currentIndex].tex2d;
		// A missing texture leaves the previous image and material as they were, while the texts
		// below still change.
		if (texture != null)
		{
			materialImage.mainTexture = texture;
			image.Setup(
				texture.width, texture.height,
				new Vector2(0, texture.height), new Vector2(texture.width, texture.height),
				materialImage);
			image.SetOffset(new Vector3(0, texture.height * 0.5f, 0));
		}		
		image.transform.localPosition = localPos;

		DataMonsterRow row = pickupInfos[currentIndex].row;

		// モンスター名
		monsterName.Text = MonsterViewName.Name(row);

		// 最大攻撃力
		maxAttack.Text = CommonUtils.FormatNumber(row.last_attack);

		// 最大HP
		maxHitpoints.Text = CommonUtils.FormatNumber(row.last_hp);

		string skill_main_message = null;
		string skill_name = null;
		if (pickupInfos[currentIndex].is_leaderskill_visible)
		{
			// リーダースキル
			skill_main_message = "$_SUMMON_LEADER_SKILL";
			var leaderSkill = DataTableUtility.GetLeaderSkillData(row.leader_skill_id);
			if (leaderSkill != null)
			{
				skill_name = MonsterViewName.Name(leaderSkill);
			}
		}
		else
		{
			// スキル
			skill_main_message = "$_SUMMON_SKILL";
			var skill = DataTableUtility.GetSkillData(row.skill_id);
			if (skill != null)
			{
				skill_name = MonsterViewName.Name(skill);
			}
		}

		// スキルが取得できなかったら「？」表示
		if (string.IsNullOrEmpty(skill_name))
		{
			// Shown when the skill row is missing or its name is empty.
			skill_name = "?";
		}

		// スキル名付きメッセージを作成
		var format = StaticMessage.GetMessage(skill_main_message);
		skillName.Text = string.Format(format, skill_name);

		// レアリティ
		rarity.SetState(row.rarity);

		// 属性
		attribute.SetState(row.attribute);

		HideStats(false);
	}

	/// <summary>
	/// シーケンス終了時のstateを決める
	/// </summary>
	/// <returns></returns>
	int GetNextState()
	{
		// After an arrow press followed by an automatic step onto a leader-skill entry, this
		// branch replaces the next entry's own state. It uses a zoom, or an in-place switch when
		// the step wraps to the same monster. For example, with one monster, index 1 steps to 0,
		// whose id matches, giving NoAnim.
		if (manualAdvance && pickupInfos[currentIndex].is_leaderskill_visible)
		{
			// 左右矢印で「リーダースキル表示」に遷移したときだけこのif文に入る
			int id = pickupInfos[currentIndex].row.id;
			manualAdvance = false;
			// 表示切り替えが無い場合を判定
			StepRight();
			return (pickupInfos[currentIndex].row.id == id) ? State.NoAnim : State.ZoomOut; // 同じモンスターなので「表示切り替え」しない
		}
		else StepRight();
		// In every other case the index advances by one with wrapping, and the new entry's stored
		// next state is used.
		return pickupInfos[currentIndex].next;
	}

	/// <summary>
	/// 立ち絵の位置を設定する
	/// </summary>
	/// <param name="x"><see cref="System.Single"/></param>
	/// <param name="y">The y coordinate.<see cref="System.Single"/></param>
	void SetImagePos(float x, float y)
	{
		localPos.x = x;
		localPos.y = y;
		image.transform.localPosition = localPos;
	}

	/// <summary>
	/// 立ち絵のスケールを設定する
	/// </summary>
	/// <param name="scale">スケール</param>
	void SetImageScale(float scale)
	{
		localScl.x = localScl.y = scale;
		image.transform.localScale = localScl;
	}

	/// <summary>
	/// Removes the texture. 画像を解放します
	/// </summary>
	/// <param name="old_list">モンスターIDリスト(<see cref="System.Collections.Generic.List<System.Int32>"/></param>
	/// <param name="new_list">モンスターIDリスト(<see cref="System.Collections.Generic.List<System.Int32>"/></param>
	private void RemoveTexture(List<int> old_list, List<int> new_list)
	{
		// Collects the ids in old_list that are absent from new_list, or every old id when
		// new_list is null.
		List<int> exists = new List<int>();
		foreach (int monsterId in old_list)
		{
			// リスト同士を見比べて存在しないかどうか調べる
			if (null == new_list || !new_list.Contains(monsterId))
			{
				exists.Add(monsterId);
			}
		}

		if (exists.Count > 0)
		{
			AssetCacheManager _assetCacheManager = FindObjectOfType(typeof(AssetCacheManager)) as AssetCacheManager;
			if (_assetCacheManager == null)
			{
				return;
			}

			AssetLoader loader = AssetLoader.Create();

			// 存在しないモンスターのデータを解放する
			foreach (int id in exists)
			{
				DataMonsterRow row = DataTableUtility.GetMonsterData(id);
				if (row != null)
				{
					// The user count is lowered for each such image, even when the texture itself
					// is kept below.
					_assetCacheManager.SubtractUserCount(row.image);

					// 読み込み中のテクスチャは破棄しない
					if (_assetCacheManager.NowLoading.Contains(row.image))
					{
						continue;
					}
					else
					{
						// テクスチャが利用されている場合は、破棄しない
						if (_assetCacheManager.TestUsedCount(row.image))
						{
							continue;
						}

						// Only images that are neither loading nor in use are dropped from the
						// cache and unloaded.
						Texture2D texture = _assetCacheManager.Load<Texture2D>(row.image);
						if (texture != null)
						{
							_assetCacheManager.Cache.Remove(row.image);
							loader.Unload(texture);
							texture = null;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 合体と進化タイプを結合した完全体を含めるリストを取得する
	/// </summary>
	/// <param name="ids">IDリスト1</param>
	/// <returns>進化タイプリスト</returns>
	List<int> GetCompleteMonsterIdList(List<int> ids)
	{
		// Merges each id with its evolved form, keeping order and dropping duplicates. For
		// example, ids 5 and 7, where 5 evolves to 9, give 5, 9, 7.
		List<int> complete_ids = new List<int>();
		foreach (int monsterId in ids)
		{
			if (!complete_ids.Contains(monsterId))
			{
				complete_ids.Add(monsterId);
			}

			var row = DataTableUtility.GetEvolutionData(monsterId);
			if (row != null && !complete_ids.Contains(row.evolution_monster_id))
			{
				complete_ids.Add(row.evolution_monster_id);
			}
		}
		return complete_ids;
	}

	/// <summary>
	/// スプライトを表示/隠す
	/// </summary>
	/// <param name="hide">隠す場合は、trueを指定</param>
	void HideStats(bool hide)
	{
		// Covers the monster image and the stat sprites. UpdatePickupInfo ends by showing them,
		// and NowLoading hides them.
		attribute.Hide(hide);
		image.Hide(hide);
		maxAttack.Hide(hide);
		maxAttackLabel.Hide(hide);
		maxHitpoints.Hide(hide);
		maxHitpointsLabel.Hide(hide);
		monsterName.Hide(hide);
		rarity.Hide(hide);
		skillName.Hide(hide);
	}
}
