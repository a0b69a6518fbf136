/*
 * Turns stored team and formation uid lists into MonsterTeamInfo objects. Team indexes above 0
 * read Observer.Instance.MonsterTeam, and index 0 reads MessageCacheData.MyFormation. Ids above
 * 1000 are looked up among the player's monsters. Lower ids either fill a helper slot or are
 * skipped, depending on the method, and each monster's slot position is kept as BattlePos.
 */
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// Player my team info.
/// </summary>
public class PlayerMyTeamInfo {
	
	/// <summary>
	/// Initializes a new instance of the <see cref="PlayerMyTeamInfo"/> class.
	/// </summary>
	public PlayerMyTeamInfo() {
	}
	
	/// <summary>
	/// Creates a team
	/// </summary>
	/// <returns>The team.</returns>
	private MonsterTeamInfo CreateMyTeam(long leaderUid,List<long> teamUidList) 
	{
		// Ids of 1000 or below are skipped but still take a slot: [5001, 1, 5002] gives BattlePos
		// 0 and 2. An id above 1000 that is not a key throws. The leader gets Leader = true, but
		// Leader is not cleared on the other monsters here.
		PlayerData playerData	= PlayerDataUtility.PlayerData;
		MonsterTeamInfo ret		= new MonsterTeamInfo();
		int slot = 0;
		
		foreach (long teamUid in teamUidList ) 
		{
			if (teamUid > 1000)	// 非ヘルパーの場合
			{
				MonsterInfo monsterInfo = playerData.PlayerMyMonster.MyMonsterInfoList[teamUid];
				monsterInfo.BattlePos = slot;
				
				ret.AddMonster(monsterInfo);
			}
			slot++;
		}

		if( playerData.PlayerMyMonster.MyMonsterInfoList.ContainsKey( leaderUid ) )
		{
			playerData.PlayerMyMonster.MyMonsterInfoList[leaderUid].Leader = true;
		}

		return ret;
	}

	/// <summary>
	/// Gets my team with the team index.
	/// </summary>
	/// <returns>The my team.</returns>
	/// <param name="teamIndex">Team index.0はFormation.</param>
	public GenericPair<long,MonsterTeamInfo> GetMyTeam(int teamIndex,bool referResponse)
	{
		// With referResponse, index 0 reads the cached formation and other indexes read the
		// Observer teams. Without it, every index, 0 included, reads the Observer teams. The
		// leader uid is returned alongside the team.
		List<long> uidList = new List<long>();		
		long leader = 0;
		if (referResponse) 
		{
			if (teamIndex > 0) //チームはTeam情報参照
			{
				leader = Observer.Instance.MonsterTeam.Data[teamIndex].A;
				uidList.AddRange(Observer.Instance.MonsterTeam.Data[teamIndex].B);
			}
			else //FormationはGetMonsters参照
			{
				leader = MessageCacheData.MyFormation.Leader;
				uidList.AddRange(MessageCacheData.MyFormation.Formations);
			}		
		}
		else
		{
			leader = Observer.Instance.MonsterTeam.Data[teamIndex].A;
			uidList.AddRange( Observer.Instance.MonsterTeam.Data[teamIndex].B );
		}

		MonsterTeamInfo ret = CreateMyTeam(leader,uidList);
		return new GenericPair<long, MonsterTeamInfo>( leader, ret );
	}

	/// <summary>
	/// Returns the leader and uid list without building MonsterInfo objects.
	/// </summary>
	private GenericPair<long,List<long>> GetFormations(int teamIndex)
	{
		List<long> uidList = new List<long>();
		long leader = 0;
		if (teamIndex > 0) //チームはTeam情報参照
		{
			leader = Observer.Instance.MonsterTeam.Data[teamIndex].A;
			uidList.AddRange(Observer.Instance.MonsterTeam.Data[teamIndex].B);
		}
		else //FormationはGetMonsters参照
		{
			leader = MessageCacheData.MyFormation.Leader;
			uidList.AddRange(MessageCacheData.MyFormation.Formations);
		}

		return new GenericPair<long, List<long>>( leader, uidList );
	}	

	/// <summary>
	/// Returns the same lists as GetFormations, with each uid equal to 1 replaced by the helper:
	/// [5001, 1] with helper 777 becomes [5001, 777].
	/// </summary>
	public GenericPair<long,List<long>> GetFormationsWithHelper(int teamIndex,long helperMonsterUid)
	{
		List<long> uidList = new List<long>();
		long leader = 0;
		if (teamIndex > 0) // チームはTeam情報参照
		{
			leader = Observer.Instance.MonsterTeam.Data[teamIndex].A;
			uidList.AddRange(Observer.Instance.MonsterTeam.Data[teamIndex].B);
		}
		else // FormationはGetMonsters参照
		{
			leader = MessageCacheData.MyFormation.Leader;
			uidList.AddRange(MessageCacheData.MyFormation.Formations);
		}

		for( int index=0; index<uidList.Count; ++index)
		{
			if( 1 == uidList[index] )
			{
				uidList[index] = helperMonsterUid;
			}	
		}

		return new GenericPair<long, List<long>>( leader, uidList );
	}

	//ヘルパー対応を優先して、白紙には戻さない
	public MonsterTeamInfo GetMyTeamWithHelper(int teamIndex)
	{
		// Unlike CreateMyTeam, ids of 1000 or below become a helper monster. Leader is set on
		// every own monster and is true only for the leader.
		PlayerData playerData	= PlayerDataUtility.PlayerData;
		GenericPair<long,List<long>> uids = GetFormations( teamIndex );
		MonsterTeamInfo ret		= new MonsterTeamInfo();

		int slot = 0;
		
		foreach (long uid in uids.B ) 
		{
			if (uid > 1000) // 非ヘルパー
			{
				MonsterInfo monsterInfo = playerData.PlayerMyMonster.MyMonsterInfoList[uid];
				monsterInfo.ClearMenuFlags();
				monsterInfo.BattlePos	= slot;
				monsterInfo.Leader		= (uid == uids.A);
				ret.AddMonster(monsterInfo);
			}
			else // ヘルパー
			{
				// If there is no cached helper, a fixed default monster is built so the slot is
				// filled either way.
				MessageHelperInfo helper = MessageCacheData.Helper;
				MonsterInfo monsterInfo;

				if( null != helper )
				{
					monsterInfo = new MonsterInfo(helper.Monster);
					monsterInfo.IsFriend = helper.IsFriend == 1;
				}
				else
				{
					monsterInfo = new MonsterInfo(new MessageMonsterInfo( 20000, 3004, 1, 0, 20, 0, 0, 0, 0 ));
				}
				// The helper is refreshed, set to full HP and marked as a helper before it is
				// placed.
				monsterInfo.Update();
				monsterInfo.FullHP();	
				monsterInfo.SetHelper();
				monsterInfo.BattlePos	= slot;
				ret.AddMonster(monsterInfo);
			}
			slot++;
		}
		
		return ret;
	}	
}
