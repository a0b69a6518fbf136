/// <summary>
/// Holds one queued coin request: the target tower, the coin type and the count, which
/// CoinTowerManager stores and replays later.
/// </summary>
internal class AddCoinInfo
{
	public global::CoinTowerMaker Tower;
	public global::DropObjectType CoinType;
	public int number;
	public AddCoinInfo(global::CoinTowerMaker tower, global::DropObjectType coin, int num)
	{
		this.Tower = tower;
		this.CoinType = coin;
		this.number = num;
	}
}
