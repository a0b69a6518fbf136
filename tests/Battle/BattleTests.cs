using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

/// <summary>The coin-pusher battle: attacks, monster skills, enemy skills, special rules and gimmicks as MissionMain joins them.</summary>
public class BattleTests
{
	const int Fire = 1001, Water = 1002, Tree = 2001, FlareBooster = 3015;   // shipped master data: attributes 1, 2, 3; 3015's skill is 129 (fire boost)

	[Fact]
	public void AttackWeighsAttributeAndComboAndAFireBoostLastsItsTime()
	{
		Battle.Begin(Fire, FlareBooster);
		MonsterPanel2D fire = Battle.Monster(0);
		EnemyPanel2D tree = Battle.Enemy(Tree, 100000);
		EnemyPanel2D water = Battle.Enemy(Water, 100000);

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
		var boost = new MonsterSkillInfoImpl(Battle.Monster(1).GetMonsterInfo());
		MissionGlobal.Skill.StartSkill(boost);
		MissionGlobal.Skill.UpdateSequece();
		MissionGlobal.Skill.UpdateSequece();
		Assert.Equal(1f + boost.GetSkillValue() * 0.01f, MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(MonsterDefines.Attribute.A_FIRE), 3);
		Assert.Equal(1f, MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(MonsterDefines.Attribute.A_WATER));
		Random.seed = 7;
		AttackLogicResult boosted = AttackLogic.AttackMonster2Enemy(fire, tree, 1, 50f);
		float ratio = 1f + boost.GetSkillValue() * 0.01f;
		Assert.InRange(boosted.Damage / (float)toTree.Damage, ratio - 0.01f, ratio + 0.01f);

		for (float t = 0; t < boost.GetTime() + 0.5f; t += Time.deltaTime)
			MissionGlobal.Skill.UpdateSequece();
		Assert.Equal(1f, MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(MonsterDefines.Attribute.A_FIRE));
	}

	[Fact]
	public void SpecialRulesFromTheFactoryTouchOnlyTheirTargetsAndOnlyWhenTheirConditionHolds()
	{
		Battle.Begin(Fire, Water);
		MonsterInfo fire = Battle.Monster(0).GetMonsterInfo();
		MonsterInfo water = Battle.Monster(1).GetMonsterInfo();
		int fireHp = fire.GetHPMax(), waterHp = water.GetHPMax();

		MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(100, 0, 421, 150));   // always: fire monsters attack x1.5
		MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(100, 0, 522, 200));   // always: water monsters' HP x2
		MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(201, 999, 400, 300)); // team cost 999 or more: not met
		MissionGlobal.SpecialRule.RegistRule(SpecialRuleFactory.Create(100, 0, 200, 0));     // the rule's own attribute table

		Assert.Equal(1.5f, MissionGlobal.SpecialRule.AttackRatio(fire), 3);
		Assert.Equal(1f, MissionGlobal.SpecialRule.AttackRatio(water));
		Assert.Equal(waterHp * 2, water.GetHPMax());
		Assert.Equal(fireHp, fire.GetHPMax());
		Assert.Equal(MissionGlobal.Mission.MyMonsterTeam.GetHPMax(), MissionGlobal.Mission.MyMonsterTeam.GetHP());
		Assert.Equal(1.6f, AttackLogic.CompareAttribute(MonsterDefines.Attribute.A_FIRE, MonsterDefines.Attribute.A_WOOD));
	}

	[Fact]
	public void AnEnemySkillFromTheFactoryWakesAtItsRoundStartAndEndsWithItsOwner()
	{
		Battle.Begin(Fire);
		EnemyPanel2D enemy = Battle.Enemy(Tree, 1000, EnemySkillId.PowerUpBoth, 50);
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

	[Fact]
	public void ACountDownBombGimmickCountsTheDroppedCoinsAndDropsItsBombAtZero()
	{
		Battle.Begin(Fire);
		MissionGlobal.Gimmick.RegistGimmick(GimmickFactory.Create(new MessageGimmickInfo(2, new System.Collections.Generic.List<int> { 3, 1, 0, 40 })));
		SpriteText count = MissionGlobal.Stage.GUI2D.CountDownBombGimmick.CountDownBombText;
		DropObjectPool pool = MissionGlobal.Stage.Stage3D.DropObjectPool;

		MissionMessageProxy.SendToAll(MissionMessage.OnRoundStart, null);
		Assert.Equal("3", count.Text);
		MissionMessageProxy.SendToAll(MissionMessage.OnDropUserCoin, null);
		MissionMessageProxy.SendToAll(MissionMessage.OnDropUserCoin, null);
		Assert.Equal("1", count.Text);
		Assert.Equal(0, pool.GetActiveDropObjectNum());

		MissionMessageProxy.SendToAll(MissionMessage.OnDropUserCoin, null);
		Assert.Equal("3", count.Text);
		Bomb bomb = Assert.IsType<Bomb>(Assert.Single(pool.GetAllObject()));
		Assert.Equal(DropObjectType.Bomb, bomb.GetDropObjectType());
		Assert.Equal(40, bomb.Damage);
	}
}
