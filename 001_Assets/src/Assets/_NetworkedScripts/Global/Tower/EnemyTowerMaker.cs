/// <summary>
/// Single tower that stays standing only while the enemy skill with the id it was given is enabled;
/// its wait hooks do nothing.
/// </summary>
public class EnemyTowerMaker : global::AbstractSingleTowerMaker
{
	public int OwnerEnemySkillId;
	public EnemyTowerMaker(global::UnityEngine.Vector3 pos, int OwnerEnemySkillId)
	{
		this.startPos = new global::UnityEngine.Vector3(pos.x, pos.y - 0.22f, pos.z);
		this.OwnerEnemySkillId = OwnerEnemySkillId;
	}
	public override void OnStartWaitTower()
	{
	}
	public override void OnWaitTower()
	{
	}
	public override bool CheckBreakTower()
	{
		return !MissionGlobal.EnemySkill.HasEnableSkill(this.OwnerEnemySkillId);
	}
}
