/// <summary>
/// One UFO appearance: its 1-based round, move animation id, the skill id and level granted on a
/// break, and whether it has already run.
/// </summary>
public class UFOGimmickParam
{
	public int RoundNo;

	public int AnimationId;

	public int SkillId;

	public int SkillLevel;

	public bool IsStarted;

	public UFOGimmickParam(int RoundNo, int AnimationId, int SkillId, int SkillLevel)
	{
		this.RoundNo = RoundNo;
		this.AnimationId = AnimationId;
		this.SkillId = SkillId;
		this.SkillLevel = SkillLevel;
	}
}
