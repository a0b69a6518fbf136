using Dorbetor.PELRILIO.DragonFever.Client;
using System.Reflection;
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
		var data = new GameObject("CurrentMissionData");
		data.transform.parent = observer;
		data.AddComponent<CurrentMissionData>();
		var root = new GameObject("Tips");
		root.SetActive(false);   // its parts are set before they wake, as in the scene
		var tips = root.AddComponent<Tips>();
		tips.panel = Part<Transform>("Panel", tips).gameObject;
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

	/// <summary>An atlas sprite with no states, as the scenes' plain atlas sprites are.</summary>
	public static SimpleAtlasSprite AtlasSprite(string name, Component parent)
	{
		var sprite = Part<SimpleAtlasSprite>(name, parent);
		sprite.states = new SimpleAtlasSprite.TextureAtlas[0];
		return sprite;
	}

	/// <summary>Parts of one kind named name0, name1 …, as a scene's rows of slots are.</summary>
	public static T[] Parts<T>(string name, Component parent, int count) where T : Component
	{
		var parts = new T[count];
		for (int i = 0; i < count; i++) parts[i] = Part<T>(name + i, parent);
		return parts;
	}

	/// <summary>A list item prefab: the container and, on a child, the item the list sets up, its parts filled.</summary>
	public static UIListItemContainer ListItem<T>(string name, System.Action<T> parts = null) where T : Component
	{
		var item = Prefab(name).AddComponent<UIListItemContainer>();
		var panel = Part<T>("Panel", item);
		parts?.Invoke(panel);
		Fill(panel);
		return item;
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

	/// <summary>
	/// The parts behind a component's public fields still empty, each a child named after its field: an object for a
	/// GameObject field (hidden, as the menus show their parts when they come to them; animated, as the scenes' parts
	/// are), a text, sprite, bar or animation for a field of that type.
	/// </summary>
	public static void Fill(Component owner)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(owner) as Object != null)
				continue;
			if (field.FieldType == typeof(GameObject))
			{
				var part = Part<Animation>(field.Name, owner).gameObject;
				part.SetActive(false);
				field.SetValue(owner, part);
			}
			else if (field.FieldType == typeof(SimSprite))
			{
				SimSprite sprite = Sprite(field.Name, owner);
				sprite.gameObject.AddComponent<Animation>();
				field.SetValue(owner, sprite);
			}
			else if (field.FieldType == typeof(SpriteText) || field.FieldType == typeof(UIProgressBar) || field.FieldType == typeof(Animation))
				field.SetValue(owner, Part<Transform>(field.Name, owner).gameObject.AddComponent(field.FieldType));
		}
	}
}
