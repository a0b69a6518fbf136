/*
 * Static lookups that find named scene objects and return their mission components, or null when
 * the object or component is missing.
 */
using UnityEngine;

// ゲームで必要なデータを取り出すための便利関数
public class GameDataUtility {
	public GameDataUtility() {}

	public static CurrentMissionData GetCurrentMissionData()
	{
		// GameObject.Find matches by exact name and only sees active objects, so a renamed or
		// inactive object yields null.
		GameObject obj = GameObject.Find ("CurrentMissionData");
		if (obj != null) {
			return obj.GetComponent<CurrentMissionData> ();	
		}
		return null;
	}

	/// <summary>
	/// ゲーム間で保持しておくべきデータの入ったゲームオブジェクトから、ミッションのマスタDBを返します
	/// </summary>
	/// <returns>The mission database.</returns>
	public static MissionDatabase GetMissionDatabase()
	{
		GameObject obj = GameObject.Find ("GameDataStrap");
		if (obj != null) {
			GameData gameData = obj.GetComponent<GameData>();
			if( gameData != null){
				return gameData.MissionDatabase;
			}
		}
		return null;
	}

}
