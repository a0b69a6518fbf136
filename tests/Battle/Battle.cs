using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle as the game starts it: the mission and team in CurrentMissionData (as the mission start leaves them) and
/// MissionMain loaded over the first scene; MissionMain's ProcStart creates the controller and managers and loads the
/// MissionGUI and MissionStage scenes, built here with the parts the game's code reaches (nothing is drawn, no physics
/// moves the drops), and the controller's states bring the first round to play.
/// </summary>
static class Battle
{
	/// <summary>An enemy as the mission's detail names it.</summary>
	public static MessageEnemyInfo Enemy(int monsterId, int hp, int enemySkillId = 0, int skillValue = 0)
	{
		return new MessageEnemyInfo(monsterId, hp, 100, 3, enemySkillId, skillValue, 0, new List<MessageDischargeInfo>());
	}

	/// <summary>A mission's detail with these rounds of enemies.</summary>
	public static MessageGetMissionDetailResponse Rounds(params MessageEnemyInfo[][] rounds)
	{
		var detail = new MessageGetMissionDetailResponse();
		for (int i = 0; i < rounds.Length; i++)
			detail.Rounds.Add(new MessageRoundInfo(i + 1, 0, new List<MessageEnemyInfo>(rounds[i])));
		return detail;
	}

	/// <summary>The first scene on the server stand-in, the mission with a team of these monsters started in MissionMain,
	/// and frames until its first round is in play. The caller stops the server.</summary>
	public static GameServer Begin(MessageGetMissionDetailResponse detail, params int[] teamMonsterIds)
	{
		TestPlayer.Start();
		var server = new GameServer();
		server.Start(0);
		FirstScene.Boot(server);
		Scenes();
		var team = new MonsterTeamInfo();
		for (int i = 0; i < teamMonsterIds.Length; i++)
		{
			var mi = new MonsterInfo(new MessageMonsterInfo(i + 1, teamMonsterIds[i], 1, 0, 1, 0, 0, 0, 0));
			mi.BattlePos = i;
			team.AddMonster(mi);
		}
		GameDataUtility.GetCurrentMissionData().SetupBeforeMission(new MissionNormalInfo(new MessageMissionInfo(), detail), team);
		SceneLoader.Instance.RequestLoadLevel("MissionMain", true, Tips.TipsType.ToMission);
		try
		{
			Play();
		}
		catch
		{
			server.Stop();
			throw;
		}
		return server;
	}

	/// <summary>Runs frames until the MissionMain the game loads has created a controller of its own and that
	/// controller has its first round in play, with nothing gone wrong in the mission's loop.</summary>
	public static void Play()
	{
		MissionController before = MissionGlobal.Controller;   // a battle before this one leaves its controller
		Assert.True(UnityPlayer.RunUntil(() => MissionGlobal.Controller != before && MissionGlobal.Controller.IsRoundPlaying()));
		Assert.False(MissionGlobal.Log.NeedSend);
	}

	/// <summary>Registers the builders of MissionMain and the scenes it loads.</summary>
	public static void Scenes()
	{
		UnityPlayer.RegisterScene("MissionMain", () => new GameObject("MissionMain").AddComponent<MissionMain>());
		UnityPlayer.RegisterScene("MissionGUI", Gui);
		UnityPlayer.RegisterScene("MissionStage", Stage3D);
	}

	/// <summary>A part: a component on a child object, its plain fields filled (texts, sprites, objects, animations).</summary>
	static T Part<T>(string name, Component parent) where T : Component
	{
		var part = JobPlayer.Part<T>(name, parent);
		Fill(part);
		return part;
	}

	/// <summary>An object copied with Instantiate (a prefab): a component on an object that never wakes, its fields filled.</summary>
	static T Prefab<T>(string name) where T : Component
	{
		var part = JobPlayer.Prefab(name).AddComponent<T>();
		Fill(part);
		return part;
	}

	// The parts of the battle's panels and effects that sit in other parts' fields, built wherever such a field is empty.
	static readonly System.Type[] PartTypes = { typeof(AnimationObject), typeof(ParticleParent), typeof(ParticleParentManual),
		typeof(CoinLamp), typeof(SkillIcons), typeof(AttributeIcons), typeof(UIButton3D), typeof(MonsterPanelTapableEffect) };

