/// <summary>
/// Holds the integer id of each enemy skill kind as a compile-time constant, numbered one after
/// another from 101 to 147. The ids are compared with a skill's SkillId across the enemy skill
/// classes and EnemySkillManager, and they are passed to EnemySkillFactory.Create when a skill is
/// registered. Because they are const, they can serve as switch case labels, as in the manager's
/// grouped force-cancel methods. The class holds no state, and its empty constructor is never
/// needed to read the values.
/// </summary>
public class EnemySkillId {
	public const int AllFlare = 101;
	public const int AllAqua = 102;
	public const int AllTree = 103;
	public const int AllDark = 104;
	public const int AllLight = 105;
	public const int Poison = 106;
	public const int HighPoison = 107;
	public const int Confusion = 108;
	public const int Eject = 109;
	public const int SuicideBomb = 110;
	public const int TimerBomb = 111;
	public const int PowerDown = 112;
	public const int PowerUp = 113;
	public const int LockOnLimit = 114;
	public const int SkillCancel = 115;
	public const int PowerUpOnDamaged = 116;
	public const int Delay = 117;
	public const int GoldThief = 118;
	public const int NoCoin = 119;
	public const int PowerUpBoth = 120;
	public const int PowerZeroAttribute = 121;
	public const int Chameleon = 122;
	public const int Bomber = 123;
	public const int Revive = 124;
	public const int TimerHeal = 125;
	public const int Sleep = 126;
	public const int SmallSilver = 127;
	public const int CoinTowerLR = 128;
	public const int AttackSpeedUp = 129;
	public const int OneForAll = 130;
	public const int Shuffle = 131;
	public const int PowerZeroOther = 132;
	public const int StopCritical = 133;
	public const int CureCoinWeak = 134;
	public const int ComboLimit = 135;
	public const int GoldThiefHigh = 136;
	public const int DisableLeaderSkill = 137;
	public const int Blind = 138;
	public const int ShortPusher = 139;
	public const int BomberHalfDeath = 140;
	public const int FallAT = 141;
	public const int SideAttacker = 142;
	public const int LowComboBlock = 143;
	public const int PusherShake = 144;
	public const int PoisonBlind = 145;
	public const int AttackForHeal = 146;
	public const int DamageLimit = 147;
	
	public EnemySkillId() {
	}
}
