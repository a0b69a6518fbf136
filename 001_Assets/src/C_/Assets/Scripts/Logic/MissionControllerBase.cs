/*
 * Runs the shared mission rules for the coin-pusher battle: what happens when a dropped object
 * reaches the player's attack area, a side area or the enemy area, and what happens when the
 * player taps or holds monster panels, enemy panels or the coin area. A pickup goes from
 * OnAttackArea to ProcOnAttackArea, which credits currency, heals, or starts bombs and skills, and
 * for coins advances the party's attack countdowns through AttackAreaAttackObject,
 * ProceedMonsterAttackTurn and ProceedNeighborMonsterAttackTurn. Tapping the coin area drops
 * player coins and advances enemy countdowns through ProceedEnemyAttackTurn. Subclasses call the
 * protected checks for a downed team, cleared enemies, chance boxes and leader skills. All game
 * state is read and written through the MissionGlobal singletons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract base for mission controllers; its own state is only the pause flag and two reusable
/// panel lists, everything else goes through MissionGlobal.
/// </summary>
public abstract class MissionControllerBase : MissionController
{
	// ポーズのオン/オフ
	private bool pauseFlag;

	// 攻撃フェイズに入るモンスター列
	private List< EnemyPanel2D > attackPhaseEnemys = new List< EnemyPanel2D >();

	// 想定する必要性ははぼないが、お宝を一回に2つ取った場合に、発動者以外の攻撃対象モンスターを整理するために使用
	private List< MonsterPanel2D > tmpPanels = new List< MonsterPanel2D >();

	protected MissionControllerBase()
	{
	}

	//* パブリック

	public override void SetPause( bool pause )
	{
		// The local flag answers IsPause, and the attack system is paused along with it so queued
		// attacks stop too.
		this.pauseFlag = pause;
	
		MissionGlobal.Attack.SetPause( pause );
	}

	public override bool IsPause()
	{
		return( this.pauseFlag );
	}

	public override bool IsPauseableState()
	{
		// Pausing is refused once the end phase has begun or while already paused, so a second
		// pause request is a no-op for callers that check first.
		if( this.IsEndPhaseState() ||
		    this.IsPause() == true )
		{
			return( false );
		}

		return( true );
	}

	// 初期化
	public override void OnInit()
	{
		// ポーズのオン/オフ
		this.SetPause( false );

		// Caches are created before ShowMonsters and the later stage setup, which all run against
		// the current MissionInfo.
		MissionInitializer.CreateCache();

		// モンスターの表示
		MissionInitializer.ShowMonsters();

		// ラウンド表示
		MissionGlobal.Stage.GUI2D.RoundNumber.SetRoundNumber( 1, MissionGlobal.Mission.TotalRoundNum );

		// ドーザーを普通状態に戻しておく(トライの時にはミッション情報クラスが参照できないので、ここで行う)
		MissionGlobal.Stage.Stage3D.Dozer.SetNormalParam();

		// 背景画像の変更
		MissionGlobal.Stage.GUI2D.MissionBackGround.SetImage( MissionGlobal.Mission.MissionInfo.BackGroundImage );

		// 角度ギミック
		MissionGlobal.Stage.Stage3D.GetAngle().transform.localRotation = Quaternion.Euler( ( float )MissionGlobal.Mission.MissionInfo.EdgeAngle, 0.0f, 0.0f );

		// テーブルマテリアルの変更
		MissionGlobal.Stage.Stage3D.ChangeDefaultBoardmaterial( MissionGlobal.Mission.MissionInfo.PusherMaterial );

		// BGMの変更
		DebugStopWatch.watch.StartWatch( "Mission ChangeBGM" );
		// ID 1001 is preloaded on every mission, then the boss track only when it differs from the
		// normal track, so the same file is not requested twice.
		MissionGlobal.Stage.BGM.PreloadAudioFile( 1001 ); // ボスBGMはどのミッションでも使いそうなので先読み
		if( MissionGlobal.Mission.MissionInfo.BgmIDBoss != MissionGlobal.Mission.MissionInfo.BgmID )
		{
			MissionGlobal.Stage.BGM.PreloadAudioFile( MissionGlobal.Mission.MissionInfo.BgmIDBoss );
		}
		// The stop-watch calls around this block only time the BGM preload and switch.
		MissionGlobal.Stage.BGM.ChangeBGM( MissionGlobal.Mission.MissionInfo.BgmID );
		DebugStopWatch.watch.StopWatch( "Mission ChangeBGM" );
	}

	// メインボードの攻撃エリアに触れた
	public override void OnAttackArea( MonsterPanel2D panel, AbstractDropObject drop )
	{
		// A pickup with no panel, no drop or a panel without monster info is ignored entirely, so
		// no sound, currency or heal happens.
		if( panel == null ||
			drop == null ||
			panel.GetMonsterInfo() == null )
		{
			return;
		}

		// A coin-get skill can name another monster as the owner of this pickup.
		MonsterInfo coinGetMonsterInfo = MissionGlobal.Skill.CoinGet.CheckCoinGetFromOtherMonster();
		if( coinGetMonsterInfo != null )
		{
			// 該当モンスターを探して、等しくなければ、処理を元に戻さないといけない
			MonsterPanel2D coinGetMonsterPanel = MissionGlobal.Stage.GUI2D.GetMonsterPanel( coinGetMonsterInfo );
			// When that owner has a different panel, the pickup is credited to the owner with
			// realObject false, so it gets no extra coin-proceed count and does not spread to
			// neighbours; otherwise the touching panel gets full credit.
			if( coinGetMonsterPanel != null && coinGetMonsterPanel != panel )
			{
				ProcOnAttackArea( coinGetMonsterPanel, drop, false );
			}
			else
			{
				ProcOnAttackArea( panel, drop, true );
			}
		}
		else
		{
			ProcOnAttackArea( panel, drop, true );
		}
	}

	/// <summary>
	/// Handles one collected drop for the given panel: the status filter runs first, then the
	/// collect sound, then the per-type effect; realObject is only passed on to the
	/// attack-countdown logic.
	/// </summary>
	private void ProcOnAttackArea( MonsterPanel2D panel, AbstractDropObject drop, bool realObject )
	{
		// 状態異常によって特定のドロップを無効化する
		if( IgnoreDropObjectWhenBadStatus( panel, drop.GetDropObjectType() ) )
		{
			return;
		}
		
		// The collect sound plays for every drop that passed the status filter, even ones that the
		// end-phase checks below then skip.
		MissionGlobal.Stage.SE.Play( drop.GetSEIdCollect() );

		switch( drop.GetDropObjectType() )
		{
			case DropObjectType.CoinSilver:
			case DropObjectType.CoinSilverBig:
			case DropObjectType.CoinSilverSmall:
			case DropObjectType.CoinSilverGiga:
				// All silver coin sizes share the same path; the heal ratio per size comes from
				// the CoinHeal skill.
				this.ProcCoinHeal( drop.GetDropObjectType(), panel );
                
				// 次ラウンドへ進む回復
				if( this.IsChangeNextRoundState() )
				{
					// A flat 10 HP is added on top of the ratio heal while the round is switching
					// to the next one.
					this._heal( 10 );
				}

				if( this.IsRoundPlaying() )
				{
					// Countdowns advance only while a round is playing; healing above still
					// happens outside play unless the end phase has begun.
					this.AttackAreaAttackObject( panel, realObject, drop.GetDropObjectType() );
				}
				break;
			case DropObjectType.CoinGold:
				this.ProcCoinHeal( drop.GetDropObjectType(), panel );
				// Gold, purple and PvP coins also count toward the mission result; green coins
				// only heal and advance countdowns.
				MissionGlobal.Mission.Result.GoldCoin++;

				if( this.IsRoundPlaying() )
				{
					this.AttackAreaAttackObject( panel, realObject, drop.GetDropObjectType() );
				}
				break;
				
			case DropObjectType.CoinGreen:
				this.ProcCoinHeal( drop.GetDropObjectType(), panel );
				if( this.IsRoundPlaying() )
				{
					this.AttackAreaAttackObject( panel, realObject, drop.GetDropObjectType() );
				}
				break;
				
			case DropObjectType.CoinPurple:
				this.ProcCoinHeal( drop.GetDropObjectType(), panel );
				MissionGlobal.Mission.Result.PurpleCoin++;

				if( this.IsRoundPlaying() )
				{
					this.AttackAreaAttackObject( panel, realObject, drop.GetDropObjectType() );
				}
				break;

			case DropObjectType.CoinPvp:
				this.ProcCoinHeal( drop.GetDropObjectType(), panel );
				MissionGlobal.Mission.Result.PvpCoin++;

				if( this.IsRoundPlaying() )
				{
					this.AttackAreaAttackObject( panel, realObject, drop.GetDropObjectType() );
				}
				break;

			case DropObjectType.SphereBlue:
				// Jewels are always counted, even in the end phase, and the GUI runs its own
				// count-up for each.
				MissionGlobal.Mission.Result.BlueJewel++;
				MissionGlobal.Stage.GUI2D.JewelGetController.AddCountUpProc( DropObjectType.SphereBlue );
				break;

			case DropObjectType.SphereRed:
				MissionGlobal.Mission.Result.RedJewel++;
				MissionGlobal.Stage.GUI2D.JewelGetController.AddCountUpProc( DropObjectType.SphereRed );
				break;

			case DropObjectType.ChanceBox:
				// Chance boxes, skill boxes and all bombs do nothing once the end phase has
				// started.
				if( this.IsEndPhaseState() )
				{
					break;
				}
				this.ProcChanceBox( drop );
				break;

			case DropObjectType.SkillBox:
				if( this.IsEndPhaseState() )
				{
					break;
				}
				this.ProcSkillBox( panel );
				break;

			case DropObjectType.Bomb:
				if( this.IsEndPhaseState() )
				{
					break;
				}
				// A drop typed as Bomb that is not a Bomb instance is skipped.
				Bomb bomb = drop as Bomb;
				if( bomb == null )
				{
					break;
				}
				
				// Picking up a bomb damages the player's side, with the picking panel as attacker;
				// the HalfDeath type only sets the HalfDeth flag, and the damage rule is left to
				// the attack system.
				ProcAttack procAttack = new ProcAttack();
				procAttack.Type = ProcAttack.ProcType.MonsterBomb;
				procAttack.DamagePoint = bomb.Damage;
				if( bomb.BombType == Bomb.BombTypeEnum.HalfDeath )
				{
					procAttack.HalfDeth = true;
				}
				procAttack.Attacker = panel;
				MissionGlobal.Attack.StartAttack( procAttack );
				break;

			case DropObjectType.PoisonBomb:
				if( this.IsEndPhaseState() )
				{
					break;
				}

				// 攻撃エフェクト
				MissionGlobal.Stage.GUI2D.EffectObjectPool.myMonsterDamagePoison.StartEffect();
				// Status bombs play the team-wide effect, shake every panel once, then tell the
				// picking monster which bomb hit so it can apply the status.
				this.VibeMyTeam( 0 );
				MissionMessageProxy.SendToMonster( MissionMessage.OnDropPoisonBomb, drop, panel );
				break;

			case DropObjectType.PoisonBombBig:
				if( this.IsEndPhaseState() )
				{
					break;
				}

				// 攻撃エフェクト
				MissionGlobal.Stage.GUI2D.EffectObjectPool.myMonsterDamagePoison.StartEffect();
				this.VibeMyTeam( 0 );
				MissionMessageProxy.SendToMonster( MissionMessage.OnDropPoisonBombBig, drop, panel );
				break;

			case DropObjectType.SleepBomb:
				if( this.IsEndPhaseState() )
				{
					break;
				}

				// 攻撃エフェクト
				MissionGlobal.Stage.GUI2D.EffectObjectPool.myMonsterDamageSleep.StartEffect();
				this.VibeMyTeam( 0 );
				MissionMessageProxy.SendToMonster( MissionMessage.OnDropSleepBomb, drop, panel );
				break;

			case DropObjectType.ConfusionBomb:
				if( this.IsEndPhaseState() )
				{
					break;
				}

				// 攻撃エフェクト
				MissionGlobal.Stage.GUI2D.EffectObjectPool.myMonsterDamageConfusion.StartEffect();
				this.VibeMyTeam( 0 );
				MissionMessageProxy.SendToMonster( MissionMessage.OnDropConfusionBomb, drop, panel );
				break;
		}
	}
	
	// パーティ全体を震えさせる
	private void VibeMyTeam( int repeat )
	{
		// Each panel gets one damage-vibe animation, then repeat more calls with the second
		// argument true; with 0, as all callers here pass, each panel shakes once.
		List< MonsterPanel2D > panels = MissionGlobal.Stage.GUI2D.MonsterPanels;

		for( int i = 0; i < panels.Count; i++ )
		{
			panels[ i ].GetAnimationIconState().StartAnimation( AnimationObject.MonsterDamageVibe );
			for( int j = 0; j < repeat; j++ )
			{
				panels[ i ].GetAnimationIconState().StartAnimation( AnimationObject.MonsterDamageVibe, true );
			}
		}
	}
	
	// 状態異常によってドロップアイテムを無効化する
	private bool IgnoreDropObjectWhenBadStatus( MonsterPanel2D panel, DropObjectType dropType )
	{
		// State 4 is checked before state 2, so when both are active the stricter filter applies:
		// only red and blue spheres, chance boxes and plain bombs get through, and every coin and
		// status bomb is dropped.
		if( panel.StateMachine.IsStateEnable( 4 ) )
		{
			// 回避するもの以外無効
			switch( dropType )
			{
				case DropObjectType.SphereRed:
				case DropObjectType.SphereBlue:
				case DropObjectType.ChanceBox:
				case DropObjectType.Bomb:
					return( false );

				// それ以外は無効
				default:
					return( true );
			}
		}

		// Under state 2 the same four types plus the four status bombs get through, so coins and
		// skill boxes are still ignored.
		if( panel.StateMachine.IsStateEnable( 2 ) )
		{
			// 毒以外はコインは取れない
			switch( dropType )
			{
				case DropObjectType.SphereRed:
				case DropObjectType.SphereBlue:
				case DropObjectType.ChanceBox:
				case DropObjectType.Bomb:
				case DropObjectType.PoisonBomb:
				case DropObjectType.PoisonBombBig:
				case DropObjectType.ConfusionBomb:
				case DropObjectType.SleepBomb:
					return( false );

				default:
					return( true );
			}
		}

		// With neither state active nothing is ignored.
		return( false );
	}

	// サイドエリアに入った
	public override void OnSideArea( AbstractDropObject drop )
	{
		if( drop == null )
		{
			return;
		}
		// Clearing DropArea first means the drop no longer counts as being in an area, whatever
		// branch follows.
		drop.DropArea = null;

		DropObjectType dropType = drop.GetDropObjectType();
		// During play a coin can be armed by the drop-out skill: the damage info is attached and
		// the coin is looped back into play instead of falling out, and OnEnemyArea later turns it
		// into an attack.
		if( CoinMulti.IsCoin( dropType ) &&
			this.IsRoundPlaying() == true )
		{
			CoinMulti.CoinDamageInfo coinDamageInfo = MissionGlobal.Skill.DropOut.GetSideAttackValue();
			if( coinDamageInfo != null )
			{
				CoinMulti coin = drop as CoinMulti;
				coin.DamageInfo = coinDamageInfo;
				MissionGlobal.Stage.Stage3D.DropObjectPool.LoopObject( drop );
				return;
			}
		}

		// Other drop-out skills can return chosen drop types into play; in that case enemies are
		// not told about the side drop.
		if( MissionGlobal.Skill.DropOut.CheckReturnDropObject( dropType ) )
		{
			MissionGlobal.Stage.Stage3D.DropObjectPool.LoopObject( drop );
			return;
		}

		// サイドに入ったメッセージを送る
		MissionGlobal.EnemySkill.OnMessageRoundEnemies( MissionMessage.OnDropSideArea, drop );

		switch( dropType )
		{
			case DropObjectType.Bomb:
			case DropObjectType.PoisonBomb:
			case DropObjectType.PoisonBombBig:
			case DropObjectType.ConfusionBomb:
			case DropObjectType.SleepBomb:
			case DropObjectType.BombHalfHP:
				// Bombs of every kind are always looped back into play rather than lost at the
				// side.
				MissionGlobal.Stage.Stage3D.DropObjectPool.LoopObject( drop );
				break;
		}
	}
	
	public override void OnEnemyArea( AbstractDropObject drop )
	{
		// Only drops flagged SideLoop act in the enemy area; any other drop just has its area
		// cleared.
		if( drop == null )
		{
			return;
		}

		if( drop.SideLoop == false )
		{
			drop.DropArea = null;
			return;
		}

		switch( drop.GetDropObjectType() )
		{
			case DropObjectType.Bomb:
			{
				// A bomb reaching the enemy area hits the enemies with the same damage and
				// half-death rule it would have on the player, then its instance is released.
				Bomb bomb = drop as Bomb;
				if( bomb == null )
				{
					break;
				}
				
				ProcAttack procAttack = new ProcAttack();
				procAttack.Type = ProcAttack.ProcType.EnemyBomb;
				procAttack.DamagePoint = bomb.Damage;
				if( bomb.BombType == Bomb.BombTypeEnum.HalfDeath )
				{
					procAttack.HalfDeth = true;
				}
				MissionGlobal.Attack.StartAttack( procAttack );
				bomb.ReleaseInstance();
				return;
			}
				
			case DropObjectType.SleepBomb:
				// Each status bomb type is sent to the enemies under its own message and then
				// released.
				MissionMessageProxy.SendToEnemies( MissionMessage.OnDropSleepBomb, drop );
				drop.ReleaseInstance();
				return;
				
			case DropObjectType.PoisonBomb:
				MissionMessageProxy.SendToEnemies( MissionMessage.OnDropPoisonBomb, drop );
				drop.ReleaseInstance();
				return;
				
			case DropObjectType.PoisonBombBig:
				MissionMessageProxy.SendToEnemies( MissionMessage.OnDropPoisonBombBig, drop );
				drop.ReleaseInstance();
				return;
				
			case DropObjectType.ConfusionBomb:
				MissionMessageProxy.SendToEnemies( MissionMessage.OnDropConfusionBomb, drop );
				drop.ReleaseInstance();
				return;
		}

		// A coin reaches this branch only if it is not one of the bomb types; it attacks the
		// enemies only when it carries damage info, with that damage and attribute.
		if( CoinMulti.IsCoin( drop.GetDropObjectType() ) )
		{
			CoinMulti coin = drop as CoinMulti;
			if( coin != null && coin.DamageInfo != null )
			{
				ProcAttack procAttack = new ProcAttack();
				procAttack.Type = ProcAttack.ProcType.EnemyBomb;
				procAttack.DamagePoint = coin.DamageInfo.Damage;
				procAttack.DamageAttribute = coin.DamageInfo.Attribute;
				MissionGlobal.Attack.StartAttack( procAttack );
				coin.ReleaseInstance();
				return;
			}
		}

		// Drops that did not attack are reset so they are treated as ordinary objects again.
		drop.DropArea = null;
		drop.SideLoop = false;
	}
	
	// コイン取得時に攻撃タイミングを進める
	private void AttackAreaAttackObject( MonsterPanel2D panel, bool realObject, DropObjectType drop )
	{
		// 他のモンスターに速度強化を配る
		int sameSizeDropProceedNum = MissionGlobal.Skill.CoinGet.GetCoinShareNum( panel.GetMonsterInfo() );
		// The count of how many times every party member advances is the coin-share skill value
		// plus one when enemy skill 129 is active; for example a share of 1 with that skill gives
		// 2.
		if( MissionGlobal.EnemySkill.HasEnableSkill( 129 ) )
		{
			sameSizeDropProceedNum++;
		}
		// With a share count of 2 and four panels in play, each of the four gets two advance
		// calls; only the picking panel keeps realObject, the rest use false.
		if( sameSizeDropProceedNum > 0 )
		{
			List< MonsterPanel2D > panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
			
			for( int i = 0; i < panels.Count; i++ )
			{
				if( panels[ i ].IsOutGame() )
				{
					// Panels out of the game are skipped, including the picking panel itself, so a
					// picker that is out of the game gets no advance from this branch.
					continue;
				}
				
				for( int j = 0; j < sameSizeDropProceedNum; j++ )
				{
					if( panels[ i ] == panel )
					{
						this.ProceedMonsterAttackTurn( panels[ i ], realObject, drop ); // 自分
					}
					else
					{
						this.ProceedMonsterAttackTurn( panels[ i ], false, drop ); // プラスした分を処理
					}
				}
			}
		}
		else
		{
			// With no sharing, only the picking panel advances.
			this.ProceedMonsterAttackTurn( panel, realObject, drop ); // プラスした分は自キャラにだけ適用
		}

		// Every monster is told its status may have changed once, after all advances and any
		// attacks they triggered.
		MissionMessageProxy.SendToMonsters( MissionMessage.OnStatusChanged, null );
	}
	
	// 攻撃タイミングを進める
	private void ProceedMonsterAttackTurn( MonsterPanel2D panel, bool realObject, DropObjectType drop )
	{
		MonsterInfo monsterInfo = panel.GetMonsterInfo();
		// The base is one step; a real pickup adds the skill bonus for this coin type and monster.
		int countNum = 1;
		
		// コインの種類を取ったときに、数値合計処理増し
		if( realObject )
		{
			countNum += MissionGlobal.Skill.CoinGet.AdditionalCoinProceedCount( drop, panel.GetMonsterInfo() );
		}
		
		// Each step lowers the turn by 1, and at 0 or below the monster attacks and its turn
		// refills; for example turn 2 with three steps goes 1, then 0 with an attack and a refill,
		// then full minus 1.
		for( int i = 0; i < countNum; i++ )
		{
			monsterInfo.MinusAtackTurn( 1 );
			if( monsterInfo.GetAttackTurn() <= 0 )
			{
				AttackController.ProcAttackMonster( panel );
				monsterInfo.FullAttackTurn();
			}
			
			// Only real pickups spread to neighbours, and the neighbour calls pass false, so the
			// recursion stops one level deep.
			if( realObject )
			{
				this.ProceedNeighborMonsterAttackTurn( panel, realObject, drop );
			}
		}
	}
	
	// 近くにいる攻撃タイミングを進めるモンスターに、攻撃タイミングを進めるスキルが発動していたら進める
	private void ProceedNeighborMonsterAttackTurn( MonsterPanel2D panel, bool realObject, DropObjectType drop )
	{
		List< MonsterPanel2D > panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		MonsterPanel2D panelNeighborLeft = null; // 近い左のモンスター
		MonsterPanel2D panelNeighborRight = null; // 近い右のモンスター
		// Neighbours are found by local x position: the nearest panel strictly to the left, and
		// the nearest panel at the same x or to the right.
		for( int i = 0; i < panels.Count; i++ )
		{
			MonsterPanel2D panelSelect = panels[ i ];
			if( panel == panelSelect )
			{
				continue;
			}
			
			float targetSelected = panelSelect.gameObject.transform.localPosition.x;
			if( targetSelected < panel.gameObject.transform.localPosition.x )
			{
				if( panelNeighborLeft == null )
				{
					panelNeighborLeft = panelSelect;
				}
				else if( targetSelected > panelNeighborLeft.gameObject.transform.localPosition.x )
				{
					panelNeighborLeft = panelSelect;
				}
			}
			else
			{
				if( panelNeighborRight == null )
				{
					panelNeighborRight = panelSelect;
				}
				else if( targetSelected < panelNeighborRight.gameObject.transform.localPosition.x )
				{
					panelNeighborRight = panelSelect;
				}
			}
		}
		
		// A neighbour advances one step only if its own share-neighbour skill is on; out-of-game
		// panels are not excluded here.
		if( panelNeighborLeft != null && MissionGlobal.Skill.CoinGet.IsCoinShareNeighborEnabled( panelNeighborLeft.GetMonsterInfo() ) )
		{
			this.ProceedMonsterAttackTurn( panelNeighborLeft, false, drop );
		}
		if( panelNeighborRight != null && MissionGlobal.Skill.CoinGet.IsCoinShareNeighborEnabled( panelNeighborRight.GetMonsterInfo() ) )
		{
			this.ProceedMonsterAttackTurn( panelNeighborRight, false, drop );
		}
	}

	// モンスターパネルを押した
	public override void OnTapMonsterPanel( MonsterPanel2D panel )
	{
		// A tap does nothing while paused, in the end phase, during a cut-in, while a skill runs,
		// for an out-of-game panel, while enemies block player skills, or when a skill intercepts
		// the tap; these checks run in this order.
		if( this.IsPause() == true ||
		    this.IsEndPhaseState() == true )
		{
			return;
		}

		// カットイン発動中なら反応させない
		if( MissionGlobal.Stage.GUI2D.SkillCutIn.IsAnimation() == true )
		{
			return;
		}
		
		// スキルが発動していたら、反応させない
		if( MissionGlobal.Skill.IsSkillProcessActive() == true )
		{
			return;
		}

		if( panel.IsOutGame() == true )
		{
			return;
		}
		
		if( MissionGlobal.EnemySkill.DisablePlayerSkill() == true )
		{
			return;
		}
		
		if( MissionGlobal.Skill.InterruptOnTapMonsterPanelEvent( panel ) )
		{
			return;
		}
		
		MonsterInfo monsterInfo = panel.GetMonsterInfo();
		// A skill fires only when the monster has at least one stored use: one use is spent, the
		// skill starts, the panel tracks it, and its ID is added to the result.
		if( monsterInfo != null && monsterInfo.GetSkillNum() > 0 )
		{
			panel.GetAnimationIconState().StartAnimation( AnimationObject.SimpleSmall );
			MissionGlobal.Auditor.SkillBox.OnUseSkillBox();
			
			monsterInfo.MinusSkillNum( 1 );
			MonsterSkillInfo skillInfo = new MonsterSkillInfoImpl( monsterInfo );
			MissionGlobal.Skill.StartSkill( skillInfo );
			panel.AddActiveSkill( skillInfo );
			MissionGlobal.Mission.Result.UsedSkillId.Add( skillInfo.GetId() );
			
			MissionMessageProxy.SendToMonster( MissionMessage.OnStatusChanged, null, panel );
		}
	}

	// モンスターパネルが押されている
	public override void OnPressMonsterPanel( MonsterPanel2D panel )
	{
		if( ( this.IsPause() == true ) || ( this.IsRoundPlaying() == false ) )
		{
			return;
		}
		
		MonsterInfo monster = panel.GetMonsterInfo();
		// Holding a monster panel during play shows that monster's skill name and short
		// description.
		MissionGlobal.Stage.GUI2D.InformationPanel.ShowCommonFrame(monster.SkillName, monster.SkillShortDesc, 22, false, false );
	}
	
	// モンスターパネルから離れた
	public override void OnReleaseMonsterPanel( MonsterPanel2D panel )
	{
		MissionGlobal.Stage.GUI2D.InformationPanel.HideCommonFrame();
	}

	// 敵パネルを押した
	public override void OnTapEnemyPanel( EnemyPanel2D panel )
	{
		if( this.IsPause() == true )
		{
			return;
		}

		// Tapping an enemy panel locks onto it whenever the game is not paused, even outside a
		// round.
		MissionGlobal.Stage.GUI2D.LockOnEnemy( panel );
	}

	// 敵パネルが押されている
	public override void OnPressEnemyPanel( EnemyPanel2D panel )
	{
		if( ( this.IsPause() == true ) || ( this.IsRoundPlaying() == false ) )
		{
			return;
		}

		// Enemy skill info is shown only if the mission enables enemy skills and the held enemy
		// has a skill, is alive and has a non-zero skill ID.
		if( MissionGlobal.Mission.MissionInfo.EnemySkillEnabled == false )
		{
			return;
		}
		EnemyMonsterInfo monster = panel.GetMonsterInfo();
		if( monster.HasEnemySkill == false || monster.GetHP() <= 0 || monster.EnemySkillId == 0 )
		{
			return;
		}
		
		MissionGlobal.Stage.GUI2D.InformationPanel.ShowCommonFrame(monster.EnemySkillName, monster.EnemySkillDesc, 22, false, true );
	}

	// 敵パネルから離れた
	public override void OnReleaseEnemyPanel( EnemyPanel2D panel )
	{
		MissionGlobal.Stage.GUI2D.InformationPanel.HideCommonFrame();
	}

	// コインエリアを押した
	public override void OnTapCoinArea( Vector3 screenPos )
	{
		if( this.IsPause() == true )
		{
			return;
		}
		
		if( MissionGlobal.Skill.IsSkillProcessActive() == true )
		{
			return;
		}

		// Any coin-area tap that passes the pause and skill checks closes the info frame, even if
		// no coin is dropped.
		MissionGlobal.Stage.GUI2D.InformationPanel.HideCommonFrame();
		
		// ラウンドが再生中かつ、敵の攻撃待機中じゃなければ、反応させない
		if( ( this.IsRoundPlaying() == true ) && ( this.IsEnemyWaitState() == true ) )
		{
			Camera guiCamera = MissionGlobal.Stage.GUICamera;
			Vector3 monsterPos = guiCamera.ScreenToWorldPoint( screenPos );
			
			Vector3 monsterPosTo3D = MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropUserCoinPosition();
			// The tap x is mapped from 2D display space to the 3D board by half-widths, while y
			// and z keep the user-coin drop point; a tap at a quarter of DisplayWidth right of
			// centre lands at half of DisplayWidth3D/2.
			monsterPosTo3D = new Vector3( monsterPos.x / ( StageComponents.DisplayWidth / 2 ) * ( StageComponents.DisplayWidth3D / 2 ), monsterPosTo3D.y, monsterPosTo3D.z );
			
			int coinNum = MissionGlobal.Skill.CoinShot.GetCoinNum();
			DropObjectType dropType = MissionGlobal.Skill.CoinBig.GetSilverCoinSize();

			// The coin size skill picks the silver size, and enemy skill 127 turns a normal silver
			// coin into a small one.
			if( dropType == DropObjectType.CoinSilver && MissionGlobal.EnemySkill.HasEnableSkill( 127 ) == true )
			{
				// 10MORE
				dropType = DropObjectType.CoinSilverSmall;
			}
			// Multiple coins from the coin-shot skill are dropped one by one at the same point
			// with the third argument true; a single coin uses false.
			if( coinNum > 1 )
			{
				for( int i = 0; i < coinNum; i++ )
				{
					AbstractDropObject drop = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject( dropType, monsterPosTo3D, true, "UserCoin" );
				}
			}
			else
			{
				MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject( dropType, monsterPosTo3D, false, "UserCoin" );
			}

			int count = 1;
			// Each drop advances enemy countdowns once, or three times while enemy skill 129 is
			// active.
			if( MissionGlobal.EnemySkill.HasEnableSkill( 129 ) == true )
			{
				count = 3;
			}
			for( int i = 0; i < count; i++ )
			{
				this.ProceedEnemyAttackTurn();
			}
			
			// その他のアクションスキル系
			MissionMessageProxy.SendToAll( MissionMessage.OnDropUserCoin, null );
		}
	}
	
	// 敵の攻撃ターンを進める
	private bool ProceedEnemyAttackTurn()
	{
		// 攻撃フェイズになるモンスター一覧初期化
		this.attackPhaseEnemys.Clear();
		
		// パネルを真ん中から左右にずらして歩む
		List< EnemyPanel2D > panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
		// Enemies are walked from the middle outwards by alternating offsets; with five panels,
		// index goes 2, 1, 3, 0, 4.
		int index = panels.Count / 2;
		for (int i = 0; i < panels.Count; i++)
		{
			int offset = i;
			if (i % 2 == 1)
			{
				offset = -offset;
			}
			index += offset;
			
			EnemyPanel2D panelSelect = panels[ index ];
			// Enemies stopped by a countdown skill, out of the game or with no HP keep their turn
			// unchanged.
			if( MissionGlobal.Skill.AttackTurn.IsStopEnemyCountDown( panelSelect ) == true )
			{
				continue;
			}
			
			if (panelSelect.IsOutGame() == true)
			{
				continue;
			}
			
			EnemyMonsterInfo monsterInfo = panelSelect.GetMonsterInfo();
			if( monsterInfo.GetHP() <= 0 )
			{
				continue;
			}

			// ターンが 0 以下になっていたら満タンに戻す
			if( monsterInfo.AttackTurn <= 0 )
			{
				// A turn already at 0 or below is refilled before the step, so an enemy that
				// attacked last time starts a fresh countdown.
				monsterInfo.FullAttackTurn();
			}
			// ターンを1進める
			monsterInfo.MinusAtackTurn(1);

			// 0ターンになっていたら攻撃フェイズに入る
			if( monsterInfo.GetAttackTurn() == 0 )
			{
				// Only an exact 0 after the step enters the attack phase.
				this.attackPhaseEnemys.Add( panelSelect );
			}
		}
		
		// 攻撃フェイズに入っているモンスターがいたら攻撃
		if( this.attackPhaseEnemys.Count > 0 )
		{
			// Attacks start only after every enemy has counted down, so one enemy's attack cannot
			// change whether another reaches 0 this step.
			for (int i = 0; i < this.attackPhaseEnemys.Count; i++)
			{
				EnemyPanel2D panelSelect = this.attackPhaseEnemys[i];
				AttackController.ProcAttackEnemy(panelSelect);
			}
			
			// 攻撃フェイズになるモンスター一覧初期化
			this.attackPhaseEnemys.Clear();
			
			// True when at least one enemy attacked; the tap handler ignores this value.
			return true;
		}
		
		return false;
	}

	// コインによるHP回復処理（他のコインを取った時に呪文を進める処理は別途存在しています）
	private void ProcCoinHeal( DropObjectType coinType, MonsterPanel2D panel )
	{
		// No healing once the end phase has started.
		if( this.IsEndPhaseState() == true )
		{
			return;
		}
		
		MonsterInfo monsterInfo = panel.GetMonsterInfo();
		// The heal is the picking monster's own max HP times the coin's ratio times the leader
		// cure boost, truncated, and it goes to the team HP; max HP 800, ratio 0.05 and boost 1.5
		// give 60.
		float healRatio = MissionGlobal.Skill.CoinHeal.GetHealRatio( coinType );
		healRatio *= MissionGlobal.LeaderSkill.CureBoostRatio( panel );
		if( healRatio > 0 )
		{
			this._heal( ( int )( monsterInfo.GetHPMax() * healRatio ) );
			string str = string.Format( "COIN HEAL {0}(HP={1}): HEAL HP={2} RATIO={3}", monsterInfo.GetMaster().ViewName, monsterInfo.GetHPMax(), ( int )( monsterInfo.GetHPMax() * healRatio ), healRatio );
		}
	}

	/// <summary>
	/// チャンスボックスの処理を担当.
	/// 　スキルをランダムで取得する。
	/// </summary>
	private void ProcChanceBox( AbstractDropObject drop )
	{
		ChanceBox chance = drop as ChanceBox;

		// Nothing happens without a ChanceBox instance and a non-empty monster list.
		List< MonsterInfo > chanceBoxMonsterList = MissionGlobal.Mission.MissionInfo.ChanceBoxMonsterList;

		if( chance == null || chanceBoxMonsterList == null )
		{
			return;
		}
		if( chanceBoxMonsterList.Count <= 0 )
		{
			return;
		}

		MonsterSkillInfo monsterSkillInfo = null;
		// A RoundId box uses the entry at the current round index when the list is long enough;
		// otherwise, or for other choice types, a random entry is used, since Random.Range on ints
		// excludes the upper bound.
		if( chance.Choice == ChanceBox.ChoiceType.RoundId &&
			chanceBoxMonsterList.Count > MissionGlobal.Mission.CurrentRoundId )
		{
			monsterSkillInfo =
				new MonsterSkillInfoImpl( chanceBoxMonsterList[ MissionGlobal.Mission.CurrentRoundId ] );
		}
		else
		{
			monsterSkillInfo =
				new MonsterSkillInfoImpl( chanceBoxMonsterList[ UnityEngine.Random.Range( 0, chanceBoxMonsterList.Count ) ] );
		}

		// A positive box level wraps the skill so it runs at that level instead of the monster's
		// own.
		if( chance.SkillLevel > 0 )
		{
			DummyMonsterSkillInfo dummySkillInfo = new DummyMonsterSkillInfo( monsterSkillInfo );
			dummySkillInfo.SetSkillLevel( chance.SkillLevel );
			monsterSkillInfo = dummySkillInfo;
		}

		if( monsterSkillInfo != null )
		{
			// Chance skills always use the long cut-in and are shown on the chance skill timer,
			// not on a monster panel.
			monsterSkillInfo.CutInTime = SkillCutInParam.CutInTimeDefine.Long;
			
			MissionGlobal.Skill.StartSkill( monsterSkillInfo );
			MissionGlobal.Stage.GUI2D.ChanceSkillTimer.AddActiveSkill( monsterSkillInfo );
		}
	}
	
	// スキルボックスを吸ったときの処理
	private void ProcSkillBox( MonsterPanel2D panel )
	{
		// The picking panel always gets one stored skill use first.
		this._ProcSkillBox( panel );

		// リーダー作用
		int sharedSpecies = MissionGlobal.LeaderSkill.SkillBoxShareSpecies( panel.GetMonsterInfo() );
		// A non-zero species from the leader skill gives one extra use to one random other party
		// monster of that species that is below its skill maximum; if none qualifies, nothing more
		// happens.
		if( sharedSpecies != 0)
		{
			MonsterInfo thisMonsterInfo = panel.GetMonsterInfo();
			List< MonsterPanel2D > monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
			this.tmpPanels.Clear();
			for( int i = 0; i < monsterPanels.Count; i++ )
			{
				MonsterInfo monsterInfo = monsterPanels[ i ].GetMonsterInfo();
				if( thisMonsterInfo != monsterInfo &&
				    monsterInfo.Species == sharedSpecies &&
				    monsterInfo.GetSkillNum() < monsterInfo.GetSkillNumMax() )
				{
					this.tmpPanels.Add( monsterPanels[ i ] );
				}
			}
			if( this.tmpPanels.Count > 0 )
			{
				this._ProcSkillBox( this.tmpPanels[ UnityEngine.Random.Range( 0, this.tmpPanels.Count ) ] );
				this.tmpPanels.Clear();
			}
		}
	}
	
	private void _ProcSkillBox( MonsterPanel2D panel )
	{
		// Adds one use without checking the maximum here, records the pickup and refreshes that
		// monster's status.
		panel.GetMonsterInfo().PlusSkillNum( 1 );
		MissionGlobal.Auditor.SkillBox.OnGetSkillBox();
		MissionMessageProxy.SendToMonster( MissionMessage.OnStatusChanged, null, panel );
	}

	// 制限時間切れ
	public override void OnTimeUp()
	{
	}

	// 敵への攻撃トライガー引かれた
	public override void OnEnemyBounusCoin( DropObjectType dropObject )
	{
	}

	// 味方モンスターが攻撃開始する
	public override void OnStartAttackToEnemy( MonsterPanel2D panel )
	{
	}
	
	// 敵モンスター本体が攻撃開始する
	public override void OnStartAttackFromEnemy( EnemyPanel2D panel )
	{
	}

	// 終了処理
	public override void OnFinalize()
	{
	}

	public override float AdditionalAttackRatio()
	{
		// The base controller applies no extra attack scaling.
		return( 1.0f );
	}

	// チャンスボックスの出現チェック
	protected virtual void CheckChanceBox()
	{
		// Fires at most once per mission: only while the team is alive and at or below 30% of max
		// HP; with max 1000, HP 300 triggers and 301 does not.
		if( MissionGlobal.Mission.DroppedChanceBox == false &&
		    MissionGlobal.Mission.MyMonsterTeam.GetHP() > 0 &&
			MissionGlobal.Mission.MyMonsterTeam.GetHP() <= MissionGlobal.Mission.MyMonsterTeam.GetHPMax() * 0.3f )
		{
			// The cut-in gets the leader level boost and a box count of one plus the leader's
			// extra count.
			MissionGlobal.Stage.GUI2D.ChanceBoxCutIn.StartAnimation( MissionGlobal.LeaderSkill.ChanceBoxLevelBoost(),
			                                                         MissionGlobal.LeaderSkill.GetAdditionalChanceBoxCount() + 1 );
			MissionGlobal.Mission.DroppedChanceBox = true;
		}
	}

	/// <summary>
	/// 自分の体力が0以下かチェック.
	/// </summary>
	/// <returns><c>true</c>自分の体力が0以下.</returns>
	protected virtual bool CheckDeadMyMonsters( bool continueable )
	{
		// At 0 HP an auto-revive heals the team by its percentage of max HP and reports not dead;
		// a ratio of 50 on max 2000 heals 1000.
		if( MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0 )
		{
			if( MissionGlobal.LeaderSkill.HasAutoRevive() == true )
			{
				int reviveRatio = MissionGlobal.LeaderSkill.UseAutoRevive();
				this._heal( ( int )( MissionGlobal.Mission.MyMonsterTeam.GetHPMax() * ( float )reviveRatio * 0.01f ) );
				return( false );
			}
			else if( continueable == true )
			{
				// Without a revive the continue panel is shown only when continueable, and the
				// team is reported dead either way.
				MissionGlobal.Stage.GUI2D.ContinuePanel.ShowContinuePanel();
			}

			return( true );
		}

		return( false );
	}

	/// <summary>
	/// 残りの敵を倒した.
	/// </summary>
	protected bool CheckDeadEnemies()
	{
		if( MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0 )
		{
			// When the enemies are down a blue sphere is created, or a red one if the round is
			// marked rare, and placed at the jewel drop point.
			DropObjectType jewel = DropObjectType.SphereBlue;
			if(MissionGlobal.Mission.CurrentRound.IsRareGem > 0)
			{
				jewel = DropObjectType.SphereRed;
			}
			AbstractDropObject drop = MissionGlobal.Stage.Stage3D.DropObjectPool.CreateDropObject(jewel);
			drop.transform.localPosition = MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropJewelPosition();
			
			ScatterReserve reserve = new ScatterReserve();
			reserve.DropObject = drop;
			List< EnemyPanel2D > panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
			for( int i = 0; i < panels.Count; i++ )
			{
				// The reservation lists every enemy panel ID, and the pool then handles the jewel
				// through ReserveObject.
				reserve.BeforeList.Add( panels[ i ].GetPanelIDString() );
			}

			MissionGlobal.Stage.Stage3D.DropObjectPool.ReserveObject( reserve );

			return( true );
		}

		return( false );
	}

	// 攻撃可能状態かどうか
	protected bool IsEnemyWaitState()
	{
		// A no-stop skill lets the player act at any time.
		if( MissionGlobal.Skill.AttackTurn.IsNoStopAttack() == true )
		{
			return( true );
		}
		
		for( int i = 0; i < MissionGlobal.Mission.CurrentEnemies.Count(); i++ )
		{
			EnemyMonsterInfo monster = MissionGlobal.Mission.CurrentEnemies.GetMonster( i );

			// Otherwise any living enemy whose turn has reached 0 or below blocks player coin taps
			// until its attack resets that turn.
			if( monster.GetHP() > 0 &&		// 生きている
				monster.GetAttackTurn() <= 0 )	// 攻撃可能
			{
				return( false );
			}
		}

		return( true );
	}

	private void _heal( int heal )
	{
		// Every heal in this class goes to the team HP and shows the same heal effect with the
		// amount.
		MissionGlobal.Mission.MyMonsterTeam.PlusHP( heal );
		MissionGlobal.Stage.GUI2D.EffectObjectPool.PutHealEffect( heal );
	}

	protected bool RegistLeaderSkill()
	{
		bool result = false;
		
		MonsterTeamInfo partyMonsters = MissionGlobal.Mission.MyMonsterTeam;
		for( int i = 0; i < partyMonsters.Count(); i++ )
		{
			MonsterInfo monster = partyMonsters.GetMonster( i );
			if( monster.HasLeaderSkill )
			{
				// Only the leader, or a helper that is also a friend, with a positive leader skill
				// ID registers a skill; the result is true if at least one did.
				if( monster.Leader || ( monster.Helper && monster.IsFriend ) )
				{
					if( monster.LeaderSkillId > 0 )
					{
						LeaderSkillInfoImpl info = new LeaderSkillInfoImpl( monster );
						MissionGlobal.LeaderSkill.StartLeaderSkill(info);
						result = true;
					}
				}
			}
		}
		return result;
	}
}
