/// <summary>
/// チュートリアルの進行
/// </summary>
public class TutorialManager
{
	/// <summary>
	/// バトルを行うステップ（TutorialLoadLevel がミッションを始める Step）
	/// </summary>
	public enum Type
	{
		BatteProc = 2,
		BossBatteProc = 4,
		SkillBatteProc = 9,
	}
}
