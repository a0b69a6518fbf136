/**
 * ドロップオブジェクト 複数球RED用
 */
public class SphereRed : AbstractDropObject 
{

	/// <summary>
	/// Returns SphereRed, which DropObjectPool pools in reds and SetPause wakes on resume when
	/// above y = 1.
	/// </summary>
	public override DropObjectType GetDropObjectType()
	{
		return DropObjectType.SphereRed;
	}

	/** 出現効果音ID */
	public override int GetSEIdDrop() { return 2; }
	/** 回収効果音ID */
	public override int GetSEIdCollect() { return 11; }
}
