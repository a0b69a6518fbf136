using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>
/// A battle as MissionMain.ProcStart joins it (the mission data, the controller and the managers on MissionGlobal)
/// over the parts of the MissionGUI / MissionStage scenes the tests reach, built from the shipped master data.
/// </summary>
static class Battle
{
	/// <summary>A normal mission whose round is under way (the state the controller reaches after the round's entry).</summary>
	class RoundInPlay : MissionControllerNormal
	{
		public override bool IsRoundPlaying() { return true; }
	}

	public static void Begin(params int[] teamMonsterIds)
	{
		TestPlayer.Start();
		MissionGlobal.MissionState = MissionGlobal.State.WaitForLoadLevel;
		StaticMessage.Init("ja");
		MenuPlayer.LoadTables();

		monsters.Clear();
		var team = new MonsterTeamInfo();
		for (int i = 0; i < teamMonsterIds.Length; i++)
		{
			var mi = new MonsterInfo(new MessageMonsterInfo(i + 1, teamMonsterIds[i], 1, 0, 1, 0, 0, 0, 0));
			mi.BattlePos = i;
			team.AddMonster(mi);
		}
		var mission = new GameObject("CurrentMissionData").AddComponent<CurrentMissionData>();
		mission.SetupBeforeMission(new MissionNormalInfo(new MessageMissionInfo(), new MessageGetMissionDetailResponse()), team);

		MissionGlobal.Log = new MissionLog();
		MissionGlobal.Mission = mission;
		Gui().SetActive(true);
		Stage3D().SetActive(true);
		new GameObject("ResourcePool").AddComponent<ResourcePool>();
		MissionGlobal.Stage = new StageComponents();
		MissionGlobal.Stage.OnUnityUpdateAfterLoadLevel();
		MissionGlobal.Controller = new RoundInPlay();
		MissionGlobal.Skill = new SkillManager();
		MissionGlobal.LeaderSkill = new LeaderSkillManager();
		MissionGlobal.Attack = new AttackController();
		MissionGlobal.EnemySkill = new EnemySkillManager();
		MissionGlobal.Gimmick = new GimmickManager();
		MissionGlobal.SpecialRule = new SpecialRuleManager();

		for (int i = 0; i < team.Count(); i++)
			MonsterPanel(team.GetMonster(i));   // before the play state: no icon art to load
		MissionGlobal.MissionState = MissionGlobal.State.Play;
	}

	static T Part<T>(GameObject parent, bool active = true) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(active);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static AnimationObject Anim(GameObject parent)
	{
		var anim = Part<AnimationObject>(parent);
		anim.gameObject.AddComponent<Animation>();
		return anim;
	}

	/// <summary>The MissionGUI scene's root, its parts that the tests reach (inactive ones are only looked at).</summary>
	static GameObject Gui()
	{
		var root = new GameObject("MissionGUI");
		root.SetActive(false);
		var gui = root.AddComponent<MissionGUI>();
		gui.SkillCutIn = Part<SkillCutIn>(root, false);
		gui.ContinuePanel = Part<ContinuePanel>(root, false);
		gui.EffectObjectPool = Part<EffectObjectPool>(root, false);
		gui.EffectObjectPool.DebugNoEffect = true;
		gui.Barrier = Part<Barrier>(root, false);
		gui.Barrier.particles = Part<ParticleParentManual>(gui.Barrier.gameObject);
		gui.Barrier.gameObject.SetActive(true);
		gui.CountDownBombGimmick = Part<CountDownBombGimmickGUI>(root);
		gui.CountDownBombGimmick.CountDownBombText = Part<SpriteText>(gui.CountDownBombGimmick.gameObject);
		gui.CountDownBombGimmick.CountDownIconAnimation = Anim(gui.CountDownBombGimmick.gameObject);
		return root;
	}

