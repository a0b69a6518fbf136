/*
 * Base model for one monster in play. Most read-only properties forward to the master data set by
 * SetMaster, while hp, attackTurn and skillNum hold battle state. The Minus methods floor these at
 * zero, and the Plus methods and the Hp setter cap at GetHPMax or GetSkillNumMax. Master-backed
 * properties dereference master, so SetMaster must run before they are read. Subclasses supply max
 * HP, attack, defense and the attack turn maximum, and may override the leader and enemy skill
 * properties.
 */
using UnityEngine;

public abstract class AbstractMonsterInfo : AbstractBasicGameParam {
    public int AttackTurnExtend;
	/// <summary>
	/// Added to the master skill usage in GetSkillNumMax. It may be negative, and the resulting
	/// total is still raised to at least 1.
	/// </summary>
	public int SkillNumExtend;

	public long Uid { get; set; }

	public int Id {
		get { return master.Id; }
	}

	public int Attribute {
		get { return master.Attribute; }
	}

	public int Rarity {
		get { return master.Rarity; }
	}

	public int Species {
		get { return master.Species; }
	}
	
	public int GrowType {
		get { return master.GrowType; }
	}

	public int BookId {
		get { return master.BookId; }
	}

	public int Cost {
		get { return master.Cost; }
	}

	public int Hp {
		get { return hp; }
		// Unlike SetHP, this setter also floors at 0, so Hp = -5 stores 0.
		set { hp = Mathf.Clamp(value, 0, GetHPMax()); }
	}

	public int DefaultAttackTurn {
		get { return master.AttackTurn; }
	}

	public int AttackTurn {
		get { return attackTurn; }
		set { attackTurn = value; }
	}

	public int Compsit {
		get { return master.RawData.compsit; }
	}

	public int Dispose {
		get { return master.RawData.dispose; }
	}

	protected int hp;

	// 攻撃できる可能な回数
	protected int attackTurn = 10;

	// スキルが発動できる可能な回数
	protected int skillNum;

	public string ImageFile {
		get { return master.ImageFile; }
	}

	public string IconFile {
		get { return master.IconFile; }
	}

	public string AppearanceAnimFile {
		get { return master.AppearanceAnimFile; }
	}

	public int IconNo {
		get { return master.IconNo; }
	}

	/// <summary>
	/// スキルボールの名称
	/// </summary>
	public string SkillBallName
	{ get { return master.RawData.name_skillball; } }

	/// <summary>
	/// スキルID
	/// </summary>
	public int SkillId
	{ get { return master.RawSkillData.id; } }

	/// <summary>
	/// スキル名
	/// </summary>
	public string SkillName
	{ get { return StaticMessage.GetMessage(master.RawSkillData.name_ja); } }

	/// <summary>
	/// スキル説明
	/// </summary>
	public string SkillDesc
	{ get { return StaticMessage.GetMessage(master.RawSkillData.info_text); } }

	/// <summary>
	/// スキル説明短縮
	/// </summary>
	public string SkillShortDesc
	{ get { return StaticMessage.GetMessage(master.RawSkillData.info_mission); } }

	/// <summary>
	/// スキルランク
	/// </summary>
	public int SkillRank
	{ get { return master.RawSkillData.rank; } }

	/// <summary>
	/// 効果持続秒数
	/// </summary>
	public int SkillExecTime
	{ get { return master.RawSkillData.exec_time; } }

	/// <summary>
	/// 効果
	/// </summary>
	public int SkillEffect
	{ get { return master.RawSkillData.effect; } }

	/// <summary>
	/// レベルタイプ
	/// </summary>
	public int SkillLevelUp
	{ get { return master.RawSkillData.levelup; } }

	/// <summary>
	/// レベルアップ対象ID
	/// </summary>
	public int SkillLevelUpTarget
	{ get { return master.RawSkillData.levelup_target; } }

	public int SkillUseNum
	{
		get { return master.RawData.skill_usage; }
	}

	/// <summary>
	/// リーダースキルを使用する敵か
	/// </summary>
	public virtual bool HasLeaderSkill
	{
		// The base returns no leader skill, and the leader and enemy skill properties that follow
		// default to 0 or empty until a subclass overrides them.
		get { return false; }
	}

	/// <summary>
	/// リーダースキルID
	/// </summary>
	public virtual int LeaderSkillId
	{
		get { return 0; }
	}

	/// <summary>
	/// リーダースキル名
	/// </summary>
	public virtual string LeaderSkillName
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// リーダースキル概要
	/// </summary>
	public virtual string LeaderSkillDesc
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// リーダースキル短縮説明
	/// </summary>
	public virtual string LeaderSkillShortDesc
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// リーダースキル
	/// </summary>
	public virtual int LeaderSkillEffect
	{
		get { return 0; }
	}

