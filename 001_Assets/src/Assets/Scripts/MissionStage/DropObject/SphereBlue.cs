/**
 * ドロップオブジェクト 複数球
 */
public class SphereBlue : AbstractDropObject 
{

	/// <summary>
	/// Returns SphereBlue, which DropObjectPool pools in blues and SetPause wakes on resume when
	/// above y = 1.
	/// </summary>
	public override DropObjectType GetDropObjectType()
	{
		return DropObjectType.SphereBlue;
	}

	/** 出現効果音ID */
	public override int GetSEIdDrop() { return 2; }
	/** 回収効果音ID */
	public override int GetSEIdCollect() { return 11; }
}
