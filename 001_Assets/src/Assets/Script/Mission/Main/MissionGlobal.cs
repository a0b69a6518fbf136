/// <summary>
/// Static hub that every mission component uses to reach the others, the current MissionState and
/// the pause flag. MissionMain fills the subsystem references, and the asset loader fills
/// CacheManager. IsEnable is true only in the Initialize and Play states, and the message proxy and
/// the pause handling check it before they touch any subsystem. SetNull runs when the scene is
/// left. It calls Stage.OnDestroy before dropping the Stage reference, nulls the other references,
/// and resets Log while keeping the object, so Log must already exist when SetNull is called.
/// </summary>
public class MissionGlobal
{
	public enum State
	{
		WaitForLoadLevel,
		Initialize,
		Preloading,
		Play,
		SendLog,
		SendLogWait,
		Finalize,
		End,
	}

	public static MissionLog             Log;                             // ログ送信クラス
	public static MissionMain            Main;                            // クラスMissionMainのリファレンス
	public static CurrentMissionData     Mission;                         // クラスCurrentMissionDataのリファレンス
	public static StageComponents        Stage;                           // クラスStageのリファレンス
	public static MissionController      Controller;                      // クラスMissionControllerのリファレンス
	public static SkillManager           Skill;                           // クラスSkillManagerのリファレンス
	public static LeaderSkillManager     LeaderSkill;                     // クラスLeaderSkillManagerのリファレンス
	public static AttackController       Attack;                          // クラスAttackSystemのリファレンス
	public static EnemySkillManager      EnemySkill;                      // クラスEnemySkillManagerのリファレンス
	public static GimmickManager         Gimmick;                         // クラスGimmickManagerのリファレンス
	public static MissionAuditor         Auditor;

	public static SpecialRuleManager     SpecialRule;                     // クラスSpecialRuleManagerのリファレンス
	
	public static MissionAnalyzer        Analyzer;						  // クラスMissionAnalyzerのリファレンス

	public static State MissionState = State.WaitForLoadLevel; 

	public static bool IsPause = false;

	public static AssetCacheManager CacheManager;

	public static bool IsEnable { get { return MissionState == State.Initialize || MissionState == State.Play; } }
	
	public static void SetNull()
	{
		Main       = null;
		Mission    = null;
		if (Stage != null) Stage.OnDestroy();
		Stage      = null;
		Controller = null;
		Skill      = null;
		LeaderSkill      = null;
		Attack     = null;
		EnemySkill = null;
		Gimmick    = null;
		SpecialRule       = null;
		Auditor    = null;
		CacheManager = null;
		Log.Reset();
	}
}
