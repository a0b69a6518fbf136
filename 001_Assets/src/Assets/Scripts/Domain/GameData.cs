/*
 * A persistent scene object that creates the mission master database in Awake, survives scene
 * loads, and sets the database up in Start.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	public GameData() {}


	public MissionDatabase MissionDatabase
	{
		get; private set;
	}

	#region unity method

	void Awake ()
	{
		//マスター系のDBを持たせる
		MissionDatabase = new MissionDatabase ();

		DontDestroyOnLoad (this);
	}

	void Start()
	{
		//ミッションのマスタDB
		MissionDatabase.Setup();
	}
	
	void Update ()
	{
	}

	#endregion
}
