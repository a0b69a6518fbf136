/*
 * Battle panel for one enemy. It holds the monster data, board position and boss and lock-on
 * flags, and owns an EnemyStateMachine whose states react to mission messages. Once monster data
 * is set, it pops an icon from the resource pool, tints that icon translucent while bullets are
 * stacked, and reports a lock-on point that matches the icon size. Taps, long presses and releases
 * are forwarded to MissionGlobal.Controller, with taps forwarded only while the mission is in
 * play. UpdateAttackTurn, driven each update by the icon-sync state, animates the attack-turn
 * label and blinks it red at zero.
 */
using UnityEngine;

public class EnemyPanel2D : AbstractMonsterPanel2D
{
	public GameObject enemyIconWrap;
	public EnemyIcon icon = null;

	public GameObject extentionGUI;		// 各モンスターのアイコンから出るなんか
	public UIButton3D tapArea;
	public SpriteText labelAT;
	public RichHpBar hpBar;
	public AnimationObject animIconMove;
	public AnimationObject animIconState;
	public AnimationObject animAT;

	public GameObject lockOnPositionS;
	public GameObject lockOnPositionM;
	public GameObject lockOnPositionL;

	public AttributeIcons AttributeIcons;
	public SimpleSprite dummyImage;
	public SkillIcons SkillIcons;

	public int RoundId;
	public bool IsRoundIn = false;
	public EnemyStateMachine StateMachine;

	public bool IsRevived = false;

	public Vector3 DropCoinPosition = Vector3.zero;
	public Vector3 DropSkillBoxPosition = Vector3.zero;

    public bool IsDeadAnimation = false;

	EnemyMonsterInfo monsterInfo;
	int position;			// バトル画面中での位置
	SimpleSprite image;		// アイコン画像
	bool isBoss;
	bool lockOn = false;
	int attackTurn = 0;
	float fontColorTimer = 0f;
	bool fontColorRed = false;

	public int bullet;

	public void SetMonsterInfo(EnemyMonsterInfo monsterInfo)
	{
		// New data resets the bullet count and the tint; LoadIcon pops an icon only when the panel
		// holds none.
		this.monsterInfo = monsterInfo;
		UpdateAttackTurn();
		LoadIcon();
		bullet = 0;
		if (image)
		{
			image.SetColor(AbstractMonsterPanel2D.colorWhite);
		}
		if (hpBar != null)
		{
			hpBar.SetGameParam(monsterInfo);
		}
	}
	public EnemyMonsterInfo GetMonsterInfo()
	{
		return monsterInfo;
	}
	public void SetPanelPosition(int position)
	{
		this.position = position;
	}
	public int GetPanelPosition()
	{
		return this.position;
	}
	public void SetBoss(bool boss)
	{
		isBoss = boss;
	}
	public bool IsBoss()
	{
		return isBoss;
	}
	public void LockOn(bool t)
	{
		lockOn = t;
	}
	public bool IsLockOn()
	{
		return lockOn;
	}

	public void SetExtentionVisible(bool visible)
	{
		//重要：種類ごとに表示が異なる場合は、こちらで。
		extentionGUI.gameObject.SetActive(visible);
		// When data is present and visible is true, the attribute icon follows
		// monsterInfo.Attribute; otherwise all attribute icons are hidden.
		if(monsterInfo!=null && visible)
		{
			this.AttributeIcons.SetVisible(monsterInfo.Attribute, true);
		}
		else
		{
			this.AttributeIcons.SetVisible(0, false);
		}
    }

	public void StackBullet(int n)
	{
		// The count never stays below zero: with 1 bullet, StackBullet(-3) gives -2, which is
		// clamped to 0, and the image turns white again.
		bullet += n;
		if (bullet < 0) { bullet = 0; }
		if (bullet > 0)
		{
			if (image)
			{
				image.SetColor(AbstractMonsterPanel2D.colorAlpha);
			}
		}
		else
		{
			if (image)
			{
				image.SetColor(AbstractMonsterPanel2D.colorWhite);
			}
		}
	}


