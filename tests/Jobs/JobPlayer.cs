using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;

/// <summary>
/// What the job tests share: the game pointed at the server stand-in, the shipped tables, and the first scene's
/// residents with the objects that carry a mission between scenes (GameDataStrap, CurrentMissionData) and the tips screen.
/// </summary>
static class JobPlayer
{
	public static GameServer Start()
	{
		var server = ServerExchangeTests.StartServer();
		StaticMessage.Init("ja");
		MenuPlayer.LoadTables();
		Transform observer = HomeTests.Residents().loader.transform.parent;
		new GameObject("GameDataStrap").AddComponent<GameData>();
		new GameObject("CurrentMissionData").transform.parent = observer;
		observer.Find("CurrentMissionData").gameObject.AddComponent<CurrentMissionData>();
		var root = new GameObject("Tips");
		root.SetActive(false);   // its parts are set before they wake, as in the scene
		var tips = root.AddComponent<Tips>();
		tips.panel = new GameObject("Panel");
		tips.panel.transform.parent = root.transform;
		tips.message = tips.panel.AddComponent<SpriteText>();
		tips.nowloading = tips.panel.AddComponent<SimpleAtlasSprite>();
		tips.nowloading.states = new SimpleAtlasSprite.TextureAtlas[0];
		tips.hiddenParts = new GameObject[0];
		tips.optionalParts = new GameObject[0];
		root.SetActive(true);
		UnityPlayer.RunFrames(2);
		return server;
	}

	/// <summary>The player's status, box and team from the server stand-in, as the game syncs them after login.</summary>
	public static void SyncPlayer()
	{
		bool? synced = null;
		PlayerUpdater.AddRequestAllStatus(ok => synced = ok);
		NetworkManager.Controller.PostRequest();
		Xunit.Assert.True(UnityPlayer.RunUntil(() => synced == true));
	}

	/// <summary>A part of a scene: a component on a child object of the given parent.</summary>
	public static T Part<T>(string name, Component parent) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>A sprite with no animation states, as the scenes' plain sprites are.</summary>
	public static SimSprite Sprite(string name, Component parent)
	{
		var sprite = Part<SimSprite>(name, parent);
		sprite.states = new TextureAnim[0];
		return sprite;
	}

	/// <summary>An object to be copied with Instantiate, as a prefab is: it never wakes itself, its copies do.</summary>
	public static GameObject Prefab(string name)
	{
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		var prefab = new GameObject(name);
		prefab.transform.parent = holder.transform;
		return prefab;
	}
}
