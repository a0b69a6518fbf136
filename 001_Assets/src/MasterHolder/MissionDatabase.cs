/*
 * Builds enemy monster models from server enemy data. Each model gets a uid from a counter that
 * Setup resets to 1, is linked to its master monster info by MonsterId, and receives its own new
 * list of discharge entries converted from the message.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionDatabase
{
	// 生成するたびにIDを作る
	private long enemyMonsterUid = 1;

	public void Setup()
	{
		enemyMonsterUid = 1;
	}

	public EnemyMonsterInfo CreateEnemyMonsterInfo(MessageEnemyInfo info)
	{
        Dictionary<int, MasterMonsterInfo> masterMonsterInfoList = DataTableUtility.masterMonsterInfoList;
        EnemyMonsterInfo enemyMonsterInfo = new EnemyMonsterInfo(info);
		enemyMonsterInfo.Uid = enemyMonsterUid++;
		// A MonsterId missing from the master map throws KeyNotFoundException here.
		enemyMonsterInfo.SetMaster(masterMonsterInfoList[info.MonsterId]);
		List<DischargeInfo> dischargeInfoList = new List<DischargeInfo>();
		foreach(MessageDischargeInfo current in info.Dischargies)
		{
			dischargeInfoList.Add(new DischargeInfo(current));
		}
		
		enemyMonsterInfo.DischargeInfo = dischargeInfoList;
	
		return enemyMonsterInfo;
	}
}