	public override Vector3 GetCenterPosition()
	{
		// With no icon, or with an unlisted size, the panel's own position is used.
		if (icon)
		{
			switch (icon.GetIconSize())
			{
				case EnemyIconSize.S:
					return lockOnPositionS.transform.position;
				case EnemyIconSize.M:
					return lockOnPositionM.transform.position;
				case EnemyIconSize.L:
					return lockOnPositionL.transform.position;
			}
		}
		return this.transform.position;
	}
	public EnemyIcon GetEnemyIcon(){return icon;}
	public string GetPanelIDString()
	{
		return "EnemyPanel2D-"+this.GetPanelPosition().ToString();
	}
	public override AnimationObject GetAnimationIconMove()
	{
		return this.animIconMove;
	}
	public override AnimationObject GetAnimationIconState()
	{
		return this.animIconState;
	}

	public override bool IsOutGame()
	{
		// Id 2 belongs to EnemyStateSleep, so a sleeping enemy counts as out of the game here.
		if (this.StateMachine.IsStateEnable(4)) { return true; }
		if (this.StateMachine.IsStateEnable(2)) { return true; }
		return false;
	}
	private void Awake()
	{
		// Built in Awake so the states exist before Start runs or any message arrives.
		this.StateMachine = new EnemyStateMachine(this);
	}

	private void Start()
	{
		if (dummyImage != null)
		{
			// Destroy on a component removes only the SimpleSprite, not its GameObject.
			Destroy(dummyImage);
			dummyImage = null;
		}
		// Routes tap-area pointer events into the base class gesture logic; LoadIcon is tried
		// again here in case data was set earlier while no icon could be popped.
		tapArea.AddInputDelegate(DispatchInputDelegate);
		LoadIcon();
	}
	public void UpdateAttackTurn()
	{
		if (this.labelAT == null) { return; }
		if (monsterInfo == null) { return; }
		// Once the monster's HP is zero or below, the label and its blinking stop updating.
		if (monsterInfo.Hp <= 0) { return; }

		if(attackTurn != monsterInfo.AttackTurn)
		{
			// attackTurn moves one step per call toward monsterInfo.AttackTurn, and each step
			// rewrites the label and replays the AT animation, so a drop from 3 to 0 animates on
			// three calls in a row.
			if(attackTurn > monsterInfo.AttackTurn){attackTurn--;}else{attackTurn ++;}
			labelAT.Text = monsterInfo.AttackTurn.ToString();
			animAT.StartAnimation(AnimationObject.AttackTurn);
		}

		if(monsterInfo.AttackTurn <= 0)
		{
			// At zero or below, the label flips between red and white every 0.075 s; above zero, a
			// red label is set back to white once.
			fontColorTimer -= Time.deltaTime;
			if(fontColorTimer < 0f)
			{
				if(fontColorRed)
				{
					labelAT.Color = Color.white;
				}
				else
				{
					labelAT.Color = Color.red;
				}
				fontColorRed = ! fontColorRed;
				fontColorTimer = 0.075f;
			}
		}
		else
		{
			if(fontColorRed)
			{
				labelAT.Color = Color.white;
				fontColorRed = false;
			}
		}
	}
	protected override void OnTap()
	{
		if (MissionGlobal.MissionState == MissionGlobal.State.Play)
		{
			MissionGlobal.Controller.OnTapEnemyPanel(this);
		}
	}
	protected override void OnPress()
	{
		MissionGlobal.Controller.OnPressEnemyPanel(this);
	}
	protected override void OnRelease()
	{
		MissionGlobal.Controller.OnReleaseEnemyPanel(this);
	}
	private void LoadIcon()
	{
		// Needs an enabled mission, monster data and no existing icon; the icon's child named
		// Image supplies the sprite that StackBullet and SetMonsterInfo tint.
		if (MissionGlobal.IsEnable && monsterInfo != null && icon == null)
		{
			icon = MissionGlobal.Stage.ResourcePool.PopEnemyIcon(monsterInfo);
			UnityUtil.addChildGameObject(this.enemyIconWrap, this.icon.gameObject);
			image = this.icon.gameObject.transform.Find("Image").GetComponent<SimpleSprite>();
		}
	}

}
