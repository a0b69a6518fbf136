using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;
using static HomeTests;

// The friend menu's list from the server, the greetings received, and the friend search's check of what the player typed.
public class FriendTests
{
	// The friend list item prefab: a FriendButton with its state icons and buttons, name, rank and last login.
	static UIListItemContainer FriendItem()
	{
		var item = Add<UIListItemContainer>("FriendItem");
		var button = Add<FriendButton>("FriendButton", item.transform);
		Transform t = button.transform;
		button.newIcon = Button("New", t, button, null);
		button.beginnerIcon = Button("Beginner", t, button, null);
		button.applyIcon = Add<SimSprite>("Apply", t);
		button.applyIcon.states = new TextureAnim[0];
		button.acceptButton = Button("Accept", t, button, "OnAcceptButton");
		button.refuseButton = Button("Refuse", t, button, "OnRefuseButton");
		button.cancelButton = Button("Cancel", t, button, "OnCancelButton");
		button.deleteButton = Button("Delete", t, button, "OnDeleteButton");
		button.greetingButton = Button("Greeting", t, button, "OnGreetingButton");
		button.requestButton = Button("Request", t, button, "OnRequestButton");
		button.playerName = Text("Name", t);
		button.playerRank = Text("Rank", t);
		button.latestLoginDate = Text("LastLogin", t);
		return item;
	}

	// The friend menu opened asks the server stand-in for the list and shows each friend with the buttons
	// of its state (accepted: delete and greeting, greeting only where the friend takes one); the greet-all button
	// is on because one friend takes a greeting.
	[Fact]
	public void FriendListFromTheServerFillsTheMenu()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			StaticMessage.Init("ja");
			MenuPlayer.LoadTables();
			Residents();
			var menu = Add<FriendMenu>("FriendMenu");
			menu.scrollList = Add<UIScrollList>("ScrollList", menu.transform);
			menu.friendButtonItem = FriendItem();
			menu.friendNum = Text("FriendNum", menu.transform);
			menu.sendGreetingForAll = Button("GreetAll", menu.transform, menu, "OnSendFriendsAllButton");
			UnityPlayer.RunFrames(2);

			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count > 0));
			var shown = new List<FriendButton>();
			for (int i = 0; i < menu.scrollList.Count; i++)
				shown.Add(((Component)menu.scrollList.GetItem(i)).GetComponentInChildren<FriendButton>());
			Assert.Equal(new[] { "Friend A", "Friend B" }, shown.ConvertAll(b => b.playerName.Text));
			Assert.Equal(Vector3.one, shown[0].deleteButton.transform.localScale);
			Assert.Equal(Vector3.zero, shown[0].requestButton.transform.localScale);
			Assert.False(shown[0].greetingButton.controlIsEnabled);
			Assert.True(shown[1].greetingButton.controlIsEnabled);
			Assert.True(menu.sendGreetingForAll.controlIsEnabled);
		}
		finally
		{
			server.Stop();
		}
	}

	// The receive menu opened on the greetings cached (no server asked) lists them: the unread one shows the
	// new-message badge and a reply button (its friend takes a greeting), the read one neither.
	[Fact]
	public void UnreadGreetingShowsTheNewMessageBadge()
	{
		TestPlayer.Start();
		StaticMessage.Init("ja");
		MenuPlayer.LoadTables();
		Residents();
		Add<FriendMenu>("FriendMenu");
		var menu = Add<FriendGreetingReceiveMenu>("FriendGreetingReceiveMenu");
		var item = JobPlayer.Prefab("GreetingItem");
		var controller = JobPlayer.Part<FriendGreetingListItem>("Controller", item.AddComponent<UIListItemContainer>());
		controller.monsterImage = JobPlayer.Part<SimpleSprite>("MonsterImage", controller);
		controller.replyButton = Button("Reply", controller.transform, controller, "OnReplyButton");
		JobPlayer.Fill(controller);
		menu.listItemPrefab = item;
		menu.descItemPrefab = JobPlayer.Prefab("DescItem").AddComponent<UIListItemContainer>().gameObject;
		menu.listItemRoot = new GameObject("ListItemRoot").transform;
		menu.scrollList = Add<UIScrollList>("ScrollList", menu.transform);
		menu.replyGreetingForAll = Button("ReplyAll", menu.transform, menu, "OnReplyFriendsAllButton");
		MessageFriendGreetingInfo Greeting(long friend, int unread) => new MessageFriendGreetingInfo { Unread = unread,
			Friend = new MessageFriendInfo { UserIdentifier = friend, Greeting = unread, Monster = new MessageMonsterInfo { MonsterId = 1001 } } };
		try
		{
			MessageCacheData.Add(MessageCacheData.Key.FriendGreetingRev,
				new MessageGetFriendGreetingInfosResponse(0, new List<MessageFriendGreetingInfo> { Greeting(2, 1), Greeting(3, 0) }));
			menu.RequestMenuOpen();
			var unread = ((Component)menu.scrollList.GetItem(0)).GetComponentInChildren<FriendGreetingListItem>();
			var read = ((Component)menu.scrollList.GetItem(1)).GetComponentInChildren<FriendGreetingListItem>();
			Assert.Equal(Vector3.one, unread.newObj.transform.localScale);
			Assert.Equal(Vector3.zero, read.newObj.transform.localScale);
			Assert.True(unread.replyButton.controlIsEnabled);
			Assert.False(read.replyButton.controlIsEnabled);
		}
		finally
		{
			MessageCacheData.Clear();
		}
	}

	// A harmless mistake: a search with nothing typed is not sent; the small dialog says the ID is invalid.
	[Fact]
	public void SearchWithNothingTypedIsNotSent()
	{
		var server = ServerExchangeTests.StartServer();
		var asked = new List<string>();
		server.Log = name => { lock (asked) asked.Add(name); };
		try
		{
			StaticMessage.Init("ja");
			Residents();
			ServerExchangeTests.AwakeObserver();
			var dialog = SmallDialog();
			var menu = Add<FriendSearchMenu>("FriendSearchMenu");
			menu.inputText = Add<UITextField>("InputText", menu.transform);
			menu.yourIdView = Text("YourId", menu.transform);
			menu.friendSearchDialog = new GameObject("SearchDialog");
			menu.friendSearchDialog.transform.parent = menu.transform;
			menu.friendSearchResultDialog = new GameObject("ResultDialog");
			menu.friendSearchResultDialog.transform.parent = menu.transform;
			var search = Button("SearchButton", menu.friendSearchDialog.transform, menu, "OnSearchButton");
			UnityPlayer.RunFrames(2);
			menu.RequestMenuOpen();

			Tap(search);
			Assert.True(dialog.IsOpen);
			var text = dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>();
			Assert.Equal(StaticMessage.GetMessage("$_FRIEND_SEARCH_ID_INVALID"), text.Text);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.panel.IsTransitioning));
			Tap(dialog.buttons[0]);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
			UnityPlayer.RunFrames(5);
			Assert.False(ServerConnection.IsBusy);
			lock (asked) Assert.Empty(asked);
			Assert.True(menu.friendSearchDialog.activeSelf);
		}
		finally
		{
			server.Stop();
		}
	}
}
