/// <summary>
/// ステージに落ちるオブジェクトの種類（DropObjectPool が種類ごとにプールする）
/// </summary>
public enum DropObjectType
{
	None,
	CoinSilver,
	CoinSilverBig,
	CoinSilverSmall,
	CoinSilverGiga,
	CoinGold,
	CoinGreen,
	CoinPurple,
	CoinPvp,
	SphereBlue,
	SphereRed,
	ChanceBox,
	SkillBox,
	Bomb,
	BombHalfHP,
	ConfusionBomb,
	PoisonBomb,
	PoisonBombBig,
	SleepBomb,
}
