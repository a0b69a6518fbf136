/**
 * ドロップオブジェクト スキルボックス
 */
public class SkillBox : AbstractDropObject 
{

	/// <summary>
	/// Returns SkillBox, so DropObjectPool keeps it in the skills stack, which Init pre-fills with
	/// ten instances.
	/// </summary>
	public override DropObjectType GetDropObjectType()
	{
		return DropObjectType.SkillBox;
	}

	/** 出現効果音ID */
	public override int GetSEIdDrop() { return 2; }
	/** 回収効果音ID */
	public override int GetSEIdCollect() { return 3; }
}
