/// <summary>
/// 攻撃シーケンスの状態
/// </summary>
public enum AttackState
{
	MoveOneStep,
	MoveNearEnemy,
	FlushEnemy,
	VibeEnemy,
	ShowDamageCount,
	MinusDamage,
	BarrierBump,
	HidePanel,
	WaitNext,
	Finalize,
	End,
}
