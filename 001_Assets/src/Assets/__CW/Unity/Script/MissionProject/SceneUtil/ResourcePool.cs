/*
 * Pools monster and enemy icon objects, keyed by info. Pop takes a stored icon or instantiates a
 * new one set up for that info. Release reparents the icon under this object and stores it. Icons
 * are configured only when created, so each stack keeps icons for its own key. The Initialize
 * methods pre-fill a stack by popping num icons and releasing them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourcePool : MonoBehaviour
{
	public GameObject prefabMonsterIcon;		
	public GameObject prefabEnemyIcon;

	private Dictionary<MonsterInfo,Stack<MonsterIcon>> monsterIcons = new Dictionary<MonsterInfo, Stack<MonsterIcon>>();
	private Dictionary<EnemyMonsterInfo, Stack<EnemyIcon>> enemyIcons = new Dictionary<EnemyMonsterInfo, Stack<EnemyIcon>>();

	/// <summary>
	/// Afterwards the stack holds at least num: with 2 stored and num 5, 3 are created and 5 end up
	/// stored.
	/// </summary>
	public void InitializeMonsterIcon(MonsterInfo mi, int num)
	{
		Stack<MonsterIcon> s = new Stack<MonsterIcon>();
		for (int i = 0; i < num; i++)
		{
			s.Push(PopMonsterIcon(mi));
		}

		while (s.Count > 0)
		{
			MonsterIcon icon = s.Pop();
			ReleaseMonsterIcon(mi, icon);
		}
		
		s.Clear();
	}

	public MonsterIcon PopMonsterIcon(MonsterInfo monsterInfo)
	{
		Stack<MonsterIcon> s = null;
		if (!monsterIcons.TryGetValue(monsterInfo, out s))
		{
			s = new Stack<MonsterIcon>();
			monsterIcons.Add(monsterInfo, s);
		}

		MonsterIcon mi;
		if (s.Count > 0)
		{
			mi = s.Pop();
		}
		else
		{
			mi = LoadMonsterIcon(monsterInfo);
		}
		return mi;
	}

	public void ReleaseMonsterIcon(MonsterInfo monsterInfo, MonsterIcon icon)
	{
		Stack<MonsterIcon> s = null;
		if (!monsterIcons.TryGetValue(monsterInfo, out s))
		{
			s = new Stack<MonsterIcon>();
			monsterIcons.Add(monsterInfo, s);
		}
		// Release only reparents and stores the icon; it doesn't deactivate it.
		UnityUtil.addChildGameObject(this.gameObject, icon.gameObject);
		s.Push(icon);
	}
	private MonsterIcon LoadMonsterIcon(MonsterInfo monsterInfo)
	{
		GameObject currentObj = (GameObject)GameObject.Instantiate(prefabMonsterIcon);


		MonsterIcon mi = currentObj.GetComponent<MonsterIcon>();
		// Configured once through SendMessage; reused icons keep this setup.
		mi.gameObject.SendMessage("SetupMissionImages", monsterInfo);

		return mi;
	}
	
	
	public void InitializeEnemyIcon( EnemyMonsterInfo mi, int num)
	{
		Stack<EnemyIcon> s = new Stack<EnemyIcon>();
		for (int i = 0; i < num; i++)
		{
			s.Push(PopEnemyIcon(mi));
		}
		
		while(s.Count > 0)
		{
			EnemyIcon icon = s.Pop();
			ReleaseEnemyIcon(mi, icon);
		}
		
		
		s.Clear();
	}

	public EnemyIcon PopEnemyIcon(EnemyMonsterInfo monsterInfo)
	{
		Stack<EnemyIcon> s = null;
		if (!enemyIcons.TryGetValue(monsterInfo, out s))
		{
			s = new Stack<EnemyIcon>();
			enemyIcons.Add(monsterInfo, s);
		}
		
		EnemyIcon e;
		if (s.Count > 0)
		{
			e = s.Pop();
		}
		else
		{
			e = LoadEnemyIcon(monsterInfo);
		}
		// Enemy icons are activated on every pop; monster icons aren't.
		e.gameObject.SetActive(true);
		return e;
	}
	
	public void ReleaseEnemyIcon(EnemyMonsterInfo monsterInfo, EnemyIcon icon)
	{
		Stack<EnemyIcon> s = null;
		if (!enemyIcons.TryGetValue(monsterInfo, out s))
		{
			s = new Stack<EnemyIcon>();
			enemyIcons.Add(monsterInfo, s);
		}
		UnityUtil.addChildGameObject(this.gameObject, icon.gameObject);
		s.Push(icon);
	}

	private EnemyIcon LoadEnemyIcon(EnemyMonsterInfo monsterInfo)
	{
		GameObject currentObj = (GameObject)GameObject.Instantiate(prefabEnemyIcon);
		
		
		EnemyIcon mi = currentObj.GetComponent<EnemyIcon>();
		mi.gameObject.SendMessage("SetupImages", monsterInfo); 
		
		return mi;
	}

	/// <summary>
	/// Only drops references; the icon objects aren't destroyed here.
	/// </summary>
	void OnDestroy()
	{
		foreach (var pair in monsterIcons)
		{
			pair.Value.Clear();
		}
		monsterIcons.Clear();

		foreach (var pair in enemyIcons)
		{
			pair.Value.Clear();
		}
		enemyIcons.Clear();
	}
}
