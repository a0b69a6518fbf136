/*
 * Turns a round's enemy list into an EnemyTeamInfo, creating each enemy through the shared mission
 * database in list order, so each enemy takes the next uid.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionDataCreator
{
	public static EnemyTeamInfo GetEnemyMonsterInfo(MessageRoundInfo round)
	{
        EnemyTeamInfo enemyInfo = new EnemyTeamInfo();
        MissionDatabase missionDatabase = GameDataUtility.GetMissionDatabase();
		foreach(MessageEnemyInfo currentEnemy in round.Enemies)
		{
			enemyInfo.AddMonster(missionDatabase.CreateEnemyMonsterInfo(currentEnemy));
		}
		
		return enemyInfo;
	}
}
