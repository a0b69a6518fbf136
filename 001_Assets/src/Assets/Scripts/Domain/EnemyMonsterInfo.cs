using System.Collections.Generic;
using System.Text;

/// <summary>
/// 敵モンスター。
/// </summary>
public class EnemyMonsterInfo : AbstractMonsterInfo {

	/// <summary>
	/// 次回のみ設定する特別なAttackTurnMaxがある場合に記録しておく
	/// </summary>
	public int NextAttackTurnMax;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemyMonsterInfo(Dorbetor.PELRILIO.DragonFever.Protocol.MessageEnemyInfo info)
	{
		// 初期値設定してみる
		HpMax = 50;
		// HpMax 50 and AttackTurnMax 10 are overwritten below from info. DefensePoint 3,
		// AppearType 0 and Exp 0 keep these defaults.
		AttackTurnMax = 10;
		
		AttackPoint = 3;
		DefensePoint = 3;
		AppearType = 0;
		Exp = 0;
		DischargeInfo = null;
		MyInfo = info;

		// 個別のパラメータ上書き
		SetHPMax(info.Health);
		// The enemy starts at full HP, equal to info.Health.
		Hp = info.Health;
		SetAttackPoint(info.Attack);
		// The current turn count and its max both come from info.AttackTurn, so the first attack
		// waits a full interval.
		SetAttackTurn(info.AttackTurn);
		SetAttackTurnMax(info.AttackTurn);
		// HasEnemySkill and the name and description getters treat a null row as no skill.
		EnemySkill = DataTableUtility.GetEnemySkillData(info.EnemySkillId);
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemyMonsterInfo(int uid)
	{
		// This constructor sets only Uid. MyInfo stays null, so EnemySkillId and the two effect
		// getters must not be read on such an instance.
		Uid = uid;
	}

	/// <summary>
	/// HPの上限値
	/// </summary>
	public int HpMax{
		set; get;
	}
	/// <summary>
	/// HPの下限値
	/// </summary>
	public int HpMin{
		set; get;
	}
	/// <summary>
	/// 攻撃までの間隔の最大値
	/// </summary>
	public int AttackTurnMax{
		set; get;
	}
	/// <summary>
	/// 攻撃力
	/// </summary>
	public int AttackPoint{
		set; get;
	}
	/// <summary>
	/// 守備力
	/// </summary>
	public int DefensePoint{
		set; get;
	}
	/// <summary>
	/// 出現の仕方
	/// </summary>
	public int AppearType{
		set; get;
	}
	
	/// <summary>
	/// 経験値
	/// </summary>
	public int Exp{
		set; get;
	}
	
	///<summary>
	///攻撃によるHPの下限値
	///</summary>
	public int LimitDownHP{
		set; get;
	}
	
	/// <summary>
	/// ダメージ計算用の情報
	/// </summary>
	public List<DischargeInfo> DischargeInfo{
		get; set;
	}

	/// <summary>
	/// モンスターにスキルが設定されているかどうか
	/// </summary>
	/// <value><c>true</c> if has monster skill; otherwise, <c>false</c>.</value>
	public override bool HasEnemySkill {
		get { return EnemySkill != null; }
	}
	/// <summary>
	/// モンスターに設定されているスキルID
	/// </summary>
	/// <value>The monster skill identifier.</value>
	public override int EnemySkillId {
		// Read from MyInfo, not from EnemySkill, so the id is reported even when no skill row was
		// found.
		get { return MyInfo.EnemySkillId; }
	}
	/// <summary>
	/// モンスターに設定されているスキルの名前
	/// </summary>
	/// <value>The name of the monster skill.</value>
	public override string EnemySkillName {
		get { return HasEnemySkill ? EnemySkill.name : string.Empty; }
	}
	/// <summary>
	/// モンスターに設定されているスキルの説明
	/// </summary>
	/// <value>The monster skill desc.</value>
	public override string EnemySkillDesc {
		get { return HasEnemySkill ? EnemySkill.info_text : string.Empty; }
	}
	/// <summary>
	/// モンスターに設定されているスキルの効果１
	/// </summary>
	/// <value>The monster skill main effect.</value>
	public override int EnemySkillMainEffect {
		get { return MyInfo.EnemySkillMainEffect; }
	}
	/// <summary>
	/// モンスターに設定されているスキルの効果２(次の効果値の有無)
	/// </summary>
	/// <value>The monster skill sub effect.</value>
	public override int EnemySkillSubEffect {
		get { return MyInfo.EnemySkillSubEffect; }
	}

	/// <summary>
	/// モンスターの仕組み
	/// </summary>
	public Dorbetor.PELRILIO.DragonFever.Protocol.MessageEnemyInfo MyInfo
	{
		get; private set;
	}

	/// <summary>
	/// 敵のスキルの仕組み
	/// </summary>
	public DataEnemySkillRow EnemySkill
	{
		get; private set;
	}

	/// <summary>
	/// HPの最大値を取得
	/// </summary>
	/// <returns>The hpmax.</returns>
	public override int GetHPMax()
	{
		return HpMax;
	}

	/// <summary>
	/// HPの上限値を設定
	/// </summary>
	/// <param name="p">P.</param>
	public void SetHPMax(int p)
	{
		HpMax = p;
	}

	/// <summary>
	/// HPの最低値を取得
	/// </summary>
	/// <returns>The hpmin.</returns>
	public int GetHPMin()
	{
		return HpMin;
	}

	/// <summary>
	/// HPの最低値を設定
	/// </summary>
	/// <param name="p">P.</param>
	public void SetHPMin(int p)
	{
		HpMin = p;
	}

	/// <summary>
	/// HPを減らす
	/// </summary>
	/// <param name="p">P.</param>
	public override void MinusHP(int p)
	{
		base.MinusHP (p);

		// Whatever the base reduction leaves below HpMin is raised back to HpMin. With HpMin 1 the
		// enemy never drops under 1 HP. HpMin is 0 unless SetHPMin is called.
		if(GetHP() < GetHPMin())
		{
			SetHP(GetHPMin());
		}
	}

	/// <summary>
	/// 攻撃までの間隔の最大数を取得
	/// </summary>
	/// <returns>The attack turn max.</returns>
	public override int GetAttackTurnMax(){
		return AttackTurnMax;
	}

	/// <summary>
	/// 攻撃までの間隔の最大数を設定
	/// </summary>
	/// <param name="t">T.</param>
	public void SetAttackTurnMax(int t)
	{
		AttackTurnMax = t;
	}

	/// <summary>
	/// 攻撃力を取得
	/// </summary>
	/// <returns>The attack point.</returns>
	public override int GetAttackPoint()
	{
		return AttackPoint;
	}

	/// <summary>
	/// 攻撃力を設定
	/// </summary>
	/// <param name="p">P.</param>
	public void SetAttackPoint(int p)
	{
		AttackPoint = p;
	}

	/// <summary>
	/// 守備力を取得
	/// </summary>
	/// <returns>The defense point.</returns>
	public override int GetDefensePoint()
	{
		return DefensePoint;
	}
	
	/// <summary>
	/// 守備力を設定
	/// </summary>
	/// <param name="p">P.</param>
	public void SetDefensePoint(int p)
	{
		DefensePoint = p;
	}

	/// <summary>
	/// 出現方法を取得
	/// </summary>
	/// <returns>The apearance.</returns>
	public int GetApearance()
	{
		return AppearType;
	}

	/// <summary>
	/// 出現方法を設定
	/// </summary>
	/// <param name="a">The appearance type.</param>
	public void SetAppearance(int a)
	{
		AppearType = a;
	}

	/// <summary>
	/// 経験値を取得
	/// </summary>
	/// <returns>The exp.</returns>
	public int GetExp()
	{
		return Exp;
	}

	/// <summary>
	/// 経験値を設定
	/// </summary>
	/// <param name="e">The exp.</param>
	public void SetExp(int e)
	{
		Exp = e;
	}

	public void ResetDischargeInfo()
	{
		// The constructor sets this to null, so resetting is a no-op until a list is assigned.
		if(DischargeInfo == null)
		{
			return;
		}

		foreach(DischargeInfo di in DischargeInfo)
		{
			di.Used = false;
		}
	}

	public override void FullAttackTurn()
	{
		// One-shot override. With NextAttackTurnMax 3 and AttackTurnMax 10, the next refill gives
		// 3 and the one after gives 10. Zero or negative values fall through to the base refill.
		if (NextAttackTurnMax > 0) {
			SetAttackTurn(NextAttackTurnMax);
			NextAttackTurnMax = 0;	// 使い捨て
		} else {
			base.FullAttackTurn();
		}
	}
	
	/// <summary>
	/// Debug output only.
	/// </summary>
	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder ();
		sb.AppendFormat ("id:{0} hp:{1}/{2} atk:{3} aktturn:{4} def:{5} app:{6} exp:{7}", 
		                 Id, Hp, HpMax, AttackPoint, AttackTurn, DefensePoint, AppearType, Exp);
		return sb.ToString ();
	}
}