	/// <summary>The MissionStage scene's root with the drop pool (a bomb prefab) and the side guards.</summary>
	static GameObject Stage3D()
	{
		var root = new GameObject("MissionStageRoot");
		root.SetActive(false);
		var stage = root.AddComponent<MissionStage3D>();
		var pool = Part<DropObjectPool>(root);
		pool.dropCoinPosObj = new GameObject("DropCoinPosition");
		pool.prefabBomb = Part<Bomb>(root, false);
		pool.prefabBomb.gameObject.AddComponent<Rigidbody>();
		stage.DropObjectPool = pool;
		stage.SideGuardLeft = Part<SideGuard>(root);
		stage.SideGuardRight = Part<SideGuard>(root);
		stage.EffectObjectPool = Part<EffectObjectPool3D>(root, false);
		return root;
	}

	static void MonsterPanel(MonsterInfo info)
	{
		var go = new GameObject("MonsterPanel2D");
		go.SetActive(false);
		var panel = go.AddComponent<MonsterPanel2D>();
		panel.EffectPinch = new GameObject("EffectPinch");
		panel.lampLeft = Lamp(go); panel.lampCenter = Lamp(go); panel.lampRight = Lamp(go);
		panel.lampTop = Lamp(go); panel.lampTopLeft = Lamp(go); panel.lampTopRight = Lamp(go);
		go.SetActive(true);
		panel.SetMonsterInfo(info);
		panel.SetPanelPosition(info.BattlePos);
		monsters.Add(panel);
	}

	static readonly List<MonsterPanel2D> monsters = new List<MonsterPanel2D>();

	static CoinLamp Lamp(GameObject panel)
	{
		var lamp = Part<CoinLamp>(panel, false);
		lamp.on = Part<SimSprite>(lamp.gameObject);
		lamp.off = Part<SimSprite>(lamp.gameObject);
		lamp.anim = Anim(lamp.gameObject);
		lamp.gameObject.SetActive(true);
		return lamp;
	}

	public static MonsterPanel2D Monster(int pos)
	{
		return monsters[pos];
	}

	/// <summary>An enemy of the current round, as the controller's round entry puts it on the field.</summary>
	public static EnemyPanel2D Enemy(int monsterId, int hp, int enemySkillId = 0, int skillValue = 0)
	{
		var info = new MissionDatabase().CreateEnemyMonsterInfo(new MessageEnemyInfo(monsterId, hp, 100, 3, enemySkillId, skillValue, 0, new List<MessageDischargeInfo>()));
		var go = new GameObject("EnemyPanel2D");
		go.SetActive(false);
		var panel = go.AddComponent<EnemyPanel2D>();
		panel.SkillIcons = Part<SkillIcons>(go);
		panel.SkillIcons.UpBig = Part<SimSprite>(panel.SkillIcons.gameObject);
		panel.SkillIcons.UpBig.name = "UpBig";
		panel.SkillIcons.UpBig.gameObject.AddComponent<Animation>();
		panel.SkillIcons.IconGroup0 = new[] { panel.SkillIcons.UpBig };
		panel.SkillIcons.IconGroup1 = panel.SkillIcons.IconGroup2 = panel.SkillIcons.IconGroup3 = panel.SkillIcons.IconGroup4 = new SimSprite[0];
		go.SetActive(true);
		MissionGlobal.State state = MissionGlobal.MissionState;
		MissionGlobal.MissionState = MissionGlobal.State.WaitForLoadLevel;   // no icon art here: the panel takes its monster without one
		panel.SetMonsterInfo(info);
		MissionGlobal.MissionState = state;
		MissionGlobal.Stage.GUI2D.AllEnemyPanels.Add(info, panel);
		MissionGlobal.Stage.GUI2D.EnemyPanels.Add(panel);
		panel.IsRoundIn = true;
		if (enemySkillId != 0)
			MissionGlobal.EnemySkill.RegistEnemySkill(enemySkillId, skillValue, 0, "skill", "desc", panel, MissionGlobal.Mission.CurrentRoundId);
		return panel;
	}
}