	/// <summary>
	/// 位置スキルを使用する敵か
	/// </summary>
	public virtual bool HasEnemySkill
	{
		get { return false; }
	}

	/// <summary>
	/// 位置スキルID
	/// </summary>
	public virtual int EnemySkillId
	{
		get { return 0; }
	}

	/// <summary>
	/// 位置スキル名
	/// </summary>
	public virtual string EnemySkillName
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// 位置スキル概要
	/// </summary>
	public virtual string EnemySkillDesc
	{
		get { return string.Empty; }
	}
	
	/// <summary>
	/// 位置スキル主効果
	/// </summary>
	public virtual int EnemySkillMainEffect
	{
		get { return 0; }
	}

	/// <summary>
	/// 特殊条件を満たす場合に発動する位置スキル効果
	/// </summary>
	public virtual int EnemySkillSubEffect
	{
		get { return 0; }
	}

	/// <summary>
	/// マスターデータ
	/// </summary>
	protected MasterMonsterInfo master;

	public MasterMonsterInfo GetMaster()
	{
		return master;
	}

	/// <summary>
	/// Must be called before any master-backed property is read.
	/// </summary>
	public void SetMaster(MasterMonsterInfo master)
	{
		this.master = master;
	}

	public override int GetHP()
	{
		return hp;
	}

	/// <summary>
	/// Caps at GetHPMax but does not floor, so a negative value is stored as given.
	/// </summary>
	public void SetHP(int p)
	{
		hp = p;

		// オーバーしてしまたら強制に戻す
		if(hp > GetHPMax()) hp = GetHPMax();
	}

	/// <summary>
	/// Floors at 0, so subtracting 30 from an hp of 20 leaves 0.
	/// </summary>
	public virtual void MinusHP(int p)
	{
		hp -= p;
		if(hp < 0)
		{
			hp = 0;
		}
	}

	/// <summary>
	/// Caps at GetHPMax; with a max of 100, an hp of 90 plus 25 gives 100.
	/// </summary>
	public void PlusHP(int p)
	{
		hp += p;

		// 最大超えた。
		if(hp > GetHPMax())
		{
			hp = GetHPMax();
		}
	}
	
	public override void FullHP()
	{
		hp = GetHPMax();
	}

	public int GetAttackTurn()
	{
		return attackTurn;
	}

	public void SetAttackTurn(int t)
	{
		attackTurn = t;
	}

	/// <summary>
	/// Subclasses define the attack turn ceiling that FullAttackTurn refills to.
	/// </summary>
	public abstract int GetAttackTurnMax();
	
	// 回数マックスに戻す
	public virtual void FullAttackTurn()
	{
		SetAttackTurn(this.GetAttackTurnMax());
	}
	
	// N消化する
	public void MinusAtackTurn(int i)
	{
		// Floors at 0; with 2 turns left, consuming 3 leaves 0.
		attackTurn -= i;
		
		if(attackTurn < 0)
		{
			attackTurn = 0;
		}

	}

	public int GetSkillNumMax()
	{
		// Example: SkillUsage 2 with SkillNumExtend 1 gives 3. Without master data the base is 1,
		// so an extend of -1 gives 0, which the check below raises to 1.
		int max = 1;

		if(master != null)
		{
			// マスターデータのオブジェクトはスキル発動できる総回数
			max = master.SkillUsage + this.SkillNumExtend;
		}else{
			max += this.SkillNumExtend;
		}

		// 初期値攻撃リーダーとかしたらスキル無効になる可能性があるので
		// 1は確保する
		if(max > 0) return max;

		// 1にして
		return 1;
	}
	
	public int GetSkillNum()
	{
		return skillNum;
	}
	
	public void FullSkillNum()
	{
		skillNum = GetSkillNumMax();
	}
	
	public void MinusSkillNum(int i)
	{
		skillNum -= i;
		
		if(skillNum <= 0)
		{
			skillNum = 0;
		}
	}

	public void PlusSkillNum(int i)
	{
		skillNum += i;
		
		// The maximum is recomputed on each call, so a changed SkillNumExtend moves the cap at
		// once.
		if(GetSkillNumMax() < skillNum)
		{
			skillNum = GetSkillNumMax();
		}
	}


	public void SetSkillNum(int n)
	{
		// Stores n without clamping; the team's ClearSkillNum uses this to set 0.
		skillNum = n;
	}
}
