/*
 * Holds the mission's 2D GUI parts and manages the ally and enemy panels. Enemy panels are created
 * once per EnemyMonsterInfo and kept in AllEnemyPanels for reuse. EnemyPanels lists only the
 * current round's panels, filled by AddNewEnemyPanel and emptied by CleanUpEnemies. Ally panels
 * are placed in one of five screen columns and linked to the matching 3D attack area. Lock-on
 * logic keeps at most one enemy targeted, lets a forced target from an item override taps, and
 * sends a status-change message to the monsters after each change.
 */
using System.Collections.Generic;
using UnityEngine;


public class MissionGUI : MonoBehaviour
{
	public MonsterPanel2D monsterPanelPrefab;
	public EnemyPanel2D enemyPanelPrefab;
	public GameObject monsterPosition;
	public GameObject enemyPosition;
	public LockOnCursor LockOnCursor;
	public RichHpBar TeamHpBar;
	public GoldCoinCounter GoldCoinCounter;
	public JewelGetController JewelGetController;
	public JewelCounterPanel JewelCounterPanel;
	public InformationPanel InformationPanel;
	public UserInputPanel UserInputPanel;
	public RoundNumberPanel RoundNumber;
	public ComboCounter ComboCounter;
	public SkillCutIn SkillCutIn;
	public CountDownTimer CountDownTimer;
	public StopWatch StopWatch;
	public Barrier Barrier;
	public EnemySkillAllEffect EnemySkillAllEffect;
	public ContinuePanel ContinuePanel;
	public EffectObjectPool EffectObjectPool;
	public ChanceBoxCutIn ChanceBoxCutIn;
	public MissionBackGround MissionBackGround;
	public ChanceSkillTimer ChanceSkillTimer;
	public PausePanel PausePanel;
	public BlindEraserManager BlindEraserManager;
	public UFOGimmickGUI UFOGimmick;
	public CountDownBombGimmickGUI CountDownBombGimmick;
	/// <summary>
	/// Ally panels in creation order. The panel-position lookup returns the first match.
	/// </summary>
	public List<MonsterPanel2D> MonsterPanels = new List<MonsterPanel2D>();
	/// <summary>
	/// Panels for the current round only. AutoLockOnLeft walks this list in order.
	/// </summary>
	public List<EnemyPanel2D> EnemyPanels = new List<EnemyPanel2D>();
	public GameObject TestSpace;

	void Awake()
	{
	}

	void OnDestroy() 
	{
		// Only empties the lists; the panel objects themselves are not destroyed here.
		MonsterPanels.Clear();
		EnemyPanels.Clear();
	}

	// Use this for initialization
	void Start () 
	{
		//味方のHPバーは赤点滅
		TeamHpBar.SetLowHPFlush(true);

		if (TestSpace != null)
		{
			Destroy(TestSpace);
		}
	}


	public Vector3 MonsterPosition 
	{
		get 
		{
			return monsterPosition.transform.position;
		}
	}

	//全敵のパネル
	public Dictionary<EnemyMonsterInfo, EnemyPanel2D> AllEnemyPanels = new Dictionary<EnemyMonsterInfo, EnemyPanel2D>();

	public EnemyPanel2D RegistEnemyPanel(EnemyMonsterInfo mi)
	{
		EnemyPanel2D p = (EnemyPanel2D)Instantiate(enemyPanelPrefab);
		p.SetMonsterInfo(mi);

		AllEnemyPanels.Add(mi, p);

		UnityUtil.addChildGameObject(enemyPosition, p.gameObject);
		// A new panel is parked at a fixed position until AddNewEnemyPanel places it for a round.
		p.transform.localPosition = new Vector3(5000, 1000, 1000);

		return p;
	}