	static void Fill(Component part)
	{
		JobPlayer.Fill(part);
		foreach (var field in part.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
		{
			if (field.GetValue(part) != null && !(field.GetValue(part) is Object o && o == null))
				continue;
			if (field.FieldType == typeof(GameObject[]))
				field.SetValue(part, new GameObject[0]);
			else if (field.FieldType == typeof(SimSprite[]))
				field.SetValue(part, new SimSprite[0]);
			else if (field.FieldType == typeof(SimpleSprite))
				field.SetValue(part, Sprite(field.Name, part));
			else if (System.Array.IndexOf(PartTypes, field.FieldType) >= 0)
			{
				var child = JobPlayer.Part<Transform>(field.Name, part).gameObject;
				if (field.FieldType == typeof(AnimationObject)) child.AddComponent<Animation>();
				var c = child.AddComponent(field.FieldType);
				Fill(c);
				if (c is SkillIcons icons) Emit(icons.EffectAnger);
				field.SetValue(part, c);
			}
		}
	}

	/// <summary>A sprite with its renderer and animation.</summary>
	static SimpleSprite Sprite(string name, Component parent)
	{
		var sprite = JobPlayer.Part<SimpleSprite>(name, parent);
		sprite.gameObject.AddComponent<Animation>();
		sprite.gameObject.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Sprite"));
		return sprite;
	}

	/// <summary>A prefab of what the pusher drops: a body that physics would move.</summary>
	static T Drop<T>(string name) where T : Component
	{
		var drop = Prefab<T>(name);
		drop.gameObject.AddComponent<Rigidbody>();
		return drop;
	}

	/// <summary>A particle effect: an emitter with its animator (nothing is drawn).</summary>
	static GameObject Emit(GameObject effect)
	{
		effect.AddComponent<ParticleEmitter>();
		effect.AddComponent<ParticleAnimator>();
		return effect;
	}

	/// <summary>The GUI's effect pool with the effects and prefabs that the battle puts on the screen.</summary>
	static EffectObjectPool Effects(MissionGUI gui)
	{
		var effects = Part<EffectObjectPool>("EffectObjectPool", gui);
		Emit(effects.effectPinch);
		Emit(effects.effectPoison);
		effects.healEffect = Part<HealEffect>("HealEffect", effects);
		Emit(effects.healEffect.mainParticle);
		effects.healEffect.particle = new[] { Emit(JobPlayer.Prefab("HealParticle")), Emit(JobPlayer.Prefab("HealParticle2")) };
		foreach (GameObject particle in effects.healEffect.particle) particle.particleEmitter.maxEnergy = 0.5f;   // each emits for half a second
		effects.skillFlush = Prefab<SkillFlushEffect>("SkillFlush");
		Emit(effects.skillFlush.effectStart);
		Emit(effects.skillFlush.effectAlways);
		effects.startParticleBossBreak = Prefab<StartParticle>("BossBreak");
		effects.prefabCounter = Prefab<CounterEffect>("Counter");
		effects.prefabJumpCounter = Prefab<JumpCounterEffect>("JumpCounter");
		effects.prefabMonsterBullet = Prefab<MonsterBullet>("MonsterBullet");
		effects.prefabEnemyBullet = Prefab<EnemyBullet>("EnemyBullet");
		effects.enemyStartAttack = Prefab<EnemyStartAttackEffect>("EnemyStartAttack");
		Emit(effects.enemyStartAttack.effect);
		effects.peLocus = Emit(Prefab<ParticleEffectWrap>("Locus").gameObject).GetComponent<ParticleEffectWrap>();
		effects.flushEffect = Emit(Prefab<ParticleEffectWrap>("Flush").gameObject).GetComponent<ParticleEffectWrap>();
		effects.attackMyMonster = Emit(Prefab<ParticleEffectWrap>("AttackMyMonster").gameObject).GetComponent<ParticleEffectWrap>();
		return effects;
	}

	/// <summary>The MissionGUI scene: its root, the panels and counters the battle shows, the panel prefabs and the effect pool.</summary>
	static void Gui()
	{
		var root = new GameObject("MissionGUI");
		root.SetActive(false);
		var gui = root.AddComponent<MissionGUI>();
		JobPlayer.Fill(gui);
		gui.monsterPosition.SetActive(true);
		gui.enemyPosition.SetActive(true);
		gui.StopWatch = Part<StopWatch>("StopWatch", gui);
		gui.CountDownTimer = Part<CountDownTimer>("CountDownTimer", gui);
		gui.RoundNumber = Part<RoundNumberPanel>("RoundNumber", gui);
		gui.MissionBackGround = Part<MissionBackGround>("MissionBackGround", gui);
		gui.TeamHpBar = Part<RichHpBar>("TeamHpBar", gui);
		gui.InformationPanel = Part<InformationPanel>("InformationPanel", gui);
		gui.LockOnCursor = Part<LockOnCursor>("LockOnCursor", gui);
		gui.GoldCoinCounter = Part<GoldCoinCounter>("GoldCoinCounter", gui);
		gui.ComboCounter = Part<ComboCounter>("ComboCounter", gui);
		gui.SkillCutIn = Part<SkillCutIn>("SkillCutIn", gui);
		gui.ContinuePanel = Part<ContinuePanel>("ContinuePanel", gui);
		gui.BlindEraserManager = Part<BlindEraserManager>("BlindEraserManager", gui);
		gui.BlindEraserManager.blindEffect = Part<BlindEffect>("BlindEffect", gui.BlindEraserManager);
		gui.BlindEraserManager.erasers = new BlindEraser[0];
		gui.Barrier = Part<Barrier>("Barrier", gui);
		gui.CountDownBombGimmick = Part<CountDownBombGimmickGUI>("CountDownBombGimmick", gui);
		gui.EffectObjectPool = Effects(gui);
		var panel = gui.monsterPanelPrefab = Prefab<MonsterPanel2D>("MonsterPanel2D");
		Object.Destroy(panel.EffectPinch);   // the panel takes its effects from the pool
		Object.Destroy(panel.EffectPoison);
		panel.EffectPinch = panel.EffectPoison = null;
		gui.enemyPanelPrefab = Prefab<EnemyPanel2D>("EnemyPanel2D");
		var pool = new GameObject("ResourcePool").AddComponent<ResourcePool>();
		var icon = JobPlayer.Prefab("MonsterIcon").AddComponent<MonsterIcon>();
		icon.monsterObj = Sprite("Image", icon);   // the panels find their icon's image by name
		Fill(icon);
		pool.prefabMonsterIcon = icon.gameObject;
		var enemyIcon = JobPlayer.Prefab("EnemyIcon").AddComponent<EnemyIcon>();
		enemyIcon.image = Sprite("Image", enemyIcon);
		pool.prefabEnemyIcon = enemyIcon.gameObject;
		root.SetActive(true);
	}

	/// <summary>The MissionStage scene: the pusher's root with the drop pool (its prefabs), the dozer, the attack areas and the side guards.</summary>
	static void Stage3D()
	{
		var root = new GameObject("MissionStageRoot");
		root.SetActive(false);
		var stage = root.AddComponent<MissionStage3D>();
		var pool = stage.DropObjectPool = Part<DropObjectPool>("DropObjectPool", stage);
		pool.coinPrefabMulti = Drop<CoinMulti>("Coin");
		pool.coinPrefabMulti.gameObject.AddComponent<MeshRenderer>();
		pool.spherePrefabBlue = Drop<SphereBlue>("SphereBlue");
		pool.spherePrefabRed = Drop<SphereRed>("SphereRed");
		pool.boxPrefabChance = Drop<ChanceBox>("ChanceBox");
		pool.boxPrefabSkill = Drop<SkillBox>("SkillBox");
		pool.prefabBomb = Drop<Bomb>("Bomb");
		stage.Dozer = Part<Dozer>("Dozer", stage);
		stage.AttackAreas = new AttackArea[5];
		for (int i = 0; i < 5; i++) stage.AttackAreas[i] = Part<AttackArea>("AttackArea" + i, stage);
		stage.dozerColliderTop = stage.Dozer.gameObject.AddComponent<BoxCollider>();
		stage.boardColliderFront = Part<BoxCollider>("BoardFront", stage);
		var angle = Part<MeshRenderer>("Angle", stage);
		angle.material = new Material(Shader.Find("Diffuse"));
		stage.pusherParts = new[] { angle.gameObject };
		stage.SideGuardLeft = Part<SideGuard>("SideGuardLeft", stage);
		stage.SideGuardRight = Part<SideGuard>("SideGuardRight", stage);
		stage.StageController = Part<StageController>("StageController", stage);
		root.SetActive(true);
	}
}
