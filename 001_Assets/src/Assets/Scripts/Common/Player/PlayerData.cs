using UnityEngine;

/// <summary>
/// Player data.
/// </summary>
public class PlayerData : MonoBehaviour {
	
	/// <summary>
	/// Gets the player parameter.
	/// </summary>
	/// <value>The player parameter.</value>
	public PlayerParameter PlayerParameter { get; private set; }
	
	/// <summary>
	/// Gets or sets the player my team.
	/// </summary>
	/// <value>The player my team.</value>
	public PlayerMyTeamInfo PlayerMyTeam { get; set; }
	
	/// <summary>
	/// Gets or sets the player my monster.
	/// </summary>
	/// <value>The player my monster.</value>
	public PlayerMyMonsterInfo PlayerMyMonster { get; set; }
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		
		// The containers are created in Awake so they exist before any Start reads them.
		PlayerParameter = new PlayerParameter();
		PlayerMyMonster = new PlayerMyMonsterInfo();
		PlayerMyTeam = new PlayerMyTeamInfo();
		
		// Kept across scene loads.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
	}
}

/// <summary>
/// Player data utility.
/// </summary>
public static class PlayerDataUtility {
	
	/// <summary>
	/// The player data internal.
	/// </summary>
	private static PlayerData PlayerDataInternal = null;
	
	/// <summary>
	/// Gets the player data.
	/// </summary>
	/// <value>The player data.</value>
	public static PlayerData PlayerData {
		get {
			// The result is cached after the first successful lookup. Until "PlayerDataStrap"
			// exists, this returns null and the next call looks again.
			if (PlayerDataInternal == null && GameObject.Find("PlayerDataStrap") != null)
			{
				PlayerDataInternal = GameObject.Find("PlayerDataStrap").GetComponent<PlayerData>();
			}
			return PlayerDataInternal;

		}
	}
	
	/// <summary>
	/// Gets the player parameter.
	/// </summary>
	/// <value>The player parameter.</value>
	public static PlayerParameter PlayerParameter { 
		get {
			// Throws NullReferenceException while PlayerData is still null.
			return PlayerData.PlayerParameter;
		} 
	}

	public static MonsterTeamInfo My1stTeam
	{
		get
		{
			// Index 0 with referResponse set to true reads the cached formation, not the
			// MonsterTeam data.
			return PlayerData.PlayerMyTeam.GetMyTeam(0, true).B;
		}
	}

	public static MonsterTeamInfo My1stTeamWithHelper 
	{
		get
		{
			return PlayerData.PlayerMyTeam.GetMyTeamWithHelper(0);
		}
	}
}