	public EnemyPanel2D AddNewEnemyPanel(EnemyMonsterInfo mi, Vector3 pos)
	{
		//生成
		EnemyPanel2D p = null;

		// Reuses the panel already made for this enemy, so a returning enemy keeps its panel.
		if (!AllEnemyPanels.TryGetValue(mi, out p))
		{
			//なかったら作る
			p = RegistEnemyPanel(mi);
		}

		p.transform.localPosition = pos;

		EnemyPanels.Add(p);
		p.IsRoundIn = true;

		return p;
	}



	public EnemyPanel2D GetEnemyPanel(EnemyMonsterInfo enemyInfo)
	{
		if (enemyInfo == null)
		{
			return null;
		}

		for (int i = 0; i < EnemyPanels.Count; ++i)
		{
			EnemyPanel2D p = EnemyPanels[i];
			if (p.GetMonsterInfo() == null)
			{
				continue;
			}

			// Matches by object identity, unlike the ally lookup, which compares Uid.
			if (p.GetMonsterInfo() == enemyInfo)
			{
				return p;
			}
		}

		return null;
	}

	public void CleanUpEnemies()
	{
		for (int i = 0; i < EnemyPanels.Count; ++i)
		{
			EnemyPanel2D p = EnemyPanels[i];
			// Panels are moved aside and flagged out of the round but stay in AllEnemyPanels for
			// reuse.
			p.transform.localPosition = new Vector3(1000, 1000, 1000);
			p.IsRoundIn = false;
		}

		EnemyPanels.Clear();
	}


	public MonsterPanel2D AddNewMonsterPanel(MonsterInfo monsterInfo) 
	{
		MonsterPanel2D m = (MonsterPanel2D)Instantiate (monsterPanelPrefab);
		UnityUtil.addChildGameObject(gameObject, m.gameObject);

		float px = 0.0f;
		AttackArea attack = null;

		//左から５つ分に分割
		float margin = 20.0f;	//左右のマージン
		// Splits the display width, less 20 on each side, into five columns. For example, with a
		// width of 640, unitWidth is 120 and left is -300, so positions 0 to 4 get x = -240, -120,
		// 0, 120 and 240.
		float unitWidth = (StageComponents.DisplayWidth - margin * 2) / 5;
		float left = StageComponents.DisplayWidth * -0.5f + margin;

		switch (monsterInfo.BattlePos)
		{
		case 0:
			px = left + unitWidth * 0.5f;
			attack = MissionGlobal.Stage.Stage3D.AttackAreas[0];
			break;
		case 1:
			px = left + unitWidth * 1.5f;
			attack = MissionGlobal.Stage.Stage3D.AttackAreas[1];
			break;
		case 2:
			// 0 equals left plus 2.5 columns, the exact centre.
			px = 0.0f;
			attack = MissionGlobal.Stage.Stage3D.AttackAreas[2];
			break;
		case 3:
			px = left + unitWidth * 3.5f;
			attack = MissionGlobal.Stage.Stage3D.AttackAreas[3];
			break;
		case 4:
			px = left + unitWidth * 4.5f;
			attack = MissionGlobal.Stage.Stage3D.AttackAreas[4];
			break;
		}

		// A BattlePos outside 0 to 4 leaves x at 0 and links no attack area.
		m.SetMonsterInfo (monsterInfo);
		m.SetPanelPosition(monsterInfo.BattlePos);
		m.transform.localPosition = new Vector3 (px, 0, 0);
		UnityUtil.addChildGameObject(monsterPosition, m.gameObject);
		MonsterPanels.Add (m);

		//ガイドライン描画領域に関連付け
		if (attack != null)
		{
			attack.SetMonsterPanel(m);
		}
		return m;
	}


	public void SetVisibleEnemyExtentionGUI(bool visible)
	{
		for (int i = 0; i < EnemyPanels.Count; ++i)
		{
			EnemyPanels[i].SetExtentionVisible(visible);
		}
	}

	//指定位置のパネルを返す
	public MonsterPanel2D GetMonsterPanel(int pos)
	{
		for (int i = 0; i < MonsterPanels.Count; ++i)
		{
			if (MonsterPanels[i].GetPanelPosition() == pos)
			{
				return MonsterPanels[i];
			}
		}
		return null;
	}

