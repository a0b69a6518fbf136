using System.Collections.Generic;
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

/// <summary>The coin-pusher battle: rounds, attacks, monster skills, enemy skills, special rules and gimmicks as MissionMain runs them.</summary>
public class BattleTests
{
	const int Fire = 1001, Water = 1002, Tree = 2001, FlareBooster = 3015;   // shipped master data: attributes 1, 2, 3; 3015's skill is 129 (fire boost)

	// MissionMain's ProcStart creates the normal mission's controller, whose states bring round 1 to play. Coins
	// that reach the leader's attack area count down its turns until it attacks and the enemy's HP falls; with the
	// round's enemies beaten the controller moves to round 2, and with the last round cleared the mission ends
	// accomplished and the result scene is loaded.
	[Fact]
	public void CoinsInAnAttackAreaAttackUntilTheRoundsAreClearedAndTheResultFollows()
	{
		var server = Battle.Begin(Battle.Rounds(new[] { Battle.Enemy(Tree, 300) }, new[] { Battle.Enemy(Tree, 500) }), Fire, Water);
		try
		{
			Assert.IsType<MissionControllerNormal>(MissionGlobal.Controller);
			MonsterPanel2D fire = MissionGlobal.Stage.GUI2D.GetMonsterPanel(0);
			EnemyMonsterInfo enemy = MissionGlobal.Mission.CurrentEnemies.GetMonster(0);
			AbstractDropObject coin = MissionGlobal.Stage.Stage3D.DropObjectPool.CreateDropObject(DropObjectType.CoinSilver);
			for (int i = 1; i < fire.GetMonsterInfo().GetAttackTurnMax(); i++)
				MissionGlobal.Controller.OnAttackArea(fire, coin);
			UnityPlayer.RunFrames(120);
			Assert.Equal(300, enemy.GetHP());
			MissionGlobal.Controller.OnAttackArea(fire, coin);
			Assert.True(UnityPlayer.RunUntil(() => enemy.GetHP() < 300));

			// a coin each time the last attack is over
			System.Func<bool> feed = () => {
				if (MissionGlobal.Attack != null && MissionGlobal.Attack.SequenceCount == 0) MissionGlobal.Controller.OnAttackArea(fire, coin);
				return true;
			};
			Assert.True(UnityPlayer.RunUntil(() => feed() && MissionGlobal.Mission.CurrentRoundId == 1 && MissionGlobal.Controller.IsRoundPlaying()));
			Assert.Equal(0, enemy.GetHP());
			Assert.Equal(500, MissionGlobal.Stage.GUI2D.EnemyPanels.Single().GetMonsterInfo().GetHP());
			CurrentMissionData mission = MissionGlobal.Mission;
			Assert.True(UnityPlayer.RunUntil(() => feed() && Application.loadedLevelName == "MissionResultMenu"));
			Assert.True(mission.Result.MissionAccomplished);
			Assert.Equal(2, mission.Result.ClearRoundNo);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void AttackWeighsAttributeAndComboAndAFireBoostLastsItsTime()
	{
		var server = Battle.Begin(Battle.Rounds(new[] { Battle.Enemy(Tree, 100000), Battle.Enemy(Water, 100000) }), Fire, FlareBooster);
		try
		{
			MonsterPanel2D fire = MissionGlobal.Stage.GUI2D.GetMonsterPanel(0);
			EnemyPanel2D tree = MissionGlobal.Stage.GUI2D.EnemyPanels[0];
			EnemyPanel2D water = MissionGlobal.Stage.GUI2D.EnemyPanels[1];

			Random.seed = 7;
			AttackLogicResult toTree = AttackLogic.AttackMonster2Enemy(fire, tree, 1, 50f);
			Random.seed = 7;
			AttackLogicResult toWater = AttackLogic.AttackMonster2Enemy(fire, water, 1, 50f);
			Random.seed = 7;
			AttackLogicResult combo = AttackLogic.AttackMonster2Enemy(fire, tree, 3, 50f);

			Assert.InRange(toTree.Damage / (float)toWater.Damage, 1.3f / 0.25f - 0.1f, 1.3f / 0.25f + 0.1f);
			Assert.InRange(combo.Damage / (float)toTree.Damage, 1.15f - 0.01f, 1.15f + 0.01f);
			Assert.Equal(100000 - toTree.Damage - combo.Damage, tree.GetMonsterInfo().GetHP());

			// the booster's skill: fire attacks rise while its time lasts
			var boost = new MonsterSkillInfoImpl(MissionGlobal.Stage.GUI2D.GetMonsterPanel(1).GetMonsterInfo());
			AttackParamSkillAttribute attribute = MissionGlobal.Skill.AttackParamAttribute;
			MissionGlobal.Skill.StartSkill(boost);
			Assert.True(UnityPlayer.RunUntil(() => attribute.GetAttributeRatio(MonsterDefines.Attribute.A_FIRE) > 1f));
			float started = Time.time;
			Assert.Equal(1f + boost.GetSkillValue() * 0.01f, attribute.GetAttributeRatio(MonsterDefines.Attribute.A_FIRE), 3);
			Assert.Equal(1f, attribute.GetAttributeRatio(MonsterDefines.Attribute.A_WATER));
			Random.seed = 7;
			AttackLogicResult boosted = AttackLogic.AttackMonster2Enemy(fire, tree, 1, 50f);
			float ratio = 1f + boost.GetSkillValue() * 0.01f;
			Assert.InRange(boosted.Damage / (float)toTree.Damage, ratio - 0.01f, ratio + 0.01f);

			Assert.True(UnityPlayer.RunUntil(() => attribute.GetAttributeRatio(MonsterDefines.Attribute.A_FIRE) == 1f));
			Assert.InRange(Time.time - started, boost.GetTime() - 0.1f, boost.GetTime() + 0.5f);

			// a heal skill plays every one of the heal effect's particles, one of each kind
			HealEffect heal = MissionGlobal.Stage.GUI2D.EffectObjectPool.healEffect;
			Transform[] particles = heal.transform.Cast<Transform>().Where(p => p.gameObject != heal.mainParticle).ToArray();
			var played = new HashSet<Transform>();
			MissionGlobal.Skill.StartSkill(new DummyMonsterSkillInfo(118, 0f, 10, 1, 0, 0));
			for (int i = 0; i < 120; i++, UnityPlayer.RunFrames(1)) played.UnionWith(particles.Where(p => p.gameObject.particleEmitter.emit));
			Assert.Equal(2, particles.Length);
			Assert.Equal(particles.Length, played.Count);
			Assert.Equal(new[] { "HealParticle(Clone)", "HealParticle2(Clone)" }, particles.Select(p => p.name));
		}
		finally
		{
			server.Stop();
		}
	}

	// Skill 215 (not in the shipped master data, so built as the debug menu builds a skill) turns its owner to the
	// attribute that beats the locked-on enemy, until an enemy's attribute skill starts with that enemy's attack.
	[Fact]
	public void AnEnemysAttributeSkillEndsASingleTargetAttributeChange()
	{
		var server = Battle.Begin(Battle.Rounds(new[] { Battle.Enemy(Tree, 1000) }), Water, Fire);
		try
		{
			EnemyPanel2D enemy = MissionGlobal.Stage.GUI2D.EnemyPanels.Single();
			MissionGlobal.EnemySkill.RegistEnemySkill(EnemySkillId.AllTree, 0, 0, "skill", "desc", enemy, MissionGlobal.Mission.CurrentRoundId);
			MonsterInfo water = MissionGlobal.Stage.GUI2D.GetMonsterPanel(0).GetMonsterInfo();
			var skill = new DummyMonsterSkillInfo(215, 60f, 0, 1, 0, 0);
			skill.SetOwner(water);
			MissionGlobal.Skill.StartSkill(skill);
			Assert.True(UnityPlayer.RunUntil(() => AttackLogic.GetAttributeAfterSkills(water) == MonsterDefines.Attribute.A_FIRE));

			MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackStart, null, enemy);
			Assert.Equal(0, MissionGlobal.Skill.AttributeParam.ChangeAttribute(water));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void SpecialRulesFromTheFactoryTouchOnlyTheirTargetsAndOnlyWhenTheirConditionHolds()
	{
		var server = Battle.Begin(Battle.Rounds(new[] { Battle.Enemy(Tree, 1000) }), Fire, Water);
		try
		{
			MonsterInfo fire = MissionGlobal.Stage.GUI2D.GetMonsterPanel(0).GetMonsterInfo();
			MonsterInfo water = MissionGlobal.Stage.GUI2D.GetMonsterPanel(1).GetMonsterInfo();
			int fireHp = fire.GetHPMax(), waterHp = water.GetHPMax();

			MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(100, 0, 421, 150));   // always: fire monsters attack x1.5
			MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(100, 0, 522, 200));   // always: water monsters' HP x2
			MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(201, 999, 400, 300)); // team cost 999 or more: not met
			MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(100, 0, 200, 0));     // the rule's own attribute table

			Assert.Equal(1.5f, MissionGlobal.SpecialRule.AttackRatio(fire), 3);
			Assert.Equal(1f, MissionGlobal.SpecialRule.AttackRatio(water));
			Assert.Equal(waterHp * 2, water.GetHPMax());
			Assert.Equal(fireHp, fire.GetHPMax());
			Assert.Equal(1.6f, AttackLogic.CompareAttribute(MonsterDefines.Attribute.A_FIRE, MonsterDefines.Attribute.A_WOOD));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void AnEnemySkillFromTheFactoryWakesAtItsRoundStartAndEndsWithItsOwner()
	{
		var server = Battle.Begin(Battle.Rounds(new[] { Battle.Enemy(Tree, 1000) }), Fire);
		try
		{
			EnemyPanel2D enemy = MissionGlobal.Stage.GUI2D.EnemyPanels.Single();
			MissionGlobal.EnemySkill.RegistEnemySkill(EnemySkillId.PowerUpBoth, 50, 0, "skill", "desc", enemy, MissionGlobal.Mission.CurrentRoundId);
			Assert.IsType<EnemySkillPowerUpBoth>(Assert.Single(MissionGlobal.EnemySkill.skills));
			Assert.IsType<EnemySkillLockOnLimit>(EnemySkillFactory.Create(EnemySkillId.LockOnLimit, 0, 0, "", "", enemy, 0));
			Assert.IsType<EnemySkillBlind>(EnemySkillFactory.Create(EnemySkillId.PoisonBlind, 0, 0, "", "", enemy, 0));
			Assert.Equal(1f, MissionGlobal.EnemySkill.AttackRatioEnemy(enemy.GetMonsterInfo()));

			MissionMessageProxy.SendToAll(MissionMessage.OnRoundStart, null);
			Assert.True(MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.PowerUpBoth, enemy));
			Assert.Equal(1.5f, MissionGlobal.EnemySkill.AttackRatioEnemy(enemy.GetMonsterInfo()), 3);

			MissionMessageProxy.SendToEnemy(MissionMessage.OnDead, null, enemy);
			Assert.False(MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.PowerUpBoth));
			Assert.Equal(1f, MissionGlobal.EnemySkill.AttackRatioEnemy(enemy.GetMonsterInfo()));
		}
		finally
		{
			server.Stop();
		}
	}

	// The mission's count-down bomb counts from its round's start; at zero the bomb joins the drops.
	[Fact]
	public void ACountDownBombGimmickCountsTheDroppedCoinsAndDropsItsBombAtZero()
	{
		MessageGetMissionDetailResponse detail = Battle.Rounds(new[] { Battle.Enemy(Tree, 1000) });
		detail.Gimmicks.Add(new MessageGimmickInfo(2, new List<int> { 3, 1, 0, 40 }));
		var server = Battle.Begin(detail, Fire);
		try
		{
			SpriteText count = MissionGlobal.Stage.GUI2D.CountDownBombGimmick.CountDownBombText;
			DropObjectPool pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
			System.Func<Bomb[]> bombs = () => pool.GetAllObject().OfType<Bomb>().Where(b => b.gameObject.activeSelf).ToArray();

			Assert.Equal("3", count.Text);
			MissionMessageProxy.SendToAll(MissionMessage.OnDropUserCoin, null);
			MissionMessageProxy.SendToAll(MissionMessage.OnDropUserCoin, null);
			Assert.Equal("1", count.Text);
			Assert.Empty(bombs());

			MissionMessageProxy.SendToAll(MissionMessage.OnDropUserCoin, null);
			Assert.Equal("3", count.Text);
			Assert.True(UnityPlayer.RunUntil(() => bombs().Length > 0));
			Bomb bomb = Assert.Single(bombs());
			Assert.Equal(DropObjectType.Bomb, bomb.GetDropObjectType());
			Assert.Equal(40, bomb.Damage);
		}
		finally
		{
			server.Stop();
		}
	}
}
