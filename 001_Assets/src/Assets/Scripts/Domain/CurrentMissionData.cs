/*
 * Holds the state of the mission being played on a scene object. SetupBeforeMission stores the
 * mission, the player's team and a fresh result. It then builds one enemy team per round in round
 * order and clears the tutorial and chance-box flags. Every per-round accessor indexes by
 * CurrentRoundId, so that id must stay within the round list after setup. Revival medicine and
 * rainbow coin counts are read live from the player parameters and are not stored here.
 */
using UnityEngine;

using System.Collections.Generic;


/// <summary>
/// ミッションに必要なデータをまとめたもの(staticクラスかデータベースに持たせちゃうと下記タイミングで残っちゃうので)
///  ・ミッションに入る(ミッションのダウンロードが始まるタイミングで、前のミッションのデータが残ってると中途半端に出ちゃうので)
///  ・ミッションの情報を残しながら、別のミッションを読みたい時。
/// </summary>
public class CurrentMissionData : MonoBehaviour
{
	public MissionInfo MissionInfo
	{
		get; private set;
	}
	public MissionResultInfo Result
	{
		get; private set;
	}
	public MonsterTeamInfo MyMonsterTeam
	{
		get; private set;
	}

	public int RevivalMedicine{
		get{
			return PlayerDataUtility.PlayerParameter.RevivalMedicine;
		}
	}

	public int RainbowCoin{
		get{
			return PlayerDataUtility.PlayerParameter.RainbowCoin;
		}
	}

	public List<EnemyTeamInfo> EnemyList
	{
		get; private set;
	}

	public int CurrentRoundId{
		get;set;
	}
	
	public EnemyTeamInfo CurrentEnemies{
		get{
			// EnemyList is built in the same order as RoundInfoList, so one id selects the
			// matching round's enemies in both lists.
			return EnemyList[CurrentRoundId];
		}
	}

	public Dorbetor.PELRILIO.DragonFever.Protocol.MessageRoundInfo CurrentRound{
		get{
			return MissionInfo.RoundInfoList[CurrentRoundId];
		}
	}

	public int TotalRoundNum{
		get{
			return MissionInfo.RoundInfoList.Count;
		}
	}

	public bool IsFinalRound() {
		// With 3 rounds, ids 0 and 1 give false and id 2 gives true. An id past the end also
		// counts as final, and an empty round list makes every id final.
		if(CurrentRoundId >= TotalRoundNum-1){
			return true;
		}
		return false;
	}

	/// <summary>
	/// ルーレット出したタイミング
	/// </summary>
	public bool DroppedChanceBox{
		get; set;
	}

	/// <summary>
	/// チュートリアルシーケンス情報
	/// </summary>
	public TutorialSeqInfo TutorialSeqInfo{
		get;private set;
	}

	/// <summary>
	/// チュートリアルシーケンスをもとに、チュートリアルおかれてるかどうか
	/// </summary>
	public bool IsTutorialOn
	{
		get{
			return TutorialSeqInfo.Enabled;
		}
	}

    public CurrentMissionData()
	{
		this.TutorialSeqInfo = new TutorialSeqInfo();

	}

	// ミッションに入る前に呼ばれる
	public void SetupBeforeMission(MissionInfo mission, MonsterTeamInfo team){
		SetupBeforeMission (mission, team, 0);
	}

	// ミッションに入る前に呼ばれる
	public void SetupBeforeMission(MissionInfo mission, MonsterTeamInfo team, int startRoundNo){
		DebugStopWatch.watch.StartWatch("Mission Load TotalTime");

		this.MissionInfo = mission;
		this.MyMonsterTeam = team;
		this.Result = new MissionResultInfo ();
		CurrentRoundId = startRoundNo;
		this.TutorialSeqInfo.Enabled = false;


		EnemyList = new List<EnemyTeamInfo>();
		foreach(var round in MissionInfo.RoundInfoList){
			EnemyTeamInfo enemies = MissionDataCreator.GetEnemyMonsterInfo(round);
			EnemyList.Add( enemies );
		}

		//チャンスボックス出したかどうか
		DroppedChanceBox = false;
	}

}
