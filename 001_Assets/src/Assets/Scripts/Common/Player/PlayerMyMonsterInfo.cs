/*
 * Holds the player's monsters keyed by id and builds filtered lists from them for menus. While
 * building a list it clears menu flags and sets team membership on the stored MonsterInfo entries.
 * Membership comes from IsTeamMember, which checks the Observer teams, the PvP teams and the
 * cached formation at the time of the call. The experience and coin previews read the same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PlayerMyMonsterInfo
{
	public PlayerMyMonsterInfo()
	{
		MyMonsterInfoList = new Dictionary<long, MonsterInfo>();
	}

	public Dictionary<long, MonsterInfo> MyMonsterInfoList { get; private set; }

	/// <summary>
	/// Each call changes the stored entries: menu flags are cleared and TeamMember is recomputed,
	/// so any earlier menu selections are lost.
	/// </summary>
	public List<MonsterInfo> AllMember
	{
		get
		{
			List<MonsterInfo> ret = new List<MonsterInfo>();
			foreach (long key in MyMonsterInfoList.Keys) 
			{
				MyMonsterInfoList[key].ClearMenuFlags();
				MyMonsterInfoList[key].TeamMember = IsTeamMember(key);
				ret.Add(MyMonsterInfoList[key]);
			}
			return ret;
		}
	}

	/// <summary>
	/// Returns only monsters that have evolution data.
	/// </summary>
	public List<MonsterInfo> MemberEvolutionBase
	{
		get
		{
			List<MonsterInfo> ret = new List<MonsterInfo>();
			foreach (long key in MyMonsterInfoList.Keys) 
			{
				if (DataTableUtility.ExistsEvolutionData(MyMonsterInfoList[key].Id)) 
				{
					MyMonsterInfoList[key].ClearMenuFlags();
					MyMonsterInfoList[key].TeamMember = IsTeamMember(key);
					ret.Add(MyMonsterInfoList[key]);
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// Leaves out monsters found in any team, any PvP team or the formation.
	/// </summary>
	public List<MonsterInfo> EvolutionMaterials
	{
		get
		{
			List<MonsterInfo> ret = new List<MonsterInfo>();
			foreach( long key in MyMonsterInfoList.Keys)
			{
				if( !IsTeamMember(key) )
				{
					MyMonsterInfoList[key].ClearMenuFlags();
					ret.Add( MyMonsterInfoList[key] );
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// Replaces the whole collection with the server list. A duplicate id in the response throws
	/// from Dictionary.Add.
	/// </summary>
	public void Create(MessageGetMonstersResponse response)
	{
		MyMonsterInfoList.Clear();
		foreach (MessageMonsterInfo monster in response.Monsters)
		{
			MonsterInfo info = new MonsterInfo(monster);
			info.Update();

			MyMonsterInfoList.Add(monster.Id, info);
		}
	}

	/// <summary>
	/// Returns monsters whose id is not in exclusiveMember; keys are read as int here.
	/// </summary>
	public List<MonsterInfo> GetMonsterList(int[] exclusiveMember)
	{
		List<MonsterInfo> retVal = new List<MonsterInfo>();
		foreach (int key in MyMonsterInfoList.Keys)
		{
			if( Array.IndexOf<int>( exclusiveMember,key) < 0 )
			{
				retVal.Add(MyMonsterInfoList[key]);
			}
		}
		return retVal;
	}

	public List<MonsterInfo> GetMonsterList(List<long> exclusiveMember)
	{
		return GetMonsterList(exclusiveMember, false);
	}

	/// <summary>
	/// When clearFlags is set, menu flags are reset only on the monsters returned.
	/// </summary>
	public List<MonsterInfo> GetMonsterList(List<long> exclusiveMember, bool clearFlags)
	{
		List<MonsterInfo> retVal = new List<MonsterInfo>();

		foreach (int key in MyMonsterInfoList.Keys)
		{
			if (exclusiveMember.Contains(key) == false)
			{
				if (clearFlags) 
				{
					MyMonsterInfoList[key].ClearMenuFlags();
				}

				retVal.Add(MyMonsterInfoList[key]);
			}
		}
		return retVal;
	}

	public void Remove(List<int> ids)
	{
		foreach(int id in ids)
		{
			MyMonsterInfoList.Remove(id);
		}
	}

	/// <summary>
	/// Removes the material entries. The target and every material must be keys, because the
	/// indexer throws before the null check is reached.
	/// </summary>
	public void CombineMember(int target,List<int> materials)
	{
		MonsterInfo targetInfo = this.MyMonsterInfoList[target];
		if(targetInfo == null)
		{
			return;
		}

		int addExp = 0;
		foreach(int iter in materials)
		{
			MonsterInfo tmpInfo = this.MyMonsterInfoList[iter];
			if (tmpInfo != null)
			{
				addExp += DataTableUtility.CalcSynthesisExp(targetInfo, tmpInfo);				
			}
		}
		Remove(materials);
	}

	/// <summary>
	/// Sums CalcSynthesisExp for each material against the target. Every id must be a key, since
	/// the indexer throws on a missing one.
	/// </summary>
	public int PreviewExp(long target,List<long> materials)
	{
		MonsterInfo targetInfo = this.MyMonsterInfoList[target];
		if(targetInfo == null)
		{
			return 0;
		}
		
		int addExp = 0;
		foreach(int iter in materials)
		{
			MonsterInfo tmpInfo = this.MyMonsterInfoList[iter];
			if (tmpInfo != null)
			{
				addExp += DataTableUtility.CalcSynthesisExp(targetInfo, tmpInfo);				
			}
		}

		return addExp;
	}

	/// <summary>
	/// The cost is target level × 70 plus 100 per material: level 10 with 3 materials gives 700 +
	/// 300 = 1000. With no materials the cost is 0.
	/// </summary>
	public int PreviewGoldCoin(long target, List<long> materials)
	{
		MonsterInfo targetInfo = this.MyMonsterInfoList[target];
		if (targetInfo == null)
		{
			return 0;
		}

		if (materials.Count <= 0)
			return 0;

		return (targetInfo.Level * 70 + materials.Count * 100);
	}

	/// <summary>
	/// True if uid is in any Observer team, a PvP team or the cached formation.
	/// </summary>
	private bool IsTeamMember(long uid)
	{
		if( null != Observer.Instance.MonsterTeam )
		{
			foreach( var team in Observer.Instance.MonsterTeam.Data.Keys)
			{
				if (Observer.Instance.MonsterTeam.Data[team].B.Contains(uid))
				{
					return true;
				}
			}
		}

		if (PlayerPvpInfo.IsTeamMember(uid))
		{
			return true;
		}

		return MessageCacheData.MyFormation.Formations.Contains(uid);
	}
 
	/// <summary>
	/// If the given team exists, only that team is checked and PvP and formation are ignored.
	/// Otherwise the PvP and formation checks decide.
	/// </summary>
	private bool IsTeamMember(long uid, int teamIndex)
	{
		if( null != Observer.Instance.MonsterTeam && Observer.Instance.MonsterTeam.Data.ContainsKey( teamIndex ) )
		{
			return Observer.Instance.MonsterTeam.Data[teamIndex].B.Contains(uid);
		}

		if (PlayerPvpInfo.IsTeamMember(uid))
		{
			return true;
		}

		return MessageCacheData.MyFormation.Formations.Contains(uid);
	}

	/// <summary>
	/// Lists the monsters outside the given team, using the single-team check above.
	/// </summary>
	public List<MonsterInfo> GetMemberExceptTeam(int team)
	{
		List<MonsterInfo> ret = new List<MonsterInfo>();
		foreach (long key in MyMonsterInfoList.Keys) 
		{
			if (!IsTeamMember(key, team))
			{
				MyMonsterInfoList[key].ClearMenuFlags();
				ret.Add( MyMonsterInfoList[key] );
			}
		}
		return ret;
	}
}
