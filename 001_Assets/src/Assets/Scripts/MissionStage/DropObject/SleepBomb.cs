/**
 * ボム　ねむり
 */
public class SleepBomb : AbstractDropObject 
{
	
	public float SleepTime;

	/// <summary>
	/// Returns SleepBomb, so DropObjectPool pools it in sleeps; Init creates one only when
	/// Analyzer.BombSleep is set.
	/// </summary>
	public override DropObjectType GetDropObjectType()
	{
		return DropObjectType.SleepBomb;
	}

	/** 出現効果音ID */
	public override int GetSEIdDrop() { return 2; }
	/** 回収効果音ID */
	public override int GetSEIdCollect() { return 26; }
}
