/// <summary>
/// EffectObjectPool がプールするエフェクトの種類
/// </summary>
public enum EffectObjectType
{
	Counter,
	JumpCounter,
	MonsterBullet,
	EnemyBullet,
	Locus,
	FlameDamage01,
	FlameDamage02,
	GreenDamage01,
	GreenDamage02,
	WaterDamage01,
	WaterDamage02,
	DarkDamage01,
	DarkDamage02,
	LightDamage01,
	LightDamage02,
	NoDamage01,
	NoDamage02,
	PoisonDamage01,
	SleepDamage01,
	ConfusionDamage01,
	Flush,
	AttackMyMonster,
	EnemyStartAttack,
}

/// <summary>
/// 弾エフェクトの大きさ
/// </summary>
public enum EffectScale
{
	Normal,
	Big,
	Small,
}
