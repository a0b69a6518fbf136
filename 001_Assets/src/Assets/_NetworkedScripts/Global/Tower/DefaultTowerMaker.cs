/// <summary>
/// Single tower that breaks once a 2-second wait, reset at each wait start and reduced by frame
/// time, has run out.
/// </summary>
public class DefaultTowerMaker : global::AbstractSingleTowerMaker
{
	public const float KinematicWait = 2f;
	public float TimerWait = 2f;
	public DefaultTowerMaker(global::UnityEngine.Vector3 pos)
	{
		this.startPos = new global::UnityEngine.Vector3(pos.x, pos.y - 0.22f, pos.z);
	}
	public override void OnStartWaitTower()
	{
		this.TimerWait = 2f;
	}
	public override void OnWaitTower()
	{
		this.TimerWait -= global::UnityEngine.Time.deltaTime;
	}
	public override bool CheckBreakTower()
	{
		return this.TimerWait <= 0f;
	}
}
