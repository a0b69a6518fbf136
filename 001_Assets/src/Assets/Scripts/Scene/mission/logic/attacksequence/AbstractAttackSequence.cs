/*
 * Runs one attack's timed sequence, with subclasses supplying start, per-frame update, target and
 * pause behaviour while this base keeps the current AttackState, a start time and a damage ratio.
 * Its protected helpers serve those subclasses. The HP limiter keeps an enemy at or above a set
 * fraction of max HP. The bonus-coin routine turns HP-loss thresholds in the enemy's DischargeInfo
 * list into coin and skill-box drops through the shared drop pool. The death routine starts the
 * dead animation, broadcasts the death and records the defeated monster. The damage-counter
 * helpers pick randomised positions, separating counters in depth by how many sequences share a
 * target.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻撃シーケンスの全体管理
/// </summary>
public abstract class AbstractAttackSequence
{
	/// <summary>
	/// Set from Time.time by SetStartTime; until then it is 0, so GetPassageTime returns the time
	/// since the game started.
	/// </summary>
	protected float startTime;
	/// <summary>
	/// Multiplier stored by SetDamageRatio; it starts at 1 and nothing in this class reads it.
	/// </summary>
	protected float damageRatio = 1;
	protected AttackState state;
	protected AttackState next;
	protected float waitTimer;

	
	/// <summary>敵全滅で全て破棄</summary>
	public bool ForceCancel;


	//----

	private int silver;
	private int gold;
	private int green;
	private int purple;
	private int pvp;
	private int skillbox;


	/// <summary>
	/// シーケンス開始
	/// </summary>
	public abstract void StartSequece();

	/// <summary>
	/// シーケンス通常処理
	/// </summary>
	/// <param name="sequence"></param>
	public abstract void UpdateSequece(List<AbstractAttackSequence> sequence);

	/// <summary>
	/// 攻撃シーケンスの対象モンスターIDを返す
	/// </summary>
	/// <returns>-1 = none</returns>
	public abstract int GetTargetId();
	public abstract AbstractMonsterPanel2D GetAttackerPanel();
	public abstract AbstractMonsterPanel2D GetDefenserPanel();

	public abstract void SetPause(bool pause);

	//---------------------

	/// <summary>
	/// プレイ再生中かどうか
	/// </summary>
	/// <returns>False=シーケンスを削除してよい状態</returns>
	public bool IsPlay()
	{
		// Only End counts as finished; every other state, WaitNext included, reports true.
		if (state == AttackState.End)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Parks the sequence in WaitNext and stores the delay and the state to resume; nothing in this
	/// class counts waitTimer down or reads next, so leaving WaitNext is up to the subclass's
	/// UpdateSequece.
	/// </summary>
	protected void WaitNextState(float sleep, AttackState nextState)
	{
		waitTimer = sleep;
		next = nextState;
		state = AttackState.WaitNext;
	}

	// 現在のステートを取得
	public AttackState GetAttackState()
	{
		return state;
	}

	/// <summary>
	/// このタイミングから数えていく
	/// </summary>
	public void SetStartTime()
	{
		startTime = Time.time;
	}

	/// <summary>
	/// StartTime からどれだけ経過したか.
	/// </summary>
	public float GetPassageTime()
	{
		return Time.time - startTime;
	}

	public void SetDamageRatio(float ratio)
	{
		damageRatio = ratio;
	}




	/// <summary>
	/// 攻撃ボーナスのコインドロップ
	/// </summary>
	/// <param name="panel"></param>
	/// <param name="attacker"></param>
	protected void DropDamageRatioBounusCoin(EnemyPanel2D panel, MonsterPanel2D attacker)
	{
		// Without an attack context, or with bonus coins switched off, no threshold is checked and
		// no entry is marked used, so a later call can still trigger them.
		if (MissionGlobal.Attack == null || MissionGlobal.Attack.DisableBounusCoin)
		{
			return;
		}

		// 追加ドロップ数（マイナスは減らす）
		int addDrop = MissionGlobal.EnemySkill.BounusGoldCoin(attacker, panel);

		// per is the percentage of max HP already lost, with current HP floored at the limiter
		// fraction: max HP 1000 and HP 400 give 60, but with EnemyHPLimiter 0.5 the floor of 500
		// applies and per is 50, so entries with Ratio above 50 can't fire.
		EnemyMonsterInfo info = panel.GetMonsterInfo();

		// 現在のHP割合を計算
		float per = 100 - (100 * (Mathf.Max(info.GetHPMax () * MissionGlobal.Attack.EnemyHPLimiter, info.GetHP ()) / info.GetHPMax ()));

		// Every unused entry whose Ratio is at or below per fires in this one call, so a single
		// heavy hit can trigger several thresholds at once.
		List<DischargeInfo> disinfo = info.DischargeInfo;
		for (int i = 0; i < disinfo.Count; i++)
		{
			DischargeInfo d = disinfo[i];
			// 指定した割合以下
			if (d.Ratio <= per && d.Used == false)
			{
				// Marking the entry first makes each threshold pay out once per enemy info,
				// however many later hits pass it.
				d.Used = true;

				// 表示用に使う記録
				silver = 0;
				gold = 0;
				green = 0;
				purple = 0;
				skillbox = 0;

				// allGreen turns every coin sent through _dropCoin green; allGold turns it gold
				// and wins over allGreen, but it is passed only for the cure and silver drops
				// below.
				bool allGreen = MissionGlobal.Attack.AlwaysGreenCoin;
				bool allGold = MissionGlobal.Attack.AlwaysGoldCoin;

				// Skill boxes go straight to the drop pool at their own position, bypassing
				// _dropCoin, so they raise no OnEnemyBounusCoin call.
				if (MissionGlobal.Attack.DisableSkillBox == false)
				{
					for (int n = 0; n < d.SkillBox; ++n)
					{
						MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget
							(
								panel,
								panel.DropSkillBoxPosition,
								DropObjectType.SkillBox
							);
					}
					skillbox = d.SkillBox;
				}


				// 通常追加ドロップ (2)
				if (addDrop >= 0)
				{
					// Only the first nonzero count among Gold, Purple and Pvp drops, in that
					// order; a negative addDrop skips this whole block for every entry, while the
					// cure and silver drops below still happen.
					int count = 0;
					DropObjectType type = DropObjectType.None;
					if (d.Gold > 0)
					{
						count = d.Gold;
						type = DropObjectType.CoinGold;
					}
					else if (d.Purple > 0)
					{
						count = d.Purple;
						type = DropObjectType.CoinPurple;
					}
					else if (d.Pvp > 0)
					{
						count = d.Pvp;
						type = DropObjectType.CoinPvp;
					}
					// どこにも引っかからない
					else
					{
						count = 0;
						type = DropObjectType.None;
					}

					if( type != DropObjectType.None)
					{
						// addDrop is added only when the triggering entry is the list's last one:
						// Gold 3 with addDrop 2 drops 5 coins there, while earlier entries drop
						// their plain count.
						if (i == disinfo.Count - 1)
						{
							// 最後の要素は、増減を加算.
							// ※多段防止
							count += addDrop;
						}

						if (count > 0)
						{
							// 経験値と同じ種類にする（reviveは数が増えるので注意）
							// ボス（＝次のモンスター）復活中は、銀のみ1体1枚ずつ
							if (panel.IsRevived == true)
							{
								// On a revived panel the chosen type becomes silver but the count
								// is kept.
								type = DropObjectType.CoinSilver;
							}

							for (int c = 0; c < count; ++c)
							{
								_dropCoin(type, panel, allGreen, false);
							}
						}
					}
				}	
				



				// Cure drops green coins, subject to both override flags.
				for (int c = 0; c < d.Cure; ++c)
				{
					_dropCoin(DropObjectType.CoinGreen, panel, allGreen, allGold);
				}

				// スキル1253 ビッグバン召喚攻撃による リスタートボーナス.
				//     ドロップするコインは銀に固定し、数は倍々に増やす 
				int goldModify = (int)(d.Silver * MissionGlobal.Skill.EnemyCoin.GetEnemyDropSilverCoinRatio());
				// The silver count is scaled by the skill ratio and truncated: Silver 3 at ratio
				// 1.5 gives 4.5, so 4 coins.
				for (int c = 0; c < goldModify; ++c)
				{
					_dropCoin(DropObjectType.CoinSilver, panel, allGreen, allGold);
				}
			}
		}
	}

	/// <param name="dropType">コインの種類.</param>
	/// <param name="panel">Panel.</param>
	/// <param name="allGreen">ボスラッシュの最終ボーナス用.</param>
	private void _dropCoin(DropObjectType dropType, EnemyPanel2D panel, bool allGreen, bool allGold)
	{
		// Overrides apply in order, so with both flags set the coin is gold.
		DropObjectType t = dropType;
		if (allGreen)
		{
			t = DropObjectType.CoinGreen;
		}
		if (allGold)
		{
			t = DropObjectType.CoinGold;
		}

		// Each coin is dropped, reported to the controller and counted under its final type.
		MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(panel, panel.DropCoinPosition, t);

		MissionGlobal.Controller.OnEnemyBounusCoin(t);

		switch (t)
		{
			case DropObjectType.CoinSilver :	++silver; break;
			case DropObjectType.CoinGold :		++gold; break;
			case DropObjectType.CoinGreen :		++green; break;
			case DropObjectType.CoinPurple :	++purple; break;
			case DropObjectType.CoinPvp :		++pvp; break;
		}
	}

	/// <param name="panel"></param>
	protected void EnemyHPLimiter(EnemyPanel2D panel)
	{
		// HPを下げられない処理 (閾値リミッター)
		if (MissionGlobal.Attack.EnemyHPLimiter > 0f)
		{
			// With a limiter above 0, HP below the truncated fraction of max is raised back to it:
			// max 1000 at 0.25 sets a floor of 250, so HP 180 becomes 250, while HP above the
			// floor is left alone.
			EnemyMonsterInfo info = panel.GetMonsterInfo();
			int minHp = (int)(info.GetHPMax() * MissionGlobal.Attack.EnemyHPLimiter);

			if (info.GetHP() < minHp)
			{
				info.SetHP(minHp);
			}
		}
	}

	/// <summary>
	/// 与えるダメージ空白エリアの位置をランダムで算出する。
	/// </summary>
	/// <param name="cx"></param>
	/// <param name="cy"></param>
	/// <param name="z"></param>
	protected Vector3 CalcPlayerDamageCounterPosition(Vector3 cx, Vector3 cy,int z)
	{
		// Only cx.x and cy.y are used. x lands between cx.x-110 and cx.x+10, y between cy.y-20 and
		// cy.y+80, and z scales the caller's value by -0.1.
		return new Vector3(
			Random.Range(cx.x - 60, cx.x + 60) - 50,
			Random.Range(cy.y - 20, cy.y + 80),	//プレイヤーの足元は回復表示と被ると見にくいので、-20までは表示しない
			z * -0.1f
			);
	}

    /// <summary>
    /// 与えるダメージ空白エリアの位置をランダムで算出する。
    /// シーケンスの数が増えるほど、下に伸びる
    /// </summary>
    /// <param name="center"></param>
    /// <param name="targetId"></param>
    /// <param name="sequence"></param>
    protected Vector3 CalcEnemyDamageCounterPosition(Vector3 center, int targetId, List<AbstractAttackSequence> sequence)
	{
        // With these offsets x falls between center.x-110 and center.x+50 and y between
        // center.y-110 and center.y+80.
        float centerOffsetX = -30.0f;
		float centerOffsetY = -50.0f;
		

		// Counts sequences in the list aimed at the same target, skipping those with no target
		// (negative id); the calling sequence counts too if it is in the list.
		int count = 0;
		for (int i = 0; i < sequence.Count; i++)
		{
			int seqId = sequence[i].GetTargetId();
			if (seqId < 0)
			{
				continue;
			}

            if (seqId == targetId)
			{
				++count;
			}
		}

        // z moves 0.1 further negative per matching sequence, so three sequences on one target
        // give -0.3 and separate the counters in depth.
        return new Vector3(
			Random.Range(center.x -  80, center.x +  80) + centerOffsetX,
			Random.Range(center.y -  60, center.y + 130) + centerOffsetY,
			count * -0.1f
			);
	}


    /// <summary>
    /// 敵が死亡したらドロップに追加効果を載せる.
    /// 1251 パワーハンマー（ビッグバン チャージ攻撃）
    /// 1252 究極機関銃 記憶パワー
    /// 1253 ビッグバン召喚
    ///  1）指定確率の範囲でモンスターを倒したら、スキルボーナス判定が発動する
    ///  2）スキルボーナスが発動している間は、「敵に与えたダメージボーナス」が機能停止し、代わりに「モンスター撃破時につける」効果がONになる。
    /// </summary>
    /// <param name="defenserPanel"></param>
    protected void CheckSkillBounusCoinOnDamageEnemy(EnemyPanel2D defenserPanel)
    {
        // The silver-coin bonus drops as silver unless AlwaysGreenCoin is set, in which case it
        // adds to the green count; the green bonus always drops green.
        bool allGreen = MissionGlobal.Attack.AlwaysGreenCoin;

        // どこにドロップするかによって増減
        int silverCoin = 0;
        int greenCoin  = 0;
        if (allGreen == false)
        {
            // シルバー
            silverCoin += MissionGlobal.Skill.EnemyCoin.GetDamagedEnemyBonusSilverCoin();
        }
        else
        {
            // グリーン
            greenCoin += MissionGlobal.Skill.EnemyCoin.GetDamagedEnemyBonusSilverCoin();
        }
        // グリーン
        greenCoin += MissionGlobal.Skill.EnemyCoin.GetDamagedEnemyBonusGreenCoin();

        // ドロップ
        for (int i = 0; i < silverCoin; ++i)
        {
            // These drops go straight to the pool, not through _dropCoin, so they are neither
            // reported to the controller nor tallied.
            MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget
            (
                defenserPanel,
                defenserPanel.DropCoinPosition,
                DropObjectType.CoinSilver
            );
        }

        for (int i = 0; i < greenCoin; ++i)
        {
            MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget
            (
                defenserPanel,
                defenserPanel.DropCoinPosition,
                DropObjectType.CoinGreen
            );
        }
    }

    /// <summary>
    /// 敵のモンスター死亡アニメーション開始処理。
    /// 敵が死んだ時に、再利用できるように情報をクリアする
    /// </summary>
    /// <param name="defenserPanel"></param>
    protected float StartEnemyDeadAnimation(EnemyPanel2D defenserPanel)
    {
        //  NOTE : 1.0.1 失敗 すでに倒されていたら、演出を指せない
        if (defenserPanel.IsDeadAnimation == true)
        {
            // A panel already dying returns no delay and sends no messages, so OnDead, OnDeadEnemy
            // and the defeated-id record happen once per panel.
            return 0f;
        }

        float delay = 0f;
        // ボスならボス死亡などの色々なドロップ
        if (defenserPanel.IsBoss() == true)
        {
            defenserPanel.GetAnimationIconState().StartAnimation(AnimationObject.BossBreak);
            defenserPanel.GetEnemyIcon().StartAnimation(EnemyIcon.AlphaBossBreak);
            MissionGlobal.Stage.GUI2D.EffectObjectPool.StartParticleEffect
                (defenserPanel.GetCenterPosition(), MissionGlobal.Stage.GUI2D.EffectObjectPool.startParticleBossBreak);
            // Only bosses get the break particle effect and the longer 3.5-second delay.
            delay = 3.5f;
        }
        else
        {
            defenserPanel.GetAnimationIconState().StartAnimation(AnimationObject.EnemyDead);
            defenserPanel.GetEnemyIcon().StartAnimation(EnemyIcon.AlphaEnemyDead);
            delay = 0.5f;
        }

        //等倍ライン外なら強制非表示
        defenserPanel.IsDeadAnimation = true;  
        defenserPanel.SetExtentionVisible(false);

        MissionMessageProxy.SendToEnemy(MissionMessage.OnDead, null, defenserPanel);
        MissionMessageProxy.SendToAll(MissionMessage.OnDeadEnemy, defenserPanel);

        MissionGlobal.Mission.Result.DefeatedMonsterId.Add(defenserPanel.GetMonsterInfo().GetMaster().Id);
        return delay;
    }
}