	//指定モンスターのパネルを返す
	public MonsterPanel2D GetMonsterPanel(MonsterInfo monsterInfo)
	{
		if (monsterInfo == null)
		{
			return null;
		}

		for (int i = 0; i < MonsterPanels.Count; ++i)
		{
			MonsterPanel2D p = MonsterPanels[i];
			if (p.GetMonsterInfo() == null)
			{
				continue;
			}

			if (p.GetMonsterInfo().Uid == monsterInfo.Uid)
			{
				return p;
			}
		}

		return null;
	}


	//敵にロックオン
	public void LockOnEnemy(EnemyPanel2D panel)
	{
		//ターゲット変更アイテムが使用されていたら、強制的にそちらにターゲットを変更する
		EnemyPanel2D itemTarget = MissionGlobal.EnemySkill.ForceLockOnEnemy();
		// A target forced by an item wins over any tap. All other lock-ons are cleared first so
		// only one stays.
		if (itemTarget != null)
		{
			for (int i = 0; i < EnemyPanels.Count; ++i)
			{
				EnemyPanels[i].LockOn(false);
			}

			itemTarget.LockOn(true);
			LockOnCursor.ShowOnEnemy(itemTarget.GetCenterPosition());
		}
		else if (panel && panel.IsLockOn())
		{
			panel.LockOn(false);
			LockOnCursor.Hide();
		}
		else
		{
			for (int i = 0; i < EnemyPanels.Count; ++i)
			{
				EnemyPanels[i].LockOn(false);
			}

			// A dead or missing target just hides the cursor; the decide sound plays only for a
			// real lock-on.
			if (panel != null && panel.GetMonsterInfo().GetHP() > 0)
			{
				MissionGlobal.Stage.SE.Play(SeID.Decide);
				panel.LockOn(true);
				LockOnCursor.ShowOnEnemy(panel.GetCenterPosition());
			}
			else
			{
				LockOnCursor.Hide();
			}
		}

		//モンスター撃ち返し用の情報が書き変わっているので
		MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
	}

	//ロックオン可能な敵
	public EnemyPanel2D GetLockOnEnemy()
	{
		for (int i = 0; i < EnemyPanels.Count; ++i)
		{
			EnemyPanel2D p = EnemyPanels[i];

			//暫定的にロックオン可能条件をここで使っている
			if (p.gameObject.activeSelf && p.IsLockOn() && p.GetMonsterInfo() != null && p.GetMonsterInfo().GetHP() > 0)
			{
				return p;
			}
		}
		return null;
	}

	//ロックオン対象が居なくなった場合に、左端の敵にロックオンする
	public void AutoLockOnLeft()
	{
		//もしロックオン対象が居なくなったら自動的に次の敵にロックオンするようにするのじゃ
		if (MissionGlobal.Stage.GUI2D.GetLockOnEnemy() == null)
		{
			for (int i = 0; i < EnemyPanels.Count; ++i)
			{
				EnemyPanel2D p = EnemyPanels[i];
				if (p.GetMonsterInfo().GetHP() > 0)
				{
					LockOnEnemy(p);
					break;
				}
			}
		}
	}

	public void CheckEnableLockOn()
	{
		for(int i = 0; i < EnemyPanels.Count; ++i)
		{
			EnemyMonsterInfo enemy = EnemyPanels[i].GetMonsterInfo();
			if (enemy != null)
			{
				// Releases the lock on a defeated enemy. It stops after the first one, since only
				// one panel is expected to be locked.
				if (enemy.GetHP() <= 0 && EnemyPanels[i].IsLockOn())
				{
					EnemyPanels[i].LockOn(false);
					LockOnCursor.Hide();

					//モンスター撃ち返し用の情報が書き変わっているので
					MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
					break;
				}
			}
		}
	}
}
