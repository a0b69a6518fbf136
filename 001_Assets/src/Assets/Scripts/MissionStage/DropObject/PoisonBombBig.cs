/**
 * ボム　ポイズン(BIG)
 */
public class PoisonBombBig : AbstractDropObject 
{
	
	public int Damage;
	public int Range;

	/// <summary>
	/// Returns PoisonBombBig, so DropObjectPool keeps released instances in poisonBigs, apart from
	/// the regular poison bombs.
	/// </summary>
	public override DropObjectType GetDropObjectType()
	{
		return DropObjectType.PoisonBombBig;
	}

	/** 出現効果音ID */
	public override int GetSEIdDrop() { return 2; }
	/** 回収効果音ID */
	public override int GetSEIdCollect() { return 26; }
}
